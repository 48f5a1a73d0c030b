/*
 * Returns an error message when IPAddress.Parse throws, null input included, and an empty string
 * when the text parses as an IP address.
 */
using System.Net;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public static class IPAddressValidation
    {
        public static string Validate(string ipaddress)
        {
            try
            {
                var ip = IPAddress.Parse(ipaddress);
            }
            catch
            {
                return "Please enter a valid IP address";
            }
            return string.Empty;
        }
    }
}
