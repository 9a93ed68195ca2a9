/*
 * Represents a Tiger unit identified by a string ID. The constructor stores the ID and at once
 * asks IEDModeResolver for the mode, so Mode always matches the ID given at creation. Every
 * property has a private setter, so outside code can read but never reassign any of them.
 */
using System.IO.Ports;
using TigerSwLoadUtils.IED.Protocols;
using TigerSwLoadUtils.IED.Helpers;
using TigerSwLoadUtils.IED.Interfaces;
using TigerSwLoadUtils.IED.Properties;

namespace TigerSwLoadUtils.IED.IEDs
{
    public class Tiger : IIED
    {
        #region Private members

        private string _id;
        private IEDMode _mode;
        private IEeprom _cpuEeprom;
        private IFlash _flash;
        private IDataModel _dataModel;
        private IFlashFileSystem _flashFileSystem; 

        #endregion

        #region Public properties

        public string ID
        {
            get { return _id; }
            private set { _id = value; }
        }

        public IEDMode Mode
        {
            get { return _mode; }
            private set { _mode = value; }
        }

        public IEeprom CpuEeprom
        {
            get { return _cpuEeprom; }
            private set { _cpuEeprom = value; }
        }

        public IFlash Flash
        {
            get { return _flash; }
            private set { _flash = value; }
        }

        public IDataModel DataModel
        {
            get { return _dataModel; }
            private set { _dataModel = value; }
        }

        public IFlashFileSystem FlashFileSystem
        {
            get { return _flashFileSystem; }
            private set { _flashFileSystem = value; }
        } 

        #endregion
        
        #region Constructors

        public Tiger(string id)
        {
            this.ID = id;
            // Mode is resolved right after ID is set, and the resolver receives the raw id
            // argument. Whatever it returns, or throws, for an unknown id passes straight through
            // this constructor to the caller.
            this.Mode = IEDModeResolver.GetIEDMode(id);
        }

        #endregion

        #region Public methods

        public void RefreshProperties()
        {
        }

        #endregion
        
    }
}
