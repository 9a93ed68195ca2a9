/*
 * Loads the rule definitions embedded in this assembly when it is built, then matches order codes
 * against them. The constructor first reads the material code list from one named XML resource. It
 * then deserializes every other resource under the Rules.Definitions prefix as a ROOT document and
 * wraps each one in a Rule. ProcessOrderCode takes the first rule whose IsThisCorrectRule accepts
 * the code and pairs the code and rule in an OrderCode. GetMaterialCodeDescription looks up an
 * entry by exact material code.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using TigerSwLoadUtils.Rules.Classes;
using TigerSwLoadUtils.Rules.Helpers;

namespace TigerSwLoadUtils.Rules
{
    public class RuleManager
    {
        #region Variables

        private List<MaterialCodeDescription> m_materialCodeDescriptions = new List<MaterialCodeDescription>();
        private List<Rule> m_rules = new List<Rule>();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RuleManager()
        {
            DeserializeMaterialCodeDescriptions();
            DeserializeDefinitions();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deserialize material code descriptions
        /// </summary>
        private void DeserializeMaterialCodeDescriptions() 
        {
            TextReader tr = null;

            try
            {
                // Manifest resource names are the default namespace plus the folder path joined by
                // dots. If the resource is missing, the stream is null and the StreamReader
                // constructor throws, which shows up as the wrapped exception.
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("TigerSwLoadUtils.Rules.Definitions.MaterialCodeDescriptions.xml");
                tr = new StreamReader(s);

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<MaterialCodeDescription>));
                m_materialCodeDescriptions = (List<MaterialCodeDescription>)xmlSerializer.Deserialize(tr);
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to deserialize material code descriptions from XML.", exc);
            }
            finally
            {
                // Closing the reader also closes the resource stream beneath it.
                if (tr != null) tr.Close();
            }
        }

        /// <summary>
        /// Deserialize definitions
        /// </summary>
        private void DeserializeDefinitions()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resources = assembly.GetManifestResourceNames();

            foreach (string resource in resources)
            {
                //  Check if this is a rule
                if (!resource.StartsWith("TigerSwLoadUtils.Rules.Definitions.")) continue;

                //  Do not allow resource MaterialCodeDescriptions
                if (resource.StartsWith("TigerSwLoadUtils.Rules.Definitions.MaterialCodeDescriptions")) continue;

                Stream s = assembly.GetManifestResourceStream(resource);
                XmlSerializer ser = new XmlSerializer(typeof(ROOT));

                // CloseInput makes disposing the reader close the resource stream. Errors here are
                // not wrapped, so a bad definition file makes the whole constructor fail.
                using (XmlReader xrdr = XmlReader.Create(s, new XmlReaderSettings { CloseInput = true }))
                {
                    ROOT root = (ROOT)ser.Deserialize(xrdr);
                    if (root != null)
                    {
                        m_rules.Add(new Rule(root));
                    }
                }
            }
        }

        /// <summary>
        /// Get rule
        /// </summary>
        /// <param name="orderCode"></param>
        /// <returns></returns>
        private Rule GetRule(string orderCode)
        {
            foreach (Rule rule in m_rules)
            {
                // The first match wins, and the rules are tried in the order
                // GetManifestResourceNames listed them, so overlapping rules depend on that order.
                if (rule.IsThisCorrectRule(orderCode)) return rule;
            }

            return null;
        }

        /// <summary>
        /// Process order code
        /// </summary>
        /// <param name="orderCode"></param>
        public OrderCode ProcessOrderCode(string orderCode)
        {
            Rule rule = GetRule(orderCode);

            if (rule != null)
            {
                return new OrderCode(orderCode, rule);
            }

            // Null means no rule accepts the code, and callers must check for it.
            return null;
        }

        /// <summary>
        /// Get material code description
        /// </summary>
        /// <param name="materialCode"></param>
        public MaterialCodeDescription GetMaterialCodeDescription(string materialCode) 
        {
            if (m_materialCodeDescriptions != null) 
            {
                foreach (MaterialCodeDescription m in m_materialCodeDescriptions) 
                {
                    // Uses exact, case-sensitive string equality; if a code appears twice, the
                    // first entry is returned.
                    if (m.MaterialCode == materialCode) 
                    {
                        return m;
                    }
                }

                return null;
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Properties

        public List<Rule> AvailableRules 
        {
            // Returns the live list rather than a copy, so any change a caller makes also changes
            // what GetRule matches.
            get { return m_rules; }
        }

        #endregion
    }
}
