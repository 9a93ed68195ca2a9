/*
 * XML-serializable record that links a product series to a configuration and its minimum and
 * maximum configuration values, each read as a string from the XML attribute of the same name.
 */
using System.Xml.Serialization;
namespace TigerSwLoadUtils.Variants.Objects
{
    public class ProductSeriesConfigurations
    {
        [XmlAttribute("ProductSeries")]
        public string ProductSeries
        {
            get;
            set;
        }
        [XmlAttribute("Configuration")]
        public string Configuration
        {
            get;
            set;
        }
        [XmlAttribute("ConfigurationMin")]
        public string ConfigurationMin
        {
            get;
            set;
        }
        [XmlAttribute("ConfigurationMax")]
        public string ConfigurationMax
        {
            get;
            set;
        }
    }
}
