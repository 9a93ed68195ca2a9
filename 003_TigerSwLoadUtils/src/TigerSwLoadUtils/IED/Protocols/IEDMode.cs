namespace TigerSwLoadUtils.IED.Protocols
{
    /// <summary>
    /// What a device runs: its bootloader or its application; Unknown when it does not answer.
    /// </summary>
    public enum IEDMode
    {
        Unknown,
        Bootloader,
        Application
    }
}
