/*
 * Describes one FTP command for XML deserialization. Each property maps to an attribute of the
 * same name, tying a CommandEnum value to the command text, its RFC reference and a description.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
using System.Xml.Serialization;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects
{
    public class Command
    {
        private CommandEnum _enumeration;
        private string _cmd;
        private string _rfc;
        private string _description;

        /// <summary>
        /// XmlSerializer reads this attribute by CommandEnum member name; an unknown name fails
        /// deserialization.
        /// </summary>
        [XmlAttribute("Enumeration")]
        public CommandEnum Enumeration 
        {
            get { return _enumeration; }
            set { _enumeration = value; }
        }

        [XmlAttribute("Cmd")]
        public string Cmd 
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        [XmlAttribute("RFC")]
        public string RFC 
        {
            get { return _rfc; }
            set { _rfc = value; }
        }

        [XmlAttribute("Description")]
        public string Description 
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
