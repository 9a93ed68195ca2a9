using System;
using System.Collections.Generic;
using TigerSwLoadUtils.Objects.Barcode;

namespace TigerSwLoadUtils.Objects
{
    /// <summary>
    /// Holds instances of 2D objects.
    /// </summary>
    [Serializable()]
    public class ProductInfo
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProductInfo()
        {
            // Default constructor.
        }

        #endregion

        #region Methods - Public

        /// <summary>
        /// Gets the type of the 2D data.
        /// </summary>
        /// <param name="data">The data to check.</param>
        /// <returns>The type of the 2D data. On failure throws exception.</returns>
        public DataType Get2DDataType(string data)
        {
            // Text containing '|' is left or right data, told apart by the length of its first
            // field: 18 characters gives left, 12 gives right, and any other length throws.
            try
            {
                if (data.Contains("|"))
                {
                    // Split data.
                    string[] splittedData = data.Split(new char[] { '|' });

                    // Check for at least one element.
                    if (splittedData.Length == 0) throw new Exception("Expecting at least one piece of data.");

                    // Look for 2D start data.
                    if (splittedData[0].Length == 18) return DataType.Left2DData;
                    else if (splittedData[0].Length == 12) return DataType.Right2DData;
                    else throw new Exception("Found unknown start data " + splittedData[0] + " in 2D data.");
                }
                else
                {
                    // Any text without '|' is taken as module data, with no further checks here.
                    return DataType.Module2DData;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including an unknown first field and a null argument, is rethrown
                // with the input text in the message and the cause as InnerException.
                throw new Exception("Failed to get 2D data type for 2D data " + data, ex);
            }
        }

        /// <summary>
        /// Saves left 2D data.
        /// </summary>
        /// <param name="data">2D data as string.</param>
        public void SaveLeft2DData(string data)
        {
            try
            {
                // Replaces any earlier left data. Parse errors from the Left2DData constructor are
                // wrapped.
                Left2DData = new Left2DData(data);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save left 2D data.", ex);
            }
        }

        /// <summary>
        /// Saves right 2D data.
        /// </summary>
        /// <param name="data">2D data as string.</param>
        public void SaveRight2DData(string data)
        {
            try
            {
                // Right data is parsed using the series from the left data, so the left code must
                // be saved first. Without it this throws rather than parsing.
                if (Left2DData != null && !String.IsNullOrEmpty(Left2DData.ProductSeries))
                    Right2DData = new Right2DData(Left2DData.ProductSeries, data);
                else
                    throw new Exception("Left 2D missing! Read left 2D data before right 2D data.");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save right 2D data.", ex);
            }
        }

        /// <summary>
        /// Gets instance of Module2D from Right2D.
        /// </summary>
        /// <param name="module2DData">For comparison with Module2DData in Right2DData.</param>
        /// <param name="module">The module which the data belongs to.</param>
        /// <returns>True, false or null if 2D data of module is same, different or missing respectively. On fail throws exception.</returns>
        public bool? GetModule(Module2DData module2DData, ref Module module)
        {
            // Cleared first, so the caller never keeps a module from an earlier call when this
            // returns null or throws.
            module = null;

            try
            {
                // A null Right2DData throws here and comes out wrapped by the catch below.
                foreach (Module moduleFromRight2D in Right2DData.Modules)
                {
                    if (moduleFromRight2D.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision))
                    {
                        // Only modules still waiting for their data are candidates. The first
                        // match in list order is returned, so with duplicate BOMs each call picks
                        // the next module without data.
                        if (moduleFromRight2D.Module2DData == null)
                        {
                            // Set module.
                            module = moduleFromRight2D;

                            // Compare with newly read data.
                            if (moduleFromRight2D.CompareTo(module2DData) > 0)
                            {
                                // Only a positive CompareTo result counts as different. Zero and
                                // negative results both return true.
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }

                // Also reached when every module with this BOM already holds data. The module
                // stays null.
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get module.", ex);
            }
        }

        /// <summary>
        /// Gets instance of Module2D from Right2D.
        /// </summary>
        /// <param name="module2DData">For comparison with Module2DData in Right2DData.</param>
        /// <param name="connection">Which connection to get module from.</param>
        /// <param name="module">The module which the data belongs to.</param>
        /// <returns>True, false or null if 2D data of module is same, different or missing respectively. On fail throws exception.</returns>
        public bool? GetModule(Module2DData module2DData, string connection, ref Module module)
        {
            module = null;

            try
            {
                foreach (Module moduleFromRight2D in Right2DData.Modules)
                {
                    // Also matches the connection, which tells apart modules with the same BOM
                    // that PossibleConnetions lists.
                    if (moduleFromRight2D.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision) && moduleFromRight2D.Connection.Equals(connection))
                    {
                        if (moduleFromRight2D.Module2DData == null)
                        {
                            // Set module.
                            module = moduleFromRight2D;

                            // Compare with newly read data.
                            if (moduleFromRight2D.CompareTo(module2DData) > 0)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get module.", ex);
            }
        }

        /// <summary>
        /// Gets a list of possible connetions which the data can belong to.
        /// </summary>
        /// <param name="module2DData">The data to look for possible connections for.</param>
        /// <returns>The list of possible connections as string.</returns>
        public List<string> PossibleConnetions(Module2DData module2DData)
        {
            // This method has no try, so a null Right2DData throws a bare NullReferenceException.
            // If no module is waiting for this BOM, the list is empty.
            List<string> connections = new List<string>();

            foreach (Module moduleFromRight2D in Right2DData.Modules)
            {
                if (moduleFromRight2D.BOMWithoutRevision.Equals(module2DData.BOMWithoutRevision))
                {
                    if (moduleFromRight2D.Module2DData == null) // Must be missing!
                    {
                        // A connection is listed once for each module without data that has it, so
                        // two such modules can give duplicates.
                        connections.Add(moduleFromRight2D.Connection);
                    }
                }
            }

            return connections;
        }

        #endregion

        #region Methods - Private

        /// <summary>
        /// Checks if all modules in right 2D have their 2D data.
        /// </summary>
        /// <returns>True or false if all modules have their 2D data or not respectively. On fail throws exception.</returns>
        private bool IsModules2DDataReady()
        {
            try
            {
                // Missing right data or a missing module list counts as not ready instead of
                // throwing.
                if (Right2DData == null || Right2DData.Modules == null) return false;

                foreach (Module module in Right2DData.Modules)
                {
                    if (module.Module2DData == null) return false;
                }

                // An empty module list gives true.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to check if all modules have their 2D data.", ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets ProductSeries.
        /// </summary>
        public string Series
        {
            get { return m_series; }
            set { m_series = value; }
        }

        /// <summary>
        /// Gets Product.
        /// </summary>
        public string Model
        {
            get { return m_model; }
            set { m_model = value; }
        }

        /// <summary>
        /// Gets Market.
        /// </summary>
        public string MarketingArea
        {
            get { return m_marketingArea; }
            set { m_marketingArea = value; }
        }

        /// <summary>
        /// Gets SV.
        /// </summary>
        public string SoftwareVersion
        {
            get { return m_softwareVersion; }
            set { m_softwareVersion = value; }
        }

        /// <summary>
        /// Gets Configuration.
        /// </summary>
        public string Configuration
        {
            get { return m_configuration; }
            set { m_configuration = value; }
        }

        /// <summary>
        /// Gets Left2D_object.
        /// </summary>
        public Left2DData Left2DData
        {
            get { return m_Left2D; }
            set { m_Left2D = value; }
        }

        /// <summary>
        /// Gets Right2DData.
        /// </summary>
        public Right2DData Right2DData
        {
            get { return m_Right2D; }
            set { m_Right2D = value; }
        }

        /// <summary>
        /// Checks if all modules in right 2D have their 2D data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Module2DDataReady
        {
            // Computed on each read and never stored.
            get { return IsModules2DDataReady(); }
        }

        /// <summary>
        /// Returns the hw revision of the product.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] //We don't want to save this
        public string HwRevision
        {
            // Last character of the left order code; an order code ending in "C" gives "C". Throws
            // if Left2DData is null or its order code is empty.
            get { return Left2DData.Ordercode.Substring(Left2DData.Ordercode.Length-1, 1); }
        }

        /// <summary>
        /// Returns title for hw rev tree node.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] //We don't want to save this
        public string HwRevisionNodeText
        {
            get 
            {
                string nodeString = "Hw revision: ";
                if (!String.IsNullOrEmpty(HwRevision)) nodeString += HwRevision;
                return nodeString;
            }
        }

        /// <summary>
        /// Gets Production_date.
        /// </summary>
        public DateTime ProductionDate
        {
            get { return m_productionDate; }
            set { m_productionDate = value; }
        }

        /// <summary>
        /// Returns title for production date tree node.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string ProductionDateNodeText
        {
            get
            {
                string nodeString = "Production date: ";
                // The date depends on HwRevision, so reading this needs Left2DData with a
                // non-empty order code.
                if (!String.IsNullOrEmpty(HwRevision)) nodeString += ProductionDate.ToString("yyyy-MM-dd");
                return nodeString;
            }
        }

        #endregion

        #region Fields

        private string m_series; // Reference to product series.
        private string m_model; // Marketed Product
        private string m_marketingArea; // Reference of market.
        private string m_softwareVersion; // Reference of SV.
        private string m_configuration; // Reference of configuration.
        private Left2DData m_Left2D; // The left 2D.
        private Right2DData m_Right2D; // The right 2D.
        private DateTime m_productionDate; // Production date

        #endregion

        #region SubClasses

        /// <summary>
        /// Specifies which type of 2D data is expected or received.
        /// </summary>
        public enum DataType
        {
            Left2DData,
            Right2DData,
            Module2DData
        }

        #endregion
    }
}
