/*
 * Implements IFlash with one string Data whose setter is private.
 */
namespace TigerSwLoadUtils.IED.Properties
{
    class Flash : Interfaces.IFlash
    {
        public string Data
        {
            get;
            private set;
        }
    }
}
