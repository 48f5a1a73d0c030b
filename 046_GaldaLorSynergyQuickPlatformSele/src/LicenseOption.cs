/*
 * Serializable pair of a license identifier and its display description, set once through the
 * constructor, identifier first.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;

    [Serializable]
    public class LicenseOption
    {
        public LicenseOption(string identifier, string description)
        {
            LicenseIdentifier = identifier;
            LicenseDescription = description;
        }

        public string LicenseDescription { get; private set; }

        public string LicenseIdentifier { get; private set; }
    }
}
