/*
 * Holds one variant selector record whose fields XmlSerializer maps to XML attributes of the same
 * names. ToString joins six of those fields with spaces, and CompareTo orders variants by that
 * joined text, so a sorted list is grouped by product series first. BOM, Revision, LanguageID,
 * DeliveryEmbargo and TigerSwLoaderVersion play no part in ordering, so two variants that differ
 * only in those fields compare as equal.
 */
using System;
using System.Xml.Serialization;
using File = System.IO.File;
using Directory = System.IO.Directory;
using Path = System.IO.Path;
using TigerSwLoadUtils.XML;

namespace TigerSwLoadUtils.Variants.Objects
{
	/// <summary>
	/// Object for variant selector information
	/// </summary>
	public class Variant : IComparable
	{
		#region PrivateMembers
		private string bom;
		private string productSeries;
		private string productSeriesVersion;
		private string marketingArea;
		private string revision;
		private string productName;
		private string softwareVersion;
		private string configuration;
		private string languageID;
		/// <summary>
		/// When the attribute is absent, this keeps the bool default of false.
		/// </summary>
		private bool deliveryEmbargo;
		private string tigerSwLoaderVersion;
		#endregion

		#region PublicProperties
		[XmlAttribute("BOM")]
		public string BOM
		{
			get { return this.bom; }
			set { this.bom = value; }
		}

		[XmlAttribute("ProductSeries")]
		public string ProductSeries
		{
			get { return this.productSeries; }
			set { this.productSeries = value; }
		}

		[XmlAttribute("ProductSeriesVersion")]
		public string ProductSeriesVersion
		{
			get { return this.productSeriesVersion; }
			set { this.productSeriesVersion = value; }
		}

		[XmlAttribute("MarketingArea")]
		public string MarketingArea
		{
			get { return this.marketingArea; }
			set { this.marketingArea = value; }
		}

		[XmlAttribute("Revision")]
		public string Revision
		{
			get { return this.revision; }
			set { this.revision = value; }
		}

		[XmlAttribute("ProductName")]
		public string ProductName
		{
			get { return this.productName; }
			set { this.productName = value; }
		}

		[XmlAttribute("SoftwareVersion")]
		public string SoftwareVersion
		{
			get { return this.softwareVersion; }
			set { this.softwareVersion = value; }
		}

		[XmlAttribute("Configuration")]
		public string Configuration
		{
			get { return this.configuration; }
			set { this.configuration = value; }
		}

		[XmlAttribute("LanguageID")]
		public string LanguageID
		{
			get { return this.languageID; }
			set { this.languageID = value; }
		}

		[XmlAttribute("DeliveryEmbargo")]
		public bool DeliveryEmbargo
		{
			get { return this.deliveryEmbargo; }
			set { this.deliveryEmbargo = value; }
		}

		[XmlAttribute("TigerSwLoaderVersion")]
		public string TigerSwLoaderVersion
		{
			get { return this.tigerSwLoaderVersion; }
			set { this.tigerSwLoaderVersion = value; }
		}
		#endregion

		#region PublicMethods

		public override string ToString()
		{
			// A null field becomes empty text, so two spaces end up next to each other. For
			// example, series "A", a null version, then "B", "C", "D" and "E" give "A  B C D E".
			return string.Format("{0} {1} {2} {3} {4} {5}", this.ProductSeries, this.ProductSeriesVersion, this.MarketingArea, this.ProductName, this.SoftwareVersion, this.Configuration);
		}

		public int CompareTo(object obj)
		{
			// A null argument passes the cast, but the ToString call on it throws. Any other type
			// makes the cast throw, so compared lists must hold only non-null Variant objects.
			Variant var = (Variant)obj;
            // String CompareTo uses the current culture, not ordinal order, so the sort order can
            // change between cultures.
            return this.ToString().CompareTo(var.ToString());
		}
		#endregion
	}
}
