using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace TigerSwLoadUtils.Network
{
    /// <summary>
    /// Utility class for handling network connections.
    /// </summary>
    public static class IPUtils
    {
        /// <summary>
        /// Checks if IP address is valid, ie. not null and valid string.
        /// </summary>
        /// <param name="ipAddress">An IP address to check.</param>
        /// <returns>True or false if valid or not respectively.</returns>
        public static bool IsValidIPAddress(String ipAddress)
        {
            // Parse and compare with the original string.
            IPAddress address;
            if (IPAddress.TryParse(ipAddress, out address))
            {
                if (address.ToString().Equals(ipAddress))
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Pings the IP address
        /// </summary>
        /// <param name="address">IP address to ping</param>
        /// <param name="timeout">Timeout in milliseconds.</param>
        /// <returns>True or false if successful or not respectively.</returns>
        public static bool Ping(IPAddress address, int timeout)
        {
            // Ping an IP address.
            Ping pingSender = new Ping();
            PingOptions options = new PingOptions();

            // Create a buffer of data to be transmitted.
            string data = "PINGPONGPINGPONGPINGPONGPINGPONGPINGPONGPINGPONG";
            // 48 ASCII characters, so each echo request carries a 48-byte payload.
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            // Timeouts and unreachable replies give false. Errors raised by Send itself reach the
            // caller as exceptions.
            PingReply reply = pingSender.Send(address, timeout, buffer, options);
            pingSender.Dispose();

            if (reply.Status == IPStatus.Success)
            {
                // Addess found.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Gets network address of an IP address with subnet mask.
        /// </summary>
        /// <param name="address">Address 1.</param>
        /// <param name="subnetMask">Subnet mask.</param>
        /// <returns>Network address.</returns>
        public static IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAddressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            // Mixing an IPv4 and an IPv6 address ends up here.
            if (ipAddressBytes.Length != subnetMaskBytes.Length)
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");

            byte[] networkAddressBytes = new byte[ipAddressBytes.Length];
            for (int i = 0; i < networkAddressBytes.Length; i++)
            {
                networkAddressBytes[i] = (byte)(ipAddressBytes[i] & (subnetMaskBytes[i]));
            }
            return new IPAddress(networkAddressBytes);
        }

        /// <summary>
        /// Checks if two IP addresses are in the same subnet.
        /// </summary>
        /// <param name="address1">IP address 1.</param>
        /// <param name="address2">IP address 2.</param>
        /// <param name="subnetMask">Subnet mask.</param>
        /// <returns>True or false if in same subnet or not respectively.</returns>
        public static bool IsInSameSubnet(IPAddress address1, IPAddress address2, IPAddress subnetMask)
        {
            IPAddress network1 = GetNetworkAddress(address1, subnetMask);
            IPAddress network2 = GetNetworkAddress(address2, subnetMask);

            // IPAddress.Equals compares the address value, not the reference.
            return network1.Equals(network2);
        }

        /// <summary>
        /// Find next available IP address.
        /// </summary>
        /// <param name="address">The IP address to start examining from. Eg. 192.168.1.1</param>
        /// <returns>The first free IP address.</returns>
        public static IPAddress FindNextFreeIPAddress(IPAddress address)
        {
            IPAddress newAddress = address;
            Ping pingSender = new Ping();

            while (true)
            {
                // Only the last octet changes, so the search stays inside x.y.z.1 to x.y.z.254 of
                // the start address.
                byte[] bytes = newAddress.GetAddressBytes(); // Parse as bytes.
                bytes[3]++; // Increment last byte.
                if (bytes[3] > 254) bytes[3] = 1; // Check that last byte is not larger than 254.
                newAddress = new IPAddress(bytes); // Make new address.

                // Check if we have incremented all the way around.
                if (newAddress.Equals(address))
                {
                    // Time to raise a alarm because there are no available addresses.
                    pingSender.Dispose();
                    throw new TimeoutException("Could not find free IP address");
                }

                // Any reply other than Success, including a timeout after 1000 ms, counts as free.
                PingReply reply = pingSender.Send(newAddress, 1000);
                if (reply.Status != IPStatus.Success)
                {
                    // Address found.
                    pingSender.Dispose();
                    return newAddress;
                }
            }
        }
    }
}
