namespace TigerSwLoadUtils.Objects
{
    /// <summary>
    /// How a module listed in the right 2D data is handled: tested (test and trace), untested
    /// (trace only) or an extra test.
    /// </summary>
    public enum ModuleType
    {
        NotKnown,
        Tested,
        Untested,
        Extra
    }
}
