using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using TigerSwLoadUtils.Variants.Objects;
using System.Resources;

namespace TigerSwLoadUtils.Variants
{
    /// <summary>
    /// Manages variants.
    /// </summary>
    public static class VariantManager
    {
        /// <summary>
        /// Deserializes variants from xml.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // Read from list of variants stored in the helper assembly.
                Stream xmlFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Variants.Definitions.VariantList.xml");
                // The resource name is the assembly's default namespace plus the folder path. If
                // it does not match, the stream is null and the reader throws, and the catch below
                // wraps it.
                textReader = new StreamReader(xmlFile);

                XmlSerializer deserializer = new XmlSerializer(typeof(List<Variant>));
                List<Variant> variantList = (List<Variant>)deserializer.Deserialize(textReader);

                // Store the variants in a hashtable so it is easy to search for.
                m_variants = new Hashtable();

                foreach (Variant v in variantList)
                {
                    // Keyed by BOM. A duplicate or null BOM throws and fails the whole load.
                    m_variants.Add(v.BOM, v);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize variants from XML.", ex);
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
        }


        /// <summary>
        /// Serializes variants to xml.
        /// </summary>
        /// <param name="filePath">File name of serialized file.</param>
        public static void SerializeToXML(string filePath)
        {
            // Copy the variants to a list.
            List<Variant> variantList = new List<Variant>();
            // Reads the field, not Variants, so the table must already be loaded or set. Every key
            // must be a string.
            foreach (string s in m_variants.Keys)
            {
                // Hashtable order is not fixed, hence the sort. Sort needs Variant to be
                // comparable.
                variantList.Add(((Variant)m_variants[s]));
            }

            // Sort list of variants.
            variantList.Sort();

            // Write list of variants to file.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<Variant>));
            // Overwrites any existing file at filePath.
            TextWriter textWriter = new StreamWriter(filePath);
            xmlSerializer.Serialize(textWriter, variantList);
            textWriter.Close();
        }

        /// <summary>
        /// Varants.
        /// </summary>
        public static Hashtable Variants
        {
            get
            {
                // Loaded on first read. Setting null makes the next read load again from the
                // embedded list.
                if (m_variants == null) DeserializeFromXML();
                return m_variants;
            }

            set
            {
                m_variants = value;
            }
        }

        #region Fields

        private static Hashtable m_variants;

        #endregion
    }
}
