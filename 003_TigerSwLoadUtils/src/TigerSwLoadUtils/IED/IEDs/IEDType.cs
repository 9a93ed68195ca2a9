namespace TigerSwLoadUtils.IED.IEDs
{
    /// <summary>
    /// The device types IEDTypes maps to classes.
    /// </summary>
    public enum IEDType
    {
        Tiger
    }
}
