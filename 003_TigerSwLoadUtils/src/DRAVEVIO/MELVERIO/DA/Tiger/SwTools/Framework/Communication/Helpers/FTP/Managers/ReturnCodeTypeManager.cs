/*
 * Holds the reply code types read from the ReturnCodeTypes.xml resource embedded in this assembly,
 * keyed by ReturnCodeTypeEnum. The ReturnCodeTypes property loads the table the first time it is
 * read. GetReturnCodeType reads through that property, so either one triggers the load.
 * GetReturnCodeType finds the type of a server reply from the first digit of its code.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers
{
    internal static class ReturnCodeTypeManager
    {
        #region Private

        /// <summary>
        /// Keyed by ReturnCodeTypeEnum. Filled from the embedded XML on the first read of
        /// ReturnCodeTypes.
        /// </summary>
        private static Hashtable _returnCodeTypes;

        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // A missing resource gives a null stream, so the StreamReader constructor throws
                // and the catch below wraps it with this table's message.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream
                    ("DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Definitions." + "ReturnCodeTypes.xml");

                textReader = new StreamReader(stream);
                XmlSerializer serializer = new XmlSerializer(typeof(System.Collections.Generic.List<ReturnCodeType>));

                System.Collections.Generic.List<ReturnCodeType> types = (System.Collections.Generic.List<ReturnCodeType>)
                    serializer.Deserialize(textReader);

                _returnCodeTypes = new Hashtable();

                foreach (ReturnCodeType type in types)
                {
                    // A repeated Enumeration makes Add throw, and the catch wraps that exception
                    // as well.
                    _returnCodeTypes.Add(type.Enumeration, type);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize return code types from XML.", ex);
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
        }

        #endregion Private

        #region Internal

        internal static ReturnCodeType GetReturnCodeType(string firstDigit)
        {
            // Linear search on the first digit of a reply code. Returns null when no entry has it.
            foreach (ReturnCodeTypeEnum e in ReturnCodeTypes.Keys)
            {
                ReturnCodeType value = (ReturnCodeType)ReturnCodeTypes[e];

                // Compared as text: for reply code "550" the caller passes "5". If two entries
                // share a digit, the one met first in the Hashtable's unordered key enumeration
                // wins.
                if (value.FirstDigit == firstDigit)
                {
                    return value;
                }
            }

            return null;
        }

        #endregion Internal

        #region Public

        public static Hashtable ReturnCodeTypes
        {
            get
            {
                if (_returnCodeTypes == null)
                {
                    DeserializeFromXML();
                }

                return _returnCodeTypes;
            }
        }

        #endregion Public
    }
}
