/*
 * XML-mapped records of slots and of the slots that belong to a product series; every attribute is
 * kept as the raw string from the XML, without parsing.
 */
using System;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Variants.Objects
{
    public class Slot
    {
        [XmlAttribute("Slots")]
        public String Slots { get; set; }

        [XmlAttribute("Index")]
        public String Index { get; set; }

        [XmlAttribute("Connection")]
        public String Connection { get; set; }

        [XmlAttribute("Description")]
        public String Description { get; set; }
    }

    public class ProductSeriesSlots
    {
        [XmlAttribute("ProductSeries")]
        public String ProductSeries { get; set; }

        [XmlAttribute("Slots")]
        public String Slots { get; set; }
    }
}
