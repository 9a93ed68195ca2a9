using System.Xml.Serialization;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects
{
    /// <summary>
    /// What the second digit of a reply code tells (syntax, information, connections, ...).
    /// </summary>
    public class ReturnCodeDetail
    {
        /// <summary>
        /// Kept as text: replies look their detail up by the digit's text.
        /// </summary>
        [XmlAttribute("SecondDigit")]
        public string SecondDigit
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
