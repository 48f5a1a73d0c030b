/*
 * Checks that a netmask is contiguous. It scans the address bytes from the most significant bit,
 * and once a zero bit is seen every later bit must be zero.
 */
using System.Net;

namespace GaldaLor.Synergy.Model.Validation
{
    public static class ValidateNetMask
    {
        /// <summary>
        /// valid ip address netmask is a continuous mask (ones followed by zeros)
        /// </summary>
        /// <returns>whether it's a valid mask or not</returns>
        public static bool IsValidateNetmask(this IPAddress netmask)
        {
            var bytes = netmask.GetAddressBytes();
            var reachLastNotEmptyByte = false;
            var foundInvalidManner = false;

            foreach (var checkThisByte in bytes)
            {
                if (reachLastNotEmptyByte)
                {
                    if (checkThisByte != 0)
                    {
                        foundInvalidManner = true;
                    }
                }
                else
                {
                    // Walks bits from high to low within the byte, and bits after the first zero
                    // in this same byte must also be clear. For 0xFD (11111101) the zero at 0x02
                    // sets the flag, and the set bit 0x01 then marks the mask invalid.
                    for (var checkThisBit = 0x80; checkThisBit != 0; checkThisBit >>= 1)
                    {
                        if (reachLastNotEmptyByte)
                        {
                            if ((checkThisByte & checkThisBit) != 0)
                            {
                                foundInvalidManner = true;
                            }
                        }
                        else
                        {
                            if ((checkThisByte & checkThisBit) == 0)
                            {
                                reachLastNotEmptyByte = true;
                            }
                        }
                    }
                }
            }

            return !foundInvalidManner;
        }
    }
}
