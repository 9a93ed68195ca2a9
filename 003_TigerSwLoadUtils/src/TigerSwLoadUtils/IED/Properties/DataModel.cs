/*
 * IDataModel implementation with a parameterless constructor and no state of its own.
 */
using TigerSwLoadUtils.IED.Interfaces;

namespace TigerSwLoadUtils.IED.Properties
{
    class DataModel : IDataModel
    {
        #region Constructors

        public DataModel()
        {
        } 
        
        #endregion
    }
}
