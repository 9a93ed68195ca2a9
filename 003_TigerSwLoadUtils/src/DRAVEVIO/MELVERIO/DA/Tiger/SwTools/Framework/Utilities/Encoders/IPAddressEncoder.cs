using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Encoders
{
    /// <summary>
    /// Module name: IPAddressEncoder.cs.
    /// 
    /// Description: Contains the IPAddressEncoder static class for conversion of IP address from different forms.
    /// ---
    /// More about the Little/Big Endianess:
    /// - The least significant value comes first ==> “little endian”
    /// - The most significant value comes first ==> “big endian”
    /// - BitConverter is 'Little Endian' on 'Little Endian' machines.
    /// ---
    /// Endian Conversion in .NET:
    /// BitConverter understands machine architecture endian (IsLittleEndian) - 
    /// the network ordered numbers by definition are in Big Endian form.
    /// -----------
    /// Port numbers are written normally as they fit into 2 bytes.
    /// String IP address fits into UINT32, where e.g. 192.168.1.1 represents 1100_0000(0xC0) 1010_1000(0xA8) 0000_0001(0x01) 0000_0001(0x01)
    /// </summary>
    public static class IPAddressEncoder
    {
        /// <summary>
        /// Method that converts an IPv4 address string into UINT32
        /// </summary>
        /// <param name="ipAddress">IP address string, such as "203.0.113.10"</param>
        /// <returns>IP address in the form of unsigned integer (UInt32)</returns>
        public static UInt32 IPv4ToUInt32(String ipAddress)
        {
            // create a temporary IPAddress object from the string
            IPAddress ipTemp = IPAddress.Parse(ipAddress);
            // get the address as four bytes
            byte[] ipBytes = ipTemp.GetAddressBytes();
            // reverse addding checksum bytes as little endian is really the default memory layout but network is really in big-endian
            Array.Reverse(ipBytes);
            // convert to Int32
            return BitConverter.ToUInt32(ipBytes, 0);
        }

        /// <summary>
        /// Method that converts UInt32 to IP as a string
        /// </summary>
        /// <param name="intAddress">UInt32 IP address</param>
        /// <returns>IP address in the string format (e.g. "192.168.1.1")</returns>
        public static String UInt32ToIPv4(UInt32 intAddress)
        {
            // get the address as four bytes
            byte[] ipBytes = BitConverter.GetBytes(intAddress);
            // reverse addding checksum bytes as little endian is really the default memory layout but network is really in big-endian
            Array.Reverse(ipBytes);
            // convert to string IPAddress
            return new IPAddress(ipBytes).ToString();
        }

        /// <summary>
        /// Method that converts an IPv4 address string into HEX string
        /// </summary>
        /// <param name="ipAddress">IP address string, such as "203.0.113.10"</param>
        /// <returns>IP address in the form of HEX string</returns>
        public static String IPv4ToHex(String ipAddress)
        {
            // create substrings from IP string -split by the '.' sign
            string[] address = ipAddress.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops empty parts, so "192..168" yields only two octets.
            string hexValues = string.Empty;

            // convert integer values to hexadecimal values
            foreach (string number in address)
            {
                int value = int.Parse(number);
                hexValues += value.ToString("X2");
            }

            return hexValues.ToUpper();
        }

        /// <summary>
        /// Method that converts HEX address in string form to IPv4 address
        /// </summary>
        /// <param name="hexAddress">IP address in stirng form HEX - as it arrives from the device (e.g. C0A8010A)</param>
        /// <returns>Standard IPv4 string version of the IP address (e.g. 192.168.1.10)</returns>
        public static String HexToIPv4(String hexAddress)
        {
            int h1 = Int32.Parse(hexAddress.ToUpper().Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            int h2 = Int32.Parse(hexAddress.ToUpper().Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            int h3 = Int32.Parse(hexAddress.ToUpper().Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            int h4 = Int32.Parse(hexAddress.ToUpper().Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            // Form the IP
            return String.Format("{0}.{1}.{2}.{3}", h1.ToString(), h2.ToString(), h3.ToString(), h4.ToString());
        }
    }
}
