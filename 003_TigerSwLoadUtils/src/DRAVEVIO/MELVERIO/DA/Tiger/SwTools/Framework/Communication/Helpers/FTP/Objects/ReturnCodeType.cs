/*
 * XML-serializable record for a category of reply code: a ReturnCodeTypeEnum value plus
 * FirstDigit, Purpose and Description strings, each read from the XML attribute of the same name.
 */
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects
{
    public class ReturnCodeType
    {
        [XmlAttribute("Enumeration")]
        public ReturnCodeTypeEnum Enumeration
        {
            get;
            set;
        }
        /// <summary>
        /// Held as a string, so the attribute text is kept as written and is not parsed to a
        /// number.
        /// </summary>
        [XmlAttribute("FirstDigit")]
        public string FirstDigit
        {
            get;
            set;
        }
        [XmlAttribute("Purpose")]
        public string Purpose
        {
            get;
            set;
        }
        [XmlAttribute("Description")]
        public string Description
        {
            get;
            set;
        }
    }
}
