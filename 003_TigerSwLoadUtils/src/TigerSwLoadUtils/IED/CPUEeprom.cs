/*
 * Plain holder for CPU EEPROM values: raw bytes in Data, whose setter is private, and settable
 * strings for two port MAC addresses, hardware revision, serial number and production date.
 */
namespace TigerSwLoadUtils.IED
{
    class CPUEeprom : Interfaces.IEeprom
    {
        public byte[] Data
        {
            get;
            private set;
        }
        public string RearPortMAC1
        {
            get;
            set;
        }
        public string FrontPortMAC2
        {
            get;
            set;
        }
        public string HwRevision
        {
            get;
            set;
        }
        public string SerialNumber
        {
            get;
            set;
        }
        public string ProductionDate
        {
            get;
            set;
        }
    }
}
