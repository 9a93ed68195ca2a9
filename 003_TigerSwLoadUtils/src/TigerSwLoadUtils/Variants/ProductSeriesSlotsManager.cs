using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    /// <summary>
    /// Manages the slots of the product series.
    /// </summary>
    public static class ProductSeriesSlotsManager
    {
        /// <summary>
        /// Deserializes product series slots from xml.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // Read from list of product series slots stored in the helper assembly.
                Stream xmlFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ProductSeriesSlotsList.xml");
                textReader = new StreamReader(xmlFile);

                XmlSerializer deserializer = new XmlSerializer(typeof(List<ProductSeriesSlots>));
                List<ProductSeriesSlots> productSeriesSlotsList = (List<ProductSeriesSlots>)deserializer.Deserialize(textReader);

                // Keyed by product series. A duplicate series throws and fails the whole load.
                m_productSeriesSlots = new Hashtable();

                foreach (ProductSeriesSlots p in productSeriesSlotsList)
                {
                    m_productSeriesSlots.Add(p.ProductSeries, p);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize product series slots from XML.", ex);
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
        }

        /// <summary>
        /// Product series slots keyed by product series.
        /// </summary>
        public static Hashtable ProductSeriesSlotsHashtable
        {
            get
            {
                // Loaded on first read. Setting null makes the next read load again.
                if (m_productSeriesSlots == null) DeserializeFromXML();
                return m_productSeriesSlots;
            }

            set
            {
                m_productSeriesSlots = value;
            }
        }

        #region Fields

        private static Hashtable m_productSeriesSlots;

        #endregion
    }
}
