using TigerSwLoadUtils.IED.Protocols;

namespace TigerSwLoadUtils.IED.Interfaces
{
    /// <summary>
    /// A device: its ID (address), its mode and its properties.
    /// </summary>
    public interface IIED
    {
        string ID { get; }

        IEDMode Mode { get; }

        IEeprom CpuEeprom { get; }

        IFlash Flash { get; }

        IDataModel DataModel { get; }

        IFlashFileSystem FlashFileSystem { get; }

        void RefreshProperties();
    }
}
