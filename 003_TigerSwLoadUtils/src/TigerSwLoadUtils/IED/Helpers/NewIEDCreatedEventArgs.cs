/*
 * Event data that carries one newly created IED object. The object is passed to the constructor
 * and can be read through IED, but it cannot be replaced later because the setter is private.
 */
using System;
using TigerSwLoadUtils.IED.Interfaces;

namespace TigerSwLoadUtils.IED.Helpers
{
    public class NewIEDCreatedEventArgs : EventArgs
    {
        #region Private members

        private IIED _IED; 

        #endregion

        #region Public properties

        public IIED IED
        {
            get { return _IED; }
            private set { _IED = value; }
        } 

        #endregion

        #region Constructors

        public NewIEDCreatedEventArgs(IIED IED)
        {
            this.IED = IED; 
        }

        #endregion
    }
}
