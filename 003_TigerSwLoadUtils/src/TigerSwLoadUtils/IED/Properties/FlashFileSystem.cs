/*
 * Implements IFlashFileSystem but declares only an empty parameterless constructor, with no fields
 * or methods of its own.
 */
using TigerSwLoadUtils.IED.Interfaces;

namespace TigerSwLoadUtils.IED.Properties
{
    class FlashFileSystem : IFlashFileSystem
    {

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public FlashFileSystem()
        {
        }
        #endregion
    }
}
