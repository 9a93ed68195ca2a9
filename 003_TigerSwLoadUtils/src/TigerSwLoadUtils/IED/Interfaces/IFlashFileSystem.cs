namespace TigerSwLoadUtils.IED.Interfaces
{
    /// <summary>
    /// The flash file system of a device.
    /// </summary>
    public interface IFlashFileSystem
    {
    }
}
