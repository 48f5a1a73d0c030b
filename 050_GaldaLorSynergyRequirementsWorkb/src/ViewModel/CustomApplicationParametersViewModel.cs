/*
 * Exposes one custom-application workload's parameters as typed properties whose only storage is a
 * shared OptionDictionary. Each getter reads the key made from the field name and workloadCount,
 * and falls back to a default when that key is absent. Each setter stores the value's string form
 * and then asks the parent CustomApplicationViewModel to check for changes. The constructor seeds
 * missing Protocol and ThroughputType entries, so both keys exist once it returns.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.ViewModel
{
    /// <summary>
    /// One workload panel of a custom application. Like its CIFS, Exchange and Virtual Desktop
    /// siblings it keeps every value as a string in the shared dictionary, under the field name
    /// plus the workload number (e.g. "Datasize2"), the keys the export engine reads back.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class CustomApplicationParametersViewModel
    {
        /// <summary>
        /// These are the choice lists for the view. The first entry of each is the value
        /// SetDefaultValues stores and the value the text getters fall back to.
        /// </summary>
        private readonly string[] protocols = { "FCP", "iSCSI", "NFS", "CIFS" };
        private readonly string[] throughputTypes = { "IOPS", "MB/s" };
        private OptionDictionary applicationSpecificRequirements;
        /// <summary>
        /// This number is appended to every key, so with 3 the protocol is stored under
        /// "Protocol3".
        /// </summary>
        private int workloadCount;
        /// <summary>
        /// Write notifies this parent after every change to the dictionary.
        /// </summary>
        private CustomApplicationViewModel customApplicationViewModel;

        public CustomApplicationParametersViewModel(OptionDictionary applicationSpecificRequirements, int workloadCount, CustomApplicationViewModel customApplicationViewModel)
        {
            this.applicationSpecificRequirements = applicationSpecificRequirements;
            this.workloadCount = workloadCount;
            this.customApplicationViewModel = customApplicationViewModel;
            // The lists must be built before SetDefaultValues runs, because it reads their first
            // entries. They are copies, so editing a list leaves the arrays unchanged.
            Protocols = new List<string>(protocols);
            ThroughputTypes = new List<string>(throughputTypes);
            // Only missing keys are filled, so values stored for this workload are kept.
            SetDefaultValues();
        }

        public List<string> Protocols { get; private set; }

        public List<string> ThroughputTypes { get; private set; }

        /// <summary>
        /// Null until ShowHeading is called.
        /// </summary>
        public string ApplicationParameterHeading { get; private set; }

        public string Protocol
        {
            // Returns "FCP" only if the key has been removed later, because the constructor always
            // stores a protocol.
            get { return ReadText("Protocol", Protocols[0]); }
            set { Write("Protocol", value); }
        }

        public int Datasize
        {
            get { return ReadNumber("Datasize"); }
            // Stores the decimal string of the value, so 500 is kept as "500", which ReadNumber
            // parses back.
            set { Write("Datasize", value.ToString()); }
        }

        public int LargeSeqRead
        {
            get { return ReadNumber("LargeSeqRead"); }
            set { Write("LargeSeqRead", value.ToString()); }
        }

        public int LargeSequentialWrite
        {
            get { return ReadNumber("LargeSequentialWrite"); }
            set { Write("LargeSequentialWrite", value.ToString()); }
        }

        public int SmallRandomRead
        {
            get { return ReadNumber("SmallRandomRead"); }
            set { Write("SmallRandomRead", value.ToString()); }
        }

        public int SmallRandomWrite
        {
            get { return ReadNumber("SmallRandomWrite"); }
            set { Write("SmallRandomWrite", value.ToString()); }
        }

        public int RandomWriteWorkingSet
        {
            get { return ReadNumber("RandomWriteWorkingSet"); }
            set { Write("RandomWriteWorkingSet", value.ToString()); }
        }

        /// <summary>
        /// Paired with ThroughputType, which picks IOPS or MB/s from ThroughputTypes.
        /// </summary>
        public int ThroughputValue
        {
            get { return ReadNumber("ThroughputValue"); }
            set { Write("ThroughputValue", value.ToString()); }
        }

        public string ThroughputType
        {
            get { return ReadText("ThroughputType", ThroughputTypes[0]); }
            set { Write("ThroughputType", value); }
        }

        public int SequentialReadSize
        {
            get { return ReadNumber("SequentialReadSize"); }
            set { Write("SequentialReadSize", value.ToString()); }
        }

        public int SequentialWriteSize
        {
            get { return ReadNumber("SequentialWriteSize"); }
            set { Write("SequentialWriteSize", value.ToString()); }
        }

        public int RandomReadSize
        {
            get { return ReadNumber("RandomReadSize"); }
            set { Write("RandomReadSize", value.ToString()); }
        }

        public int RandomWriteSize
        {
            get { return ReadNumber("RandomWriteSize"); }
            set { Write("RandomWriteSize", value.ToString()); }
        }

        public int RandomReadLatency
        {
            get { return ReadNumber("RandomReadLatency"); }
            set { Write("RandomReadLatency", value.ToString()); }
        }

        public void ShowHeading(int workloadNumber)
        {
            // For example, 2 gives "Application Parameters (Workload 2)".
            ApplicationParameterHeading = "Application Parameters (Workload " + workloadNumber + ")";
        }

        private string ReadText(string field, string fallback)
        {
            // The key is rebuilt on every call, so panels with different workload numbers read and
            // write different entries of the same dictionary.
            return applicationSpecificRequirements.ContainsKey(field + workloadCount) ? applicationSpecificRequirements[field + workloadCount] : fallback;
        }

        /// <summary>
        /// int.Parse throws if the stored string is not an integer. Every key these numeric
        /// properties use must hold digits written by Write or by another writer that follows the
        /// same format.
        /// </summary>
        private int ReadNumber(string field)
        {
            // A missing key reads as 0, the value the export prints for it.
            return applicationSpecificRequirements.ContainsKey(field + workloadCount) ? int.Parse(applicationSpecificRequirements[field + workloadCount]) : 0;
        }

        private void Write(string field, string value)
        {
            // Written first, then the parent compares the dictionary with its snapshot.
            applicationSpecificRequirements[field + workloadCount] = value;
            // This runs on every set, even when the new value equals the stored one.
            customApplicationViewModel.CheckIfValueChangedInDictionary();
        }

        private void SetDefaultValues()
        {
            // Only these two text fields are seeded. The numeric fields have no entry and read as
            // 0 until they are first set.
            if (!applicationSpecificRequirements.ContainsKey("Protocol" + workloadCount))
            {
                // The indexer is used here instead of Write, so seeding during construction does
                // not call CheckIfValueChangedInDictionary on the parent.
                applicationSpecificRequirements["Protocol" + workloadCount] = Protocols[0];
            }

            if (!applicationSpecificRequirements.ContainsKey("ThroughputType" + workloadCount))
            {
                applicationSpecificRequirements["ThroughputType" + workloadCount] = ThroughputTypes[0];
            }
        }
    }
}
