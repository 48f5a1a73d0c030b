/*
 * Plain data for a template module. The constructor starts Documents as an empty collection, so it
 * is never null unless it is reassigned.
 */
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.Reports.Model
{
    public class DocumentModule
    {
        public DocumentModule()
        {
            Documents = new ObservableCollection<DocumentMember>();
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string Mode { get; set; }
        public ObservableCollection<DocumentMember> Documents { get; set; }
    }
}
