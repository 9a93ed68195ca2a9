/*
 * Wraps one NetworkInterface and turns its details into display-ready values, and NICDetail is a
 * read-only label and value pair. Every property queries the adapter again on each read, so values
 * follow the live adapter state and nothing is cached. The IPAddress properties return null when
 * no value is found, and their ToString companions turn that null into the "Not available." text.
 * Name, Description and MAC also fall back to that text when no interface was given.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace TigerSwLoadUtils.Network
{
    public class NICDetail
    {
        #region Variables

        private string m_detail = string.Empty;
        private string m_value = string.Empty;

        #endregion

        #region Constructor

        public NICDetail(string detail, string value) 
        {
            Detail = detail;
            Value = value;
        }

        #endregion

        #region Properties

        public string Detail
        {
            get { return m_detail; }
            private set { m_detail = value; }
        }
        public string Value
        {
            get { return m_value; }
            private set { m_value = value; }
        }

        #endregion
    }

    public class NIC
    {
        #region Variables

        private const string NOT_AVAILABLE = "Not available.";
        /// <summary>
        /// May be null; every property checks it before use and falls back to its not-available
        /// value.
        /// </summary>
        private NetworkInterface m_ni = null;

        #endregion

        #region Constructor

        public NIC(NetworkInterface NI) 
        {
            this.NI = NI;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Convert physical address to printable MAC string
        /// </summary>
        /// <param name="physicalAddress"></param>
        /// <returns></returns>
        private string ConvertToMAC(PhysicalAddress physicalAddress)
        {
            // Builds the text one byte at a time, so bytes 0A 1B 2C come out as "0A-1B-2C".
            string retMAC = string.Empty;

            if (physicalAddress != null)
            {
                //  Get raw data for mac address bytes
                byte[] macBytes = physicalAddress.GetAddressBytes();

                //  Convert mac address to printable string
                for (int i = 0; i < macBytes.Length; i++)
                {
                    retMAC += macBytes[i].ToString("X2");
                    // Puts a dash only between bytes and none after the last one; an empty byte
                    // array gives an empty string.
                    if (i != macBytes.Length - 1) retMAC += "-";
                }
            }
            else retMAC = "Not Available";

            //  Return MAC
            return retMAC;
        }

        #endregion

        #region Properties

        public NetworkInterface NI
        {
            get { return m_ni; }
            private set { m_ni = value; }
        }

        public string Name
        {
            get { if (NI != null) return NI.Name; else return NOT_AVAILABLE; }
        }
        public string Description
        {
            get { if (NI != null) return NI.Description; else return NOT_AVAILABLE; }
        }
        public string MAC 
        {
            get { if (NI != null) return ConvertToMAC(NI.GetPhysicalAddress()); else return NOT_AVAILABLE; }
        }

        public IPAddress IPv4Address
        {
            get 
            {
                // Returns the first matching unicast address in the order the adapter reports
                // them; an interface without IPv4 support gives null.
                if (NI != null && NI.GetIPProperties() != null) 
                {
                    if (NI.Supports(NetworkInterfaceComponent.IPv4))
                    {
                        foreach (UnicastIPAddressInformation uniIpAddrInfo in NI.GetIPProperties().UnicastAddresses)
                        {
                            // Skips loopback and IPv6 entries, so the first remaining address
                            // wins.
                            if (!IPAddress.IsLoopback(uniIpAddrInfo.Address) && uniIpAddrInfo.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                            {
                                if (uniIpAddrInfo.Address != null) return uniIpAddrInfo.Address;
                            }
                        }
                    }
                }

                return null;
            }
        }
        public string IPv4AddressToString
        {
            get 
            {
                IPAddress ipv4 = IPv4Address;
                if (ipv4 != null) return ipv4.ToString();
                else return NOT_AVAILABLE;
            }
        }

        public IPAddress SubnetMask
        {
            get
            {
                if (NI != null && NI.GetIPProperties() != null)
                {
                    if (NI.Supports(NetworkInterfaceComponent.IPv4)) 
                    {
                        foreach (UnicastIPAddressInformation uniIpAddrInfo in NI.GetIPProperties().UnicastAddresses)
                        {
                            if (!IPAddress.IsLoopback(uniIpAddrInfo.Address) && uniIpAddrInfo.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                            {
                                // Entries whose mask is null are skipped, so the mask found here
                                // is picked on its own and is not tied to the entry that
                                // IPv4Address returned.
                                if (uniIpAddrInfo.IPv4Mask != null) return uniIpAddrInfo.IPv4Mask;
                            }
                        }
                    }
                }

                return null;
            }
        }
        public string SubnetMaskToString
        {
            get 
            {
                IPAddress subnetMask = SubnetMask;
                if (subnetMask != null) return subnetMask.ToString();
                else return NOT_AVAILABLE; 
            }
        }

        public IPAddress DefaultGateway
        {
            get
            {
                if (NI != null && NI.GetIPProperties() != null)
                {
                    // Returns the first gateway in the list whatever its address family; an empty
                    // list falls through to null.
                    foreach (GatewayIPAddressInformation gipAddrInfo in NI.GetIPProperties().GatewayAddresses)
                    {
                        return gipAddrInfo.Address;
                    }
                }

                return null;
            }
        }
        public string DefaultGatewayToString
        {
            get 
            {
                IPAddress defaultGateway = DefaultGateway;
                if (defaultGateway != null) return defaultGateway.ToString();
                else return NOT_AVAILABLE;
            }
        }

        public bool DHCPEnabled
        {
            // Gives false whenever the interface, its IP properties or its IPv4 properties are
            // missing, so "No" can also mean unknown.
            get { if (NI != null && NI.GetIPProperties() != null && NI.GetIPProperties().GetIPv4Properties() != null) return NI.GetIPProperties().GetIPv4Properties().IsDhcpEnabled; else return false; }
        }

        public string DHCPEnableToString
        {
            get { if (DHCPEnabled) return "Yes"; else return "No"; }
        }

        #endregion
    }
}
