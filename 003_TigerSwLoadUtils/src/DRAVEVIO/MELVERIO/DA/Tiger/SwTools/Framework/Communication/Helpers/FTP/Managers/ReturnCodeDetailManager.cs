/*
 * Lazily loads return code details from an XML resource embedded in the executing assembly and
 * caches them in a static Hashtable keyed by each detail's SecondDigit. The first read of
 * ReturnCodeDetails triggers the load, and later reads return the cached table. The public setter
 * can replace the table; setting it to null makes the next read load from the resource again. Any
 * failure during loading is rethrown as a general Exception that keeps the original as its inner
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Managers
{
    public static class ReturnCodeDetailManager
    {
        #region METHODS
        /// <summary>
        /// Deserializes the embedded return code details XML into a list of ReturnCodeDetail and subsequently into a Hashtable.
        /// </summary>
        private static void DeserializeFromXML()
        {
            TextReader reader = null;
            try
            {
                // If no resource has this exact name, GetManifestResourceStream returns null and
                // the StreamReader constructor throws, which the catch below rewraps.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Definitions.ReturnCodeDetails.xml");
                reader = new StreamReader(stream);
                XmlSerializer deserializer = new XmlSerializer(typeof(List<ReturnCodeDetail>));
                List<ReturnCodeDetail> returnCodeDetails = (List<ReturnCodeDetail>)deserializer.Deserialize(reader);

                _returnCodeDetails = new Hashtable();
                foreach (ReturnCodeDetail detail in returnCodeDetails)
                {
                    // Hashtable.Add throws on a duplicate key, so two details with the same
                    // SecondDigit make the whole load fail through the catch.
                    _returnCodeDetails.Add(detail.SecondDigit, detail);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to deserialize return code details from XML.", ex);
            }
            finally
            {
                if (reader != null)
                reader.Close();
            }
        }
        #endregion METHODS
        #region PROPERTIES
        private static Hashtable _returnCodeDetails;
        public static Hashtable ReturnCodeDetails
        {
            get
            {
                if (_returnCodeDetails == null)
                    DeserializeFromXML();
                return _returnCodeDetails;
            }
            set
            {
                _returnCodeDetails = value;
            }
        }
        #endregion PROPERTIES
    }
}
