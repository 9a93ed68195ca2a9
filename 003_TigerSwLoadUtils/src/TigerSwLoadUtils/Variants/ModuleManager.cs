using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    /// <summary>
    /// Manages hardware modules.
    /// </summary>
    public static class ModuleManager
    {
        /// <summary>
        /// Deserializes modules from xml.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // Read from list of modules stored in the helper assembly.
                Stream xmlFile = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ModuleList.xml");
                textReader = new StreamReader(xmlFile);

                XmlSerializer deserializer = new XmlSerializer(typeof(List<Module>));
                m_modules = (List<Module>)deserializer.Deserialize(textReader);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize modules from XML.", ex);
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
        }

        /// <summary>
        /// Returns the first module of the product series' slots with the BOM and connection. An
        /// empty id matches any ID.
        /// </summary>
        /// <param name="productSeries">The product series.</param>
        /// <param name="bom">The BOM without revision.</param>
        /// <param name="id">The module ID.</param>
        /// <param name="connection">The connection, i.e. X41.</param>
        /// <returns>The module or null if not found.</returns>
        public static Module GetModule(string productSeries, string bom, string id, string connection)
        {
            return GetModule(productSeries, bom, null, id, connection, null);
        }

        /// <summary>
        /// Returns the first module of the product series' slots with the article number (BOM),
        /// connection and slot number. An empty interface ID matches any interface ID.
        /// </summary>
        /// <param name="productSeries">The product series.</param>
        /// <param name="articleNumber">The article number, i.e. BOM without revision.</param>
        /// <param name="interfaceID">The interface ID.</param>
        /// <param name="connection">The connection, i.e. X41.</param>
        /// <param name="slotNumber">The slot number.</param>
        /// <returns>The module or null if not found.</returns>
        public static Module GetModule(string productSeries, string articleNumber, string interfaceID, string connection, string slotNumber)
        {
            return GetModule(productSeries, articleNumber, interfaceID, null, connection, slotNumber);
        }

        /// <summary>
        /// Null or empty criteria other than the series, BOM and connection match anything.
        /// </summary>
        private static Module GetModule(string productSeries, string bom, string interfaceID, string id, string connection, string slot)
        {
            ProductSeriesSlots productSeriesSlots = ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[productSeries ?? string.Empty] as ProductSeriesSlots;
            if (productSeriesSlots == null) return null;

            foreach (Module m in Modules)
            {
                if (m.Slots == productSeriesSlots.Slots && m.BOM == bom && m.Connections.Contains(connection)
                    && (string.IsNullOrEmpty(interfaceID) || m.InterfaceID == interfaceID)
                    && (string.IsNullOrEmpty(id) || m.ID == id)
                    && (string.IsNullOrEmpty(slot) || m.Slot == slot))
                    return m;
            }

            return null;
        }

        /// <summary>
        /// Modules.
        /// </summary>
        public static List<Module> Modules
        {
            get
            {
                // Loaded on first read. Setting null makes the next read load again.
                if (m_modules == null) DeserializeFromXML();
                return m_modules;
            }

            set
            {
                m_modules = value;
            }
        }

        #region Fields

        private static List<Module> m_modules;

        #endregion
    }
}
