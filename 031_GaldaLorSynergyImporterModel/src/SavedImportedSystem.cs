/*
 * Holds XML-serializable records of saved systems, each a name plus a collection of details giving
 * serial number, host name and model, with the Selected flags left out of the XML.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GaldaLor.Synergy.Importer.Model
{
    [Serializable]
    [XmlRoot("SavedImportedSystems")]
    public class SavedImportedSystems
    {
        public SavedImportedSystems()
        {
            // The collection starts empty rather than null, so callers can add details right after
            // construction.
            this.SystemDetails = new ObservableCollection<SavedSystemDetail>();
        }

        public string Name { get; set; }
        [XmlIgnore]
        public bool Selected { get; set; }
        
        public ObservableCollection<SavedSystemDetail> SystemDetails { get; set; }
    }

    public class SavedSystemDetail
    {
        [XmlIgnore]
        public bool Selected { get; set; }
        public string SerialNo { get; set; }
        public string HostName { get; set; }
        public string Model { get; set; }
    }
}
