using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Objects.Barcode
{
    /// <summary>
    /// Left2DData represents 2D barcode present on devices' left side
    /// </summary>
    [Serializable]
    public class Left2DData
    {
        /// <summary>
        /// Constructs new instance of Left2DData class
        /// </summary>
        public Left2DData() { }

        /// <summary>
        /// Constructs new instance of Left2DData class
        /// </summary>
        /// <param name="data">specifies the data to parse into the class instance</param>
        public Left2DData(string data) { RawData = data; ParseData(data); }

        /// <summary>
        /// ParseData parses 2D barcode raw data into ordercode, pluscodes and MACs
        /// </summary>
        /// <param name="data">specifies the 2D barcode raw data used to initialize class</param>
        private void ParseData(string data)
        {
            // Expected layout is ordercode|pluscodes|MACs. Example: "OC|ABC123+P1+P2|M2,M1" gives
            // Ordercode OC, ProductSeries 123, Pluscodes P1 and P2, MAC2 M2 and MAC1 M1.
            try
            {
                char[] delimeter = {'|'};
                string[] datas = data.Split(delimeter);

                // Exactly two '|' are required; an empty string gives one piece and is rejected. A
                // null string fails in Split and is wrapped the same way.
                if (datas.Length != 3) throw new Exception("Left 2D data contained " + datas.Length.ToString() + " pieces, expecting three (3).");
                
                Ordercode = datas[0];
                ParsePluscodes(datas[1]);
                ParseMACs(datas[2]);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse left 2D data.", ex);
            }
        }


        /// <summary>
        /// ParsePluscodes parses pluscodes
        /// </summary>
        /// <param name="data">specifies the 2D barcode pluscode data</param>
        private void ParsePluscodes(string data)
        {
            try
            {
                PluscodeRawData = data;

                char[] delimeter = { '+' };
                string[] datas = data.Split(delimeter);

                // The first piece must be at least six characters long. Only characters 3 to 5 are
                // kept; the rest survives only in PluscodeRawData.
                ProductSeries = datas[0].Substring(3, 3);

                Pluscodes = new List<string>();

                // Starts at 1 to skip the series piece. With no '+' the list is empty, and
                // consecutive '+' add empty entries.
                for (int i = 1; i < datas.Length; i++)
                {
                    Pluscodes.Add(datas[i]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse pluscodes.", ex);
            }
        }


        /// <summary>
        /// ParseMACs parses device MAC1 and MAC2
        /// </summary>
        /// <param name="data">specifies the 2D barcode MACs data</param>
        private void ParseMACs(string data)
        {
            try
            {
                char[] delimeter = { ',' };
                string[] datas = data.Split(delimeter);

                if (datas.Length != 2) throw new Exception("MAC data contained " + datas.Length.ToString() + " pieces, expecting two (2).");

                // The first MAC is MAC2, labeled as the front port; the second is MAC1, labeled as
                // the rear port.
                MAC2 = datas[0];
                MAC1 = datas[1];
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse MACs.", ex);
            }
        }
        
        #region Serialized members

        /// <summary>
        /// ProductSeries property gets/sets current product series
        /// </summary>
        public string ProductSeries { get; set; }
        
        /// <summary>
        /// RawData property gets/sets 2D barcode raw data
        /// </summary>
        public string RawData { get; set; }

        /// <summary>
        /// Ordercode property gets/sets ordercode
        /// </summary>
        public string Ordercode { get; set; }

        /// <summary>
        /// OrdercodeNodeText property gets the node text related to ordercode
        /// </summary>
        [XmlIgnore]
        public string OrdercodeNodeText
        {
            // XmlIgnore keeps this derived label out of serialized XML. It is rebuilt from
            // Ordercode on each read and shows only the prefix when Ordercode is empty.
            get
            {
                string nodePrefix = "Ordercode: ";
                if (!string.IsNullOrEmpty(Ordercode))
                    nodePrefix += Ordercode;

                return nodePrefix;
            }
        }

        /// <summary>
        /// PluscodeRawData property gets/sets the pluscode raw data
        /// </summary>
        public string PluscodeRawData { get; set; }

        /// <summary>
        /// Pluscodes property gets/sets pluscodes
        /// </summary>
        public List<string> Pluscodes { get; set; }

        /// <summary>
        /// MAC1 property gets/sets device mac 1
        /// </summary>
        public string MAC1 { get; set; }

        /// <summary>
        /// MAC1NodeText property gets the node text related to rear port mac 1
        /// </summary>
        [XmlIgnore]
        public string MAC1NodeText
        {
            get
            {
                string nodePrefix = "Rear port MAC1: ";
                if (!string.IsNullOrEmpty(MAC1))
                    nodePrefix += MAC1;

                return nodePrefix;
            }
        }

        /// <summary>
        /// MAC2 property gets/sets device mac 2
        /// </summary>
        public string MAC2 { get; set; }

        /// <summary>
        /// MAC2NodeText property gets the node text related to front port mac 2
        /// </summary>
        [XmlIgnore]
        public string MAC2NodeText
        {
            get
            {
                string nodePrefix = "Front port MAC2: ";
                if (!string.IsNullOrEmpty(MAC2))
                    nodePrefix += MAC2;

                return nodePrefix;
            }
        }
        #endregion
    }
}
