namespace TigerSwLoadUtils.IO
{
    /// <summary>
    /// Kind of file dialog BrowseUtils shows.
    /// </summary>
    public enum DialogType
    {
        Open,
        Save
    }
}
