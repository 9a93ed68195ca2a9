/*
 * Models one module of a product as serializable data: a BOM string whose last character is the
 * minimum revision, plus a connection name, both parsed from a "BOM connection" string, with
 * scanned Module2DData optionally attached. Values derived from BOM or from the scanned data are
 * marked XmlIgnore and worked out again on every read. InterfaceID, Slot, LN and Description each
 * run a separate ModuleManager.GetModule lookup. GetTreeNodeText and FillSubNodes render the
 * module for a TreeView, and any read that needs BOMWithoutRevision or MinimumRevision throws when
 * BOM is empty.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using TigerSwLoadUtils.Objects.Barcode;
using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;
using TigerSwLoadUtils.Rules.Classes;

namespace TigerSwLoadUtils.Objects
{
    [Serializable]
    public class Module : IComparable
    {
        #region Variables

        private string m_productSeries = string.Empty;
        private Module2DData m_module2DData = null;
        private ModuleType m_type = ModuleType.NotKnown;
        private string m_bom = string.Empty;
        private string m_connection = string.Empty;

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; the fields keep their defaults of
        /// empty strings and the NotKnown type.
        /// </summary>
        public Module() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="productSeries"></param>
        /// <param name="type"></param>
        /// <param name="data"></param>
        public Module(string productSeries, ModuleType type, string data)
        {
            ProductSeries = productSeries;
            Type = type;

            //  Parse data
            ParseData(data);
        }

        /// <summary>
        /// Parse data
        /// </summary>
        /// <param name="data"></param>
        private void ParseData(string data) 
        {
            try
            {
                // Splits on single spaces, so "12345B X1" gives two pieces; a double or trailing
                // space adds an empty piece and fails the count check, and null data throws before
                // the check.
                string[] pieces = data.Split(new char[] { ' ' });
                if (!(pieces.Length == 2)) throw new Exception("Module data contained " + pieces.Length.ToString() + " pieces, expecting two (2).");

                BOM = pieces[0];
                Connection = pieces[1];
            }
            catch (Exception exc)
            {
                // Keeps the original exception as InnerException, including the message that
                // states the piece count.
                throw new Exception("Failed to parse data.", exc);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get sub node
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private TreeNode GetSubNode(string variable, string value) 
        {
            TreeNode node = new TreeNode(variable + ": " + value);

            // A null or empty value turns the node red with a tooltip, which marks fields that
            // have no data.
            if (string.IsNullOrEmpty(value))
            {
                node.ForeColor = Color.Red;
                node.ToolTipText = "Value missing!";
            }
            else 
            {
                node.ForeColor = Color.Black;
                node.ToolTipText = string.Empty;
            }

            return node;
        }

        /// <summary>
        /// Get type text
        /// </summary>
        /// <returns></returns>
        public string GetTypeText() 
        {
            switch (Type) 
            {
                case ModuleType.Tested:
                    return "test and trace";

                case ModuleType.Untested:
                    return "trace only";

                case ModuleType.Extra:
                    return "extra";

                default:
                    return "Type not defined.";
            }
        }

        /// <summary>
        /// Get tree node text
        /// </summary>
        /// <returns></returns>
        public string GetTreeNodeText(bool appendType)
        {
            try
            {
                string ret = string.Empty;

                // Reading BOMWithoutRevision throws for an empty BOM, so that error is wrapped
                // below. Example: BOM "12345B", connection "X1", no scanned data and appendType
                // false gives "12345 , Minimum revision: B , X1".
                if (!string.IsNullOrEmpty(BOMWithoutRevision)) ret += BOMWithoutRevision;
                ret += " , Minimum revision: " + MinimumRevision;
                if (!string.IsNullOrEmpty(CurrentRevision)) ret += " , Current revision: " + CurrentRevision;
                if (!string.IsNullOrEmpty(Connection)) ret += " , " + Connection;
                if (!string.IsNullOrEmpty(ID)) ret += " , " + ID;
                if (!string.IsNullOrEmpty(SerialNumber)) ret += " , " + SerialNumber;

                if(appendType) ret += " , " + GetTypeText();

                return ret;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get treenode text for module.", exc);
            }
        }

        /// <summary>
        /// Fill sub nodes
        /// </summary>
        public void FillSubNodes(TreeNode moduleNode, bool appendType)
        {
            // Adds the child nodes in a fixed order. The BOM and minimum revision reads throw for
            // an empty BOM, and each of the four lookup properties below calls ModuleManager
            // separately.
            moduleNode.Nodes.Add(GetSubNode("BOM", BOMWithoutRevision));
            moduleNode.Nodes.Add(GetSubNode("Minimum revision", MinimumRevision.ToString()));
            moduleNode.Nodes.Add(GetSubNode("Current revision", CurrentRevision));
            moduleNode.Nodes.Add(GetSubNode("Connection", Connection));
            moduleNode.Nodes.Add(GetSubNode("ID", ID));
            moduleNode.Nodes.Add(GetSubNode("Interface ID", InterfaceID));
            moduleNode.Nodes.Add(GetSubNode("Slot", Slot));
            moduleNode.Nodes.Add(GetSubNode("LN", LN));
            moduleNode.Nodes.Add(GetSubNode("Serial number", SerialNumber));
            moduleNode.Nodes.Add(GetSubNode("Description", Description));

            if (appendType) 
            {
                moduleNode.Nodes.Add(GetSubNode("Type", GetTypeText()));
            }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            try 
            {
                Module2DData m2d = null;
                if (obj is Module2DData) m2d = obj as Module2DData;
                else throw new Exception("Parameter object is not Module2DData object!");

                // The argument must be a Module2DData, not another Module. The char
                // MinimumRevision is compared with the scanned Revision, so 'B' against 'C' gives
                // a negative result.
                return MinimumRevision.CompareTo(m2d.Revision);
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to compare module objects.", exc);
            }
        }

        #endregion

        #region Properties

        public string ProductSeries 
        {
            get { return m_productSeries; }
            set { m_productSeries = value; }
        }

        public Module2DData Module2DData
        {
            get { return m_module2DData; }
            set { m_module2DData = value; }
        }

        public ModuleType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string BOM
        {
            get { return m_bom; }
            set { m_bom = value; }
        }

        [XmlIgnore]
        public string BOMWithoutRevision 
        {
            // Drops the last character: "12345B" becomes "12345". It throws for a null or empty
            // BOM rather than returning an empty string.
            get { if (!string.IsNullOrEmpty(BOM)) return BOM.Substring(0, BOM.Length - 1); else throw new Exception("BOM not available!"); }
        }

        [XmlIgnore]
        public char MinimumRevision
        {
            // Takes the last character: "12345B" gives 'B'. A one-character BOM gives that
            // character, and BOMWithoutRevision is then empty.
            get { if (!string.IsNullOrEmpty(BOM)) return BOM[BOM.Length - 1]; else throw new Exception("BOM not available!"); }
        }

        [XmlIgnore]
        public string CurrentRevision
        {
            // An empty string means no scanned data is attached, which GetSubNode then shows in
            // red.
            get { if (Module2DData != null) return Module2DData.Revision.ToString(); else return string.Empty; }
        }

        public string Connection 
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        [XmlIgnore]
        public string SerialNumber 
        {
            get { if (Module2DData != null) return Module2DData.SerialNumber; else return string.Empty; }
        }

        [XmlIgnore]
        public string ID
        {
            get { if (Module2DData != null) return Module2DData.ID; else return string.Empty; }
        }

        [XmlIgnore]
        public string InterfaceID
        {
            get 
            {
                string ret = string.Empty;
                // The lookup key is the series, the BOM without revision, the scanned ID and the
                // connection; with no BOM this throws, and with no match the result is an empty
                // string.
                Variants.Objects.Module hmlModule = ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (hmlModule != null) 
                {
                    ret = hmlModule.InterfaceID;
                }

                return ret;
            }
        }

        [XmlIgnore]
        public string Slot 
        {
            get
            {
                string ret = string.Empty;
                Variants.Objects.Module hmlModule = ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (hmlModule != null)
                {
                    ret = hmlModule.Slot;
                }

                return ret;
            }
        }

        [XmlIgnore]
        public string LN
        {
            get
            {
                string ret = string.Empty;
                Variants.Objects.Module hmlModule = ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (hmlModule != null)
                {
                    ret = hmlModule.LN;
                }

                return ret;
            }
        }

        [XmlIgnore]
        public string Description
        {
            get
            {
                string ret = string.Empty;
                Variants.Objects.Module hmlModule = ModuleManager.GetModule(ProductSeries, BOMWithoutRevision, ID, Connection);
                if (hmlModule != null)
                {
                    ret = hmlModule.Description;
                }

                return ret;
            }
        }

        [XmlIgnore]
        public string SecondPieceFromTheRawData
        {
            // Falls back to a readable message instead of an empty string, so a missing piece is
            // never shown as blank.
            get { if (Module2DData != null && !String.IsNullOrEmpty(Module2DData.SecondPieceFromTheRawData)) return Module2DData.SecondPieceFromTheRawData; else return "Second piece of the raw data not available."; }
        }

        [XmlIgnore]
        public string ThirdPieceFromTheRawData
        {
            get { if (Module2DData != null && !String.IsNullOrEmpty(Module2DData.ThirdPieceFromTheRawData)) return Module2DData.ThirdPieceFromTheRawData; else return "Third piece of the raw data not available."; }
        }
        #endregion
    }
}
