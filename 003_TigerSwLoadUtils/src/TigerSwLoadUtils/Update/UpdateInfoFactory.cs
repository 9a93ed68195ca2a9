/*
 * Reads an UpdateInfo object from an XML file with XmlSerializer, with DTD processing set to
 * Ignore and no XmlResolver, so DTDs and external entities are not fetched. Any failure, including
 * a missing file, is rethrown with the file path in the message and the original exception as
 * InnerException. The stream reader is closed in the finally block whenever it was opened.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Update
{
    public static class UpdateInfoFactory
    {
        public static UpdateInfo DeserializeUpdateInfo(string filepath)
        {
            UpdateInfo updateInfo = null;
            TextReader reader = null;

            try
            {
                reader = new StreamReader(filepath);
                XmlSerializer serializer = new XmlSerializer(typeof(UpdateInfo));

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;

                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                    updateInfo = (UpdateInfo)serializer.Deserialize(xmlReader);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Failed to deserialize {0} to UpdateInfo object!", filepath), ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return updateInfo;
        }
    }
}
