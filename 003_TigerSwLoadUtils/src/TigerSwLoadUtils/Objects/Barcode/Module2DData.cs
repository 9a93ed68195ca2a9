using System;

namespace TigerSwLoadUtils.Objects.Barcode
{
    /// <summary>
    /// Module2DData represents the 2D barcode on a hardware module. The raw data holds three
    /// pieces separated by one space: BOM with the revision as its last character, serial number
    /// and ID. For example "2RCA000101C 1UK123456 AIM1" gives BOM 2RCA000101, revision 'C',
    /// serial number 1UK123456 and ID AIM1.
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
                if (datas[0].Length < 2) throw new Exception("BOM with revision " + datas[0] + " is too short.");
                if (datas[1].Length == 0 || datas[2].Length == 0) throw new Exception("Serial number or ID is empty.");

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
