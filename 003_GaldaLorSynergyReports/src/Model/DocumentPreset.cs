/*
 * Plain data for a named preset. The constructor starts Members as an empty collection, so it is
 * never null unless it is reassigned.
 */
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.Reports.Model
{
    public class DocumentPreset
    {
        public DocumentPreset()
        {
            Members = new ObservableCollection<PresetMember>();
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string Mode { get; set; }
        public ObservableCollection<PresetMember> Members { get; set; }
    }
}
