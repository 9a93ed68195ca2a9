/*
 * XML-serializable record for one reply code: each property is read from the XML attribute of the
 * same name, pairing a ReturnCodeEnum value with Code, RFC and Description strings.
 */
using System.Xml.Serialization;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects
{
    public class ReturnCode
    {
        [XmlAttribute("Enumeration")]
        public ReturnCodeEnum Enumeration
        {
            get;
            set;
        }
        [XmlAttribute("Code")]
        public string Code
        {
            get;
            set;
        }
        [XmlAttribute("RFC")]
        public string RFC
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
