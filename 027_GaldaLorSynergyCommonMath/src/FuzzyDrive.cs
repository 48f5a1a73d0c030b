/*
 * Identifies a drive only by its raw marketing capacity and drive type, so two instances with the
 * same values compare equal and hash alike.
 */
using System;

namespace GaldaLor.Synergy.CommonMath
{
    [Serializable]
    public class FuzzyDrive
    {
        public int RawMarketingCapacity_GB { get; set; }
        public DriveType DriveType { get; set; }

        public override string ToString()
        {
            return string.Format("{0}GB {1}", RawMarketingCapacity_GB, DriveType);
        }

        public override bool Equals(object obj)
        {
            // Requires the exact FuzzyDrive type, so an instance of a derived class never equals a
            // base instance.
            return ((obj != null) && (obj.GetType() == typeof(FuzzyDrive)))
                   && (Equals((FuzzyDrive)obj));
        }

        public bool Equals(FuzzyDrive other)
        {
            return ((RawMarketingCapacity_GB == other.RawMarketingCapacity_GB) && DriveType.Equals(other.DriveType));
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, which keeps equal drives in the
            // same hash bucket.
            return RawMarketingCapacity_GB.GetHashCode() ^ DriveType.GetHashCode();
        }
    }
}
