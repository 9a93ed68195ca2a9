namespace TigerSwLoadUtils.Engine
{
    /// <summary>
    /// TaskType lists the tasks the Engine can execute
    /// </summary>
    public enum TaskType
    {
        GetEepromData,
        GetDirListFromLanguageFolder,
        LoadSwPackages
    }
}
