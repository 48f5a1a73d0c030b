/*
 * Exposes database sizing inputs that are kept as strings in a shared OptionDictionary, converting
 * them to bool or int on read and back to strings on write. Each setter writes its key and then
 * calls CheckIfValueChangedInDictionary on the parent DatabaseViewModel, so the parent is told
 * after every edit. The constructor fills in missing keys before any property is read. The
 * workload choice is one "WorkloadType" key holding an enum name, exposed as three booleans where
 * setting one to true replaces the stored name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class DatabaseSizeViewModel
    {
        /// <summary>
        /// Members are stored by their ToString names, and the getters compare against those same
        /// names, so renaming a member changes the stored text and stops older values from
        /// matching.
        /// </summary>
        public enum WorkloadType
        {
            [Description("OLTP")]
            OLTP,
            [Description("DSS")]
            DSS,
            [Description("Mix")]
            Mix
        }

        DatabaseViewModel databaseViewModel;
        /// <summary>
        /// Reads and writes go straight to this caller-supplied dictionary with no local copy, so
        /// changes made here are seen by anyone else holding it.
        /// </summary>
        OptionDictionary applicationInformation;

        public DatabaseSizeViewModel(OptionDictionary applicationInformation, DatabaseViewModel databaseViewModel)
        {
            this.databaseViewModel = databaseViewModel;
            this.applicationInformation = applicationInformation;

            // Runs before any property can be read, so bindings see the defaults rather than the
            // getters' missing-key fallbacks.
            SetDefaultValues();

            // OnPropertyChanged is not called from the Constructor, as no one is interested in the property changed yet.
        }

        /// <summary>
        /// Returns true for a missing key, matching the OLTP default written by SetDefaultValues,
        /// while the DSS and Mix getters return false in that case.
        /// </summary>
        public bool OLTPWorkloadType
        {
            get
            {
                if (!applicationInformation.ContainsKey("WorkloadType"))
                {
                    return true;
                }

                return applicationInformation["WorkloadType"].Equals(WorkloadType.OLTP.ToString());
            }

            set
            {
                // Assigning false does nothing, so clearing one option never empties the key; the
                // next option set to true overwrites it. For example, after DSSWorkloadType = true
                // the key holds "DSS", and OLTPWorkloadType then reads false.
                if (value)
                {
                    applicationInformation["WorkloadType"] = WorkloadType.OLTP.ToString();
                    this.databaseViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        public bool DSSWorkloadType
        {
            get
            {
                if (!applicationInformation.ContainsKey("WorkloadType"))
                {
                    return false;
                }

                return applicationInformation["WorkloadType"].Equals(WorkloadType.DSS.ToString());
            }

            set
            {
                if (value)
                {
                    applicationInformation["WorkloadType"] = WorkloadType.DSS.ToString();
                    this.databaseViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        public bool MixWorkloadType
        {
            get
            {
                if (!applicationInformation.ContainsKey("WorkloadType"))
                {
                    return false;
                }

                return applicationInformation["WorkloadType"].Equals(WorkloadType.Mix.ToString());
            }

            set
            {
                if (value)
                {
                    applicationInformation["WorkloadType"] = WorkloadType.Mix.ToString();
                    this.databaseViewModel.CheckIfValueChangedInDictionary();
                }
            }
        }

        /// <summary>
        /// The bool is stored as "True" or "False" through ToString and read back with
        /// Boolean.Parse, which throws FormatException if the key holds other text.
        /// </summary>
        public bool IsRAC
        {
        	set
        	{
        		applicationInformation["RAC"] = (value).ToString();
        		this.databaseViewModel.CheckIfValueChangedInDictionary();
        	}

	        get
	        {
                if (!applicationInformation.ContainsKey("RAC"))
                {
                    return false;
                }

                return Boolean.Parse(applicationInformation["RAC"]);
	        }
        }

        /// <summary>
        /// Int32.Parse throws on non-integer text. A missing key reads as 0, although
        /// SetDefaultValues normally supplies "1".
        /// </summary>
        public int DatabaseSizeInGB
        {
        	set
        	{
        		applicationInformation["DatabaseSizeInGB"] = (value).ToString();
        		this.databaseViewModel.CheckIfValueChangedInDictionary();
        	}

            get
            {
                if (!applicationInformation.ContainsKey("DatabaseSizeInGB"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["DatabaseSizeInGB"]);
            }
        }

        /// <summary>
        /// No default is written for this key, so it reads 0 until first set; ChangeRatePerSnapshot
        /// and ExtraSpaceInGB behave the same way.
        /// </summary>
        public int SnapshotsKeptOnline
        {
            get
            {
                if (!applicationInformation.ContainsKey("SnapshotsKeptOnline"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["SnapshotsKeptOnline"]);
            }

            set
            {
                applicationInformation["SnapshotsKeptOnline"] = (value).ToString();
                this.databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// The constructor defaults this to "1", so it reads 1 on a new dictionary; the missing-key
        /// 0 applies only if the key is absent later.
        /// </summary>
        public int TransactionLogSizeInMB
        {
            get
            {
                if (!applicationInformation.ContainsKey("TransactionLogSizeInMB"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["TransactionLogSizeInMB"]);
            }

            set
            {
                applicationInformation["TransactionLogSizeInMB"] = (value).ToString();
                this.databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        public int ChangeRatePerSnapshot
        {
            get
            {
                if (!applicationInformation.ContainsKey("ChangeRatePerSnapshot"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["ChangeRatePerSnapshot"]);
            }

            set
            {
                applicationInformation["ChangeRatePerSnapshot"] = (value).ToString();
                this.databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// SetDefaultValues writes "0" here, which equals the missing-key fallback, so both paths
        /// read 0.
        /// </summary>
        public int ArchiveLogsKeptOnline
        {
            set
            {
                applicationInformation["ArchiveLogsKeptOnline"] = (value).ToString();
                this.databaseViewModel.CheckIfValueChangedInDictionary();
            }

            get
            {
                if (!applicationInformation.ContainsKey("ArchiveLogsKeptOnline"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["ArchiveLogsKeptOnline"]);
            }
        }

        /// <summary>
        /// Like ArchiveLogsKeptOnline, defaults to "0" and parses with Int32.Parse on every read.
        /// </summary>
        public int ArchiveLogDestinations
        {
            get
            {
                if (!applicationInformation.ContainsKey("ArchiveLogDestinations"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["ArchiveLogDestinations"]);
            }

            set
            {
                applicationInformation["ArchiveLogDestinations"] = (value).ToString();
                this.databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }


        /// <summary>
        /// Has no constructor default, so a fresh dictionary reads 0 through the missing-key
        /// branch.
        /// </summary>
        public int ExtraSpaceInGB
        {
            get
            {
                if (!applicationInformation.ContainsKey("ExtraSpaceInGB"))
                {
                    return 0;
                }

                return Int32.Parse(applicationInformation["ExtraSpaceInGB"]);
            }

            set
            {
                applicationInformation["ExtraSpaceInGB"] = (value).ToString();
                this.databaseViewModel.CheckIfValueChangedInDictionary();
            }
        }

        /// <summary>
        /// Adds each key only when it is absent, so values already in the dictionary are kept. RAC,
        /// SnapshotsKeptOnline, ChangeRatePerSnapshot and ExtraSpaceInGB get no default and fall
        /// back to false or 0 in their getters. Unlike the setters, it does not call
        /// CheckIfValueChangedInDictionary.
        /// </summary>
        private void SetDefaultValues()
        {
            // Workload Toggle specific to Database App
            if (!applicationInformation.ContainsKey("WorkloadType"))
            {
                applicationInformation["WorkloadType"] = WorkloadType.OLTP.ToString();
            }

            if (!applicationInformation.ContainsKey("DatabaseSizeInGB"))
            {
                // Convert.ToString(1) gives "1", the text Int32.Parse in the getter turns back
                // into 1.
                applicationInformation["DatabaseSizeInGB"] = Convert.ToString(1);
            }

            if (!applicationInformation.ContainsKey("TransactionLogSizeInMB"))
            {
                applicationInformation["TransactionLogSizeInMB"] = Convert.ToString(1);
            }


            if (!applicationInformation.ContainsKey("ArchiveLogsKeptOnline"))
            {
                applicationInformation["ArchiveLogsKeptOnline"] = Convert.ToString(0);
            }

            if (!applicationInformation.ContainsKey("ArchiveLogDestinations"))
            {
                applicationInformation["ArchiveLogDestinations"] = Convert.ToString(0);
            }
        }
    }
}
