using System;
namespace TigerSwLoadUtils.IED.IEDs
{
    class IEDTypes
    {
        /// <summary>
        /// Return correct type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static Type GetType(IEDType type)
        {
            // Only IEDType.Tiger maps to a class; any other value throws.
            if (type == IEDType.Tiger) return typeof(Tiger);
            else throw new ArgumentNullException("Type can not be null!");
        }
    }
}
