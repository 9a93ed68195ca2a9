using System;

namespace TigerSwLoadUtils.Objects.Barcode
{
    /// <summary>
    /// Module2DData represents the 2D barcode on a hardware module. The raw data holds three
    /// pieces separated by one space: BOM with the revision as its last character, serial number
    /// and ID. For example "TM100201C SN0001 BIO" gives BOM TM100201, revision 'C',
    /// serial number SN0001 and ID BIO.
    /// </summary>
    [Serializable]
    public class Module2DData
    {
        /// <summary>
        /// Constructs new instance of Module2DData class
        /// </summary>
        public Module2DData() { }

        /// <summary>
        /// Constructs new instance of Module2DData class
        /// </summary>
        /// <param name="data">specifies the data to parse into the class instance</param>
        public Module2DData(string data) { ParseData(data); }

        /// <summary>
        /// ParseData parses module 2D barcode raw data into BOM, revision, serial number and ID
        /// </summary>
        /// <param name="data">specifies the 2D barcode raw data used to initialize class</param>
        private void ParseData(string data)
        {
            try
            {
                string[] datas = data.Split(new char[] { ' ' });

                if (datas.Length != 3) throw new Exception("Module 2D data contained " + datas.Length.ToString() + " pieces, expecting three (3): BOM with revision, serial number and ID.");

                BOMWithoutRevision = datas[0].Substring(0, datas[0].Length - 1);
                Revision = datas[0][datas[0].Length - 1];
                SecondPieceFromTheRawData = datas[1];
                ThirdPieceFromTheRawData = datas[2];
                SerialNumber = datas[1];
                ID = datas[2];
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse module 2D data " + data + ".", ex);
            }
        }

        #region Serialized members

        public string BOMWithoutRevision { get; set; }

        public char Revision { get; set; }

        public string SerialNumber { get; set; }

        public string ID { get; set; }

        public string SecondPieceFromTheRawData { get; set; }

        public string ThirdPieceFromTheRawData { get; set; }

        #endregion
    }
}
