namespace TigerSwLoadUtils.IED.Interfaces
{
    /// <summary>
    /// The contents of a device flash.
    /// </summary>
    public interface IFlash
    {
        string Data { get; }
    }
}
