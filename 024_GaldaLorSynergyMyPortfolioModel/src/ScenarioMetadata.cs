using System;
using System.Xml.Serialization;
using GaldaLor.Synergy.Common.Model;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    /// <summary>
    /// What the portfolio keeps about one scenario of a project: its identity, name, dates, flag
    /// and summary. The scenario itself is stored apart in a file named by the GUID.
    /// </summary>
    [Serializable]
    public class ScenarioMetadata : ICloneable
    {
        public ScenarioMetadata()
        {
            this.GUID = Guid.NewGuid().ToString();
        }

        public string GUID { get; set; }
        public string Name { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> LastUpdatedDate { get; set; }
        public bool IsFlaged { get; set; }
        public string Summary { get; set; }

        /// <summary>
        /// The receipt of the last send-to, handed back on the next one so it updates the same
        /// upload.
        /// </summary>
        public SendToReceipt LastSendToReceipt { get; set; }

        /// <summary>
        /// Tree selection state belongs to the UI and is never saved.
        /// </summary>
        [XmlIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// UI expansion state, not saved.
        /// </summary>
        [XmlIgnore]
        public bool IsExpanded { get; set; }

        /// <summary>
        /// A duplicate of the scenario: a new GUID, since its file is copied under that GUID beside
        /// the original's, and no send-to receipt, since it has not been sent.
        /// </summary>
        public object Clone()
        {
            var copy = (ScenarioMetadata)this.MemberwiseClone();
            copy.GUID = Guid.NewGuid().ToString();
            copy.LastSendToReceipt = null;
            return copy;
        }
    }
}
