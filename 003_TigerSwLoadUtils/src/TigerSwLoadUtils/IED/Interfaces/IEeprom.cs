namespace TigerSwLoadUtils.IED.Interfaces
{
    /// <summary>
    /// The contents of a device EEPROM: the raw bytes and the fields decoded from them.
    /// </summary>
    public interface IEeprom
    {
        byte[] Data { get; }

        string RearPortMAC1 { get; set; }

        string FrontPortMAC2 { get; set; }

        string HwRevision { get; set; }

        string SerialNumber { get; set; }

        string ProductionDate { get; set; }
    }
}
