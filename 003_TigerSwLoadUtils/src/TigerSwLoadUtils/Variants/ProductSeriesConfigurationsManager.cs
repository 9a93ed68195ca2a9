using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Variants
{
    /// <summary>
    /// Manages the configurations of the product series.
    /// </summary>
    public static class ProductSeriesConfigurationsManager
    {
        /// <summary>
        /// Deserializes product series configurations from xml.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // Read from list of product series configurations stored in the helper assembly.
                Stream xmlFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.ProductSeriesConfigurationsList.xml");
                textReader = new StreamReader(xmlFile);

                XmlSerializer deserializer = new XmlSerializer(typeof(List<ProductSeriesConfigurations>));
                m_productSeriesConfigurations = (List<ProductSeriesConfigurations>)deserializer.Deserialize(textReader);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize product series configurations from XML.", ex);
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
        }

        /// <summary>
        /// Returns the first entry whose Configuration is the name, or whose ConfigurationMin and
        /// ConfigurationMax enclose it (ordinal comparison, both ends included).
        /// </summary>
        /// <param name="configurationName">The configuration name.</param>
        /// <returns>The product series configurations or null if not found.</returns>
        public static ProductSeriesConfigurations GetproductSeriesConfigurations(string configurationName)
        {
            foreach (ProductSeriesConfigurations p in ProductSeriesConfigurationsList)
            {
                if (!string.IsNullOrEmpty(p.Configuration))
                {
                    if (p.Configuration == configurationName)
                        return p;
                }
                else if (!string.IsNullOrEmpty(p.ConfigurationMin) && !string.IsNullOrEmpty(p.ConfigurationMax))
                {
                    if (string.CompareOrdinal(configurationName, p.ConfigurationMin) >= 0 && string.CompareOrdinal(configurationName, p.ConfigurationMax) <= 0)
                        return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Product series configurations.
        /// </summary>
        public static List<ProductSeriesConfigurations> ProductSeriesConfigurationsList
        {
            get
            {
                // Loaded on first read. Setting null makes the next read load again.
                if (m_productSeriesConfigurations == null) DeserializeFromXML();
                return m_productSeriesConfigurations;
            }

            set
            {
                m_productSeriesConfigurations = value;
            }
        }

        #region Fields

        private static List<ProductSeriesConfigurations> m_productSeriesConfigurations;

        #endregion
    }
}
