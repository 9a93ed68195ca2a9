namespace TigerSwLoadUtils.IED.Interfaces
{
    /// <summary>
    /// The data model of a device.
    /// </summary>
    public interface IDataModel
    {
    }
}
