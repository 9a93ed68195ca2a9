/*
 * Row item pairing a name with two string values, one under IEDValue and one under BarcodeValue.
 * All three are set once by the constructor, because every setter is private.
 */
namespace TigerSwLoadUtils.Forms
{
    class DataGridViewItem
    {
        #region Private members

        private string _name;
        private string _iedValue;
        private string _barcodeValue;

        #endregion

        #region Public properties

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string IEDValue
        {
            get { return _iedValue; }
            private set { _iedValue = value; }
        }

        public string BarcodeValue
        {
            get { return _barcodeValue; }
            private set { _barcodeValue = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Values are stored as passed, null included. No comparison between the IED value and the
        /// barcode value happens here; any matching is up to the code that reads the item.
        /// </summary>
        public DataGridViewItem(string name, string iedValue, string barcodeValue)
        {
            this.Name = name;
            this.IEDValue = iedValue;
            this.BarcodeValue = barcodeValue;
        }

        #endregion
    }
}
