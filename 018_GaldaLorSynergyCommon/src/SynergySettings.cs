using GaldaLor.Synergy.Common;
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// Settings are stored in "SynergySettings.xml"; the base constructor also receives true, whose
    /// meaning lies in SettingsFile.
    /// </summary>
    public class SynergySettings : SettingsFile
    {
        private static SynergySettings instance = null;

        /// <summary>Returns the single shared settings instance, creating it on first use.
        /// </summary>
        public static SynergySettings Instance
        {
            get
            {
                // The lock makes sure two threads asking at the same moment share one instance
                // rather than each building their own.
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new SynergySettings();
                    }

                    return instance;
                }
            }
        }

        /// <summary>
        /// This must hold a value before Instance is first read. Static initializers run before any
        /// static member is used, so its position below the property does not matter.
        /// </summary>
        private static object objLock = new object();

        private SynergySettings() : base("SynergySettings.xml", true) 
        {
        }

        /// <summary>True IFF the provider authentication is set for "staging".
        /// </summary>
        public bool IsStaging()
        {
            // The comparison is ordinal and case-sensitive, so "Staging" in the file matches none
            // of the three modes.
            return "staging".Equals(GetAuthenticationServerMode());
        }

        /// <summary>True IFF the provider authentcation is set for "prodtest".
        /// </summary>
        public bool IsTest()
        {
            return "prodtest".Equals(GetAuthenticationServerMode());
        }

        /// <summary>True IFF the provider authentication is set for "production".
        /// </summary>
        public bool IsProduction()
        {
            return "production".Equals(GetAuthenticationServerMode());
        }

        /// <summary>Returns a string containing the current authentication server operating mode.
        /// </summary>
        public string GetAuthenticationServerMode()
        {
            // When the node or attribute is missing, this returns "production", so a settings file
            // without it behaves as production.
            return GetValue("Authentication", "runMode", "production");
        }

        /// <summary>Returns a string containing the current user preference display unit base.  Should be "base10" or "base2".
        /// </summary>
        public string GetUnitBase()
        {
            return GetValue("Interface", "unitBase", "base10");
        }

        /// <summary>Sets the current user preference display unit base.  Should be "base10" or "base2"; but will be verified
        /// as happening elsewhere.
        /// </summary>
        public bool SetUnitBase(string unitBase)
        {
            // Any string is stored as given, including values other than "base10" or "base2".
            return SetValue("Interface", "unitBase", unitBase);
        }

        /// <summary>Option values that hold until the user picks another; "ResultUnits" starts in English units.
        /// </summary>
        private static readonly Dictionary<string, string> optionDefaults = new Dictionary<string, string> { { "ResultUnits", "English" } };

        /// <summary>Returns the user's choice for an option from the "Options" section, else its default (null if it has none).
        /// </summary>
        public string GetOptionValue(string option)
        {
            string defaultValue;
            optionDefaults.TryGetValue(option, out defaultValue);
            return GetValue("Options", option, defaultValue);
        }
        
    }
}
