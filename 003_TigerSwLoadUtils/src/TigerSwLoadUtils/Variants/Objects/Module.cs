/*
 * A module description bound to XML through XmlSerializer, with each string property mapped to an
 * attribute of the same name. Connections is skipped by the serializer and rebuilt from Connection
 * on every read. Changes made to the returned list therefore never reach Connection or the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class Module
    {
        #region Private members

        private string _bom;
        private string _interfaceId;
        private string _id;
        private string _description;
        private string _slots;
        private string _slot;
        private string _ln;
        private string _connection;

        #endregion

        #region Public properties

        /// <summary>
        /// Every value is kept as raw attribute text. Slots, Slot and the rest are not parsed or
        /// checked here, so callers must convert and validate them.
        /// </summary>
        [XmlAttribute("BOM")]
        public string BOM
        {
            get { return _bom; }
            set { _bom = value; }
        }

        [XmlAttribute("InterfaceID")]
        public string InterfaceID
        {
            get { return _interfaceId; }
            set { _interfaceId = value; }
        }

        [XmlAttribute("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [XmlAttribute("Slots")]
        public string Slots
        {
            get { return _slots; }
            set { _slots = value; }
        }

        [XmlAttribute("Slot")]
        public string Slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        [XmlAttribute("LN")]
        public string LN
        {
            get { return _ln; }
            set { _ln = value; }
        }

        [XmlAttribute("Connection")]
        public string Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        /// <summary>
        /// Splits Connection on slashes and drops empty pieces, so "A//B/" gives A and B. A null or
        /// empty Connection gives an empty list rather than null. Pieces are not trimmed, so "A /
        /// B" gives "A " and " B".
        /// </summary>
        [XmlIgnore]
        public List<string> Connections
        {
            get 
            { 
                List<string> connections = new List<string>();
                if (!string.IsNullOrEmpty(this.Connection))
                {
                    string[] tokens = this.Connection.Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);
                    connections.AddRange(tokens);
                }
                return connections;
            }
        } 

        #endregion
    }
}
