/*
 * Keeps a table of FTP return codes in a static Hashtable keyed by each code's enumeration. The
 * table is loaded from an XML resource embedded in this assembly on the first read of ReturnCodes.
 * GetReturnCode maps a reply's code text back to its ReturnCode entry by scanning that table.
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
    internal static class ReturnCodeManager
    {
        #region Private

        private static Hashtable _returnCodes;

        private static void DeserializeFromXML()
        {
            TextReader textReader = null;

            try
            {
                // The resource name is the default namespace plus folder plus file name. If the
                // resource is missing, the stream is null, the StreamReader constructor throws,
                // and that exception is rewrapped below.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream
                    ("DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Definitions." + "ReturnCodes.xml");
                
                textReader = new StreamReader(stream);
                XmlSerializer serializer = new XmlSerializer(typeof(System.Collections.Generic.List<ReturnCode>));

                System.Collections.Generic.List<ReturnCode> codes = (System.Collections.Generic.List<ReturnCode>)
                    serializer.Deserialize(textReader);

                _returnCodes = new Hashtable();

                foreach (ReturnCode code in codes)
                {
                    // Hashtable.Add throws on a second entry with the same enumeration, which also
                    // ends up in the wrapping exception.
                    _returnCodes.Add(code.Enumeration, code);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize return codes from XML.", ex);
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
        }

        #endregion Private

        #region Internal

        internal static ReturnCode GetReturnCode(string code)
        {
            foreach (ReturnCodeEnum e in ReturnCodes.Keys)
            {
                ReturnCode value = (ReturnCode)ReturnCodes[e];

                // Ordinal string comparison over an unordered table: "250" returns its entry, and
                // an unknown text such as "999" returns null.
                if (value.Code == code)
                {
                    return value;
                }
            }

            return null;
        }        

        #endregion Internal

        #region Public

        public static Hashtable ReturnCodes
        {
            get
            {
                if (_returnCodes == null)
                {
                    DeserializeFromXML();
                }

                return _returnCodes;
            }
            set
            {
                _returnCodes = value;
            }
        }        

        #endregion Public
    }
}
