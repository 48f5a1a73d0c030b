/*
 * Presents database performance figures as typed properties over a string-valued option dictionary
 * supplied by the caller. Each getter looks up its own key and parses the stored text, and falls
 * back to 0 or false when the key is absent. Each setter stores the value's string form under that
 * key and then asks the owning DatabaseViewModel to check the dictionary for changes. The
 * constructor seeds a default only for IsLogsMultiplexed.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class DatabasePerformanceViewModel
    {      
        private DatabaseViewModel databaseViewModel;
        /// <summary>
        /// Backing store for every property. Keys are the property names and values are their text
        /// forms; for example, ReadIO = 250 is kept as "250".
        /// </summary>
        private OptionDictionary applicationInformation;

        public DatabasePerformanceViewModel(OptionDictionary applicationInformation, DatabaseViewModel databaseViewModel)
        {
            this.databaseViewModel = databaseViewModel;
            this.applicationInformation = applicationInformation;
            // Runs after both fields are assigned because SetDefaultValues reads
            // applicationInformation; a null dictionary would throw here.
            SetDefaultValues();
        }

        public int ReadIO
        {
            get
            {
                // A missing key reads as 0 rather than throwing, and the key is not added, so the
                // dictionary stays unchanged until a setter runs.
                if (!applicationInformation.ContainsKey("ReadIO"))
                    return 0;

                // int.Parse throws FormatException for text that is not an integer, such as "12.5"
                // or "", and OverflowException for values beyond the int range. The same holds for
                // every int property below.
                return int.Parse(applicationInformation["ReadIO"]);
            }

            set
            {
                applicationInformation["ReadIO"] = value.ToString();
                // The change check runs after the write, so it sees the new value; every setter
                // keeps this order.
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int Latency
        {
            get
            {
                if (!applicationInformation.ContainsKey("Latency"))
                    return 0;

                return int.Parse(applicationInformation["Latency"]);
            }

            set
            {
                applicationInformation["Latency"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int RandomIO
        {
            get
            {
                if (!applicationInformation.ContainsKey("RandomIO"))
                    return 0;

                return int.Parse(applicationInformation["RandomIO"]);
            }

            set
            {
                applicationInformation["RandomIO"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int DatabaseReadRate
        {
            get
            {
                if (!applicationInformation.ContainsKey("DatabaseReadRate"))
                    return 0;

                return int.Parse(applicationInformation["DatabaseReadRate"]);
            }

            set
            {
                applicationInformation["DatabaseReadRate"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int ReadGrowthRate
        {
            get
            {
                if (!applicationInformation.ContainsKey("ReadGrowthRate"))
                    return 0;

                return int.Parse(applicationInformation["ReadGrowthRate"]);
            }

            set
            {
                applicationInformation["ReadGrowthRate"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int DatabaseWriteRate
        {
            get
            {
                if (!applicationInformation.ContainsKey("DatabaseWriteRate"))
                    return 0;

                return int.Parse(applicationInformation["DatabaseWriteRate"]);
            }

            set
            {
                applicationInformation["DatabaseWriteRate"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int WriteGrowthRate
        {
            get
            {
                if (!applicationInformation.ContainsKey("WriteGrowthRate"))
                    return 0;

                return int.Parse(applicationInformation["WriteGrowthRate"]);
            }

            set
            {
                applicationInformation["WriteGrowthRate"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }
        public int LogRate
        {
            get
            {
                if (!applicationInformation.ContainsKey("LogRate"))
                    return 0;

                return int.Parse(applicationInformation["LogRate"]);
            }

            set
            {
                applicationInformation["LogRate"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public bool IsLogsMultiplexed
        {
            get
            {
                if (!applicationInformation.ContainsKey("IsLogsMultiplexed"))
                    return false;

                // bool.Parse accepts "True" or "False" in any letter case, which matches what
                // value.ToString() and Convert.ToString(false) write.
                return bool.Parse(applicationInformation["IsLogsMultiplexed"]);
            }

            set
            {
                applicationInformation["IsLogsMultiplexed"] = value.ToString();
                databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Only IsLogsMultiplexed gets a seeded entry, so the int keys stay absent and read as 0
        /// until set. An existing entry is left untouched, so a stored "True" survives
        /// construction.
        /// </summary>
        private void SetDefaultValues()
        {
            if (!applicationInformation.ContainsKey("IsLogsMultiplexed"))
            {
                // Writes to the dictionary directly instead of through the property, so
                // CheckIfValueChangedInDictionary is not called during construction.
                applicationInformation["IsLogsMultiplexed"] = Convert.ToString(false);
            }
        }
    }
}
