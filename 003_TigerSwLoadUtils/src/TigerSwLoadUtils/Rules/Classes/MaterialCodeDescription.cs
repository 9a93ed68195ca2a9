/*
 * XML-serializable description of a material code, with each property read from the XML attribute
 * of the same name. ToString builds a display name only from ProductName, the optional
 * ProductSeriesVersion and MarketingArea.
 */
using System;
using System.Xml.Serialization;
namespace TigerSwLoadUtils.Rules.Classes
{
    public class MaterialCodeDescription
    {
        [XmlAttribute("MaterialCode")]
	    public String MaterialCode 
	    {
		    get;
		    set;
	    }
        [XmlAttribute("ProductSeries")]
	    public String ProductSeries 
	    {
		    get;
		    set;
	    }
        [XmlAttribute("ProductSeriesVersion")]
        public string ProductSeriesVersion
        {
            get;
            set;
        }
        [XmlAttribute("MarketingArea")]
        public string MarketingArea
        {
            get;
            set;
        }
        [XmlAttribute("ProductName")]
        public string ProductName
        {
            get;
            set;
        }
        public override string ToString()
        {
            // Without a version the middle field is dropped, so ProductName "X" and MarketingArea
            // "Y" give "X Y" rather than "X  Y".
            if (String.IsNullOrEmpty(ProductSeriesVersion))
            {
                return String.Format("{0} {1}", ProductName, MarketingArea);

            }
            else
            {
                return String.Format("{0} {1} {2}", ProductName, ProductSeriesVersion, MarketingArea);
            }
        }
    }
}
