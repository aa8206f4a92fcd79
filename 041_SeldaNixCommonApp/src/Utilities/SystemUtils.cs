/*
 * Returns the physical address of the first network interface whose status is up, as hex digits
 * without separators. When no interface is up, it returns an empty string.
 */
using System.Net.NetworkInformation;

namespace SeldaNix.Common.App.Utilities
{
    public static class SystemUtils
    {
        public static string GetMacAddress()
        {
            string macAddres = string.Empty;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up)
                {
                    macAddres += nic.GetPhysicalAddress().ToString();
                    break;
                }
            }

            return macAddres;
        }
    }
}
