namespace TigerSwLoadUtils.IEDInformation.Definitions
{
    /// <summary>
    /// Menu editions. Each has an embedded menu definition named &lt;Edition&gt;Menu.xml.
    /// </summary>
    public enum MenuEdition
    {
        Ed1
    }
}
