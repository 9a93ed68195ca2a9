using System;

namespace TigerSwLoadUtils.IEDInformation.Definitions
{
    /// <summary>
    /// Helper class for menu edition utils.
    /// </summary>
    public static class MenuEditionUtils
    {
        /// <summary>
        /// Throws when the text names no MenuEdition member. Null input throws
        /// ArgumentNullException.
        /// </summary>
        public static MenuEdition GetMenuEdition(String menuEdition)
        {
            return (MenuEdition)Enum.Parse(typeof(MenuEdition), menuEdition);
        }
    }
}
