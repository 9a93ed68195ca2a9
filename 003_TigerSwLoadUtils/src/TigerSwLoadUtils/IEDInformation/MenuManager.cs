using System;
using System.Linq;
using System.Text;
using System.Xml;
using TigerSwLoadUtils.IEDInformation.Definitions;
using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.IEDInformation
{
	/// <summary>
	/// Wraps one menu XML document loaded from an embedded resource. Values are found by element
	/// name anywhere under the root, so each Key name should appear as an element only once,
	/// because only the first match is read or written.
	/// </summary>
	public class MenuManager
	{
		#region Constants
		private const string PIECE_SEPARATOR = ";";
		private const int NUMBER_OF_PIECES = 4;
		#endregion

		#region Private attributes		
		private XmlDocument m_xmlDocument = null;
		#endregion

		#region Constructors
		public MenuManager()
		{
			// Initialize xml document with default edition
			InitializeXmlDocument( MenuEdition.Ed1 );
		}

		// Intializes new MenuManager object with edition specification.
		public MenuManager( MenuEdition edition )
		{
			InitializeXmlDocument( edition );
		}
		#endregion

		#region Private methods
		void InitializeXmlDocument( MenuEdition edition )
		{
			// Initialize xml document from resource
			string streamName = string.Format( "TigerSwLoadUtils.IEDInformation.Definitions.{0}Menu.xml", edition.ToString() );
			// Resource name comes from the edition, e.g. Ed1 gives
			// "TigerSwLoadUtils.IEDInformation.Definitions.Ed1Menu.xml". GetManifestResourceStream
			// returns null for an unknown name, hence the check.
			System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream( streamName );
			if( stream == null ) // opening the stream failed, throw
				throw new Exception( "Failed to open stream from " + streamName );

			Document = new System.Xml.XmlDocument();
			Document.Load( stream );
			stream.Close();
		}

		/// <summary>
		/// Gets count of parent levels.
		/// </summary>
		/// <param name="xmlNode">Node which parent count is to be resolved</param>
		/// <param name="count">Reference parameter for count</param>
		private void GetParentLevelCount( XmlNode xmlNode, ref int count )
		{
			// Counts ancestors up to, but not including, the document node: the root element gives
			// 0 and its children give 1. The text export uses the count as its tab depth.
			if( xmlNode.ParentNode != null && xmlNode.ParentNode.NodeType != XmlNodeType.Document )
			{
				++count;
				GetParentLevelCount( xmlNode.ParentNode, ref count );
			}
		}

		/// <summary>
		/// Converts xml to readable txt file.
		/// </summary>
		/// <param name="xmlNode">XmlNode which will be printed</param>
		/// <param name="stringBuilder">String builder</param>
		private void ConvertXmlToTxt( XmlNode xmlNode, StringBuilder stringBuilder )
		{
			bool printChildNodes = true;

			switch( xmlNode.NodeType )
			{
				// Ignored node types
				case XmlNodeType.XmlDeclaration:
				case XmlNodeType.ProcessingInstruction:
				case XmlNodeType.Comment:
				case XmlNodeType.Document:
					break;
				// Any other node is treated as an element with a Name attribute. Without IEDValue
				// it is a section header printed as "[Name]". A section marked Found="False"
				// returns before its children, so its whole subtree is left out of the text.
				default:
					// Section node without IED value?
					if( xmlNode.Attributes[ "IEDValue" ] == null )
					{
						// Do not show not found nodes
						if( xmlNode.Attributes[ "Found" ] != null && xmlNode.Attributes[ "Found" ].Value == "False" )
							return;

						// Print new line with '\t' * parent level count:
						int parentLevelCount = 0;
						this.GetParentLevelCount( xmlNode, ref parentLevelCount );
						for( int i = 0; i < parentLevelCount; ++i )
							stringBuilder.Append( "\t" );

						// Finally, print attribute.
						stringBuilder.Append( "[" + xmlNode.Attributes[ "Name" ].Value + "]" );
						// AppendLine of a NewLine writes two line breaks, leaving a blank line
						// under each header.
						stringBuilder.AppendLine( Environment.NewLine );
					}
					else
					{
						// Print new line with '\t' * parent level count:
						int parentLevelCount = 0;
						// Value lines are "Name: IEDValue". The blank line after the parent's last
						// child closes the group.
						this.GetParentLevelCount( xmlNode, ref parentLevelCount );
						for( int i = 0; i < parentLevelCount; ++i )
							stringBuilder.Append( "\t" );

						// Finally, print attribute.
						stringBuilder.AppendLine( xmlNode.Attributes[ "Name" ].Value + ": " + xmlNode.Attributes[ "IEDValue" ].Value );

						// If last elements, add empty line:
						if( xmlNode == xmlNode.ParentNode.LastChild )
							stringBuilder.AppendLine( "" );
					}
					break;
			}

			if( printChildNodes )
			{
				// Before descending deeper, enumerate all child nodes
				foreach( XmlNode childNode in xmlNode.ChildNodes )
					this.ConvertXmlToTxt( childNode, stringBuilder );
			}
		}

		/// <summary>
		/// Adds additional xml node info from definitions if not found.
		/// </summary>
		/// <param name="xmlNode">XmlNode to update</param>
		void AddAdditionalInfoFromDefinitions( XmlNode xmlNode )
		{
			// Add product series
			string productSeries = GetProductSeries();
			// Product series and slot count are stored first because the connection, slot index
			// and module lookups below read them back.
			this.SetIEDValue( GetKey( "ProductSeries" ), productSeries );

			// Add number of slots
			if( ProductSeriesSlotsManager.ProductSeriesSlotsHashtable.ContainsKey( productSeries ) )
			{
				ProductSeriesSlots productSeriesSlots = (ProductSeriesSlots)ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[ productSeries ];
				if( productSeriesSlots != null )
					this.SetIEDValue( GetKey( "NumberOfSlots" ), productSeriesSlots.Slots );
			}

			// Add connection name from MMS read, i.e. X41 (Feeder1)
			string connectionName = GetIEDValue( GetKey( xmlNode.Name + "ConnectionName" ) );
			// Only a name starting with "X" and containing ")" is kept, cut after the first ")".
			// For example, "X41 (Feeder1) extra" becomes "X41 (Feeder1)". Anything else is stored
			// as empty and stops the method, so no connection, slot or module values are added.
			if( string.IsNullOrEmpty( connectionName ) || !connectionName.StartsWith( "X" ) || !connectionName.Contains( ")" ) )
				connectionName = string.Empty;
			else
				connectionName = connectionName.Substring( 0, connectionName.IndexOf( ")" ) + 1 );

			this.SetIEDValue( GetKey( xmlNode.Name + "ConnectionName" ), connectionName );

			if( string.IsNullOrEmpty( connectionName ) )
				return;

			// Add connection,i.e. X41
			int index = connectionName.IndexOf( " " );
			// The kept name must hold a space: the text before the first space is the connection,
			// e.g. "X41 (Feeder1)" gives "X41".
			string connection = connectionName.Substring( 0, index );
			this.SetIEDValue( GetKey( xmlNode.Name + "Connection" ), connection );

			// Add connection description
			string numberOfSlots = GetIEDValue( Key.NumberOfSlots );
			// A missing IEDValue attribute reads back as "N/A", which is not empty and so still
			// reaches the slot lookup.
			if( !string.IsNullOrEmpty( connection ) && !string.IsNullOrEmpty( numberOfSlots ) )
			{
				Slot slot = SlotManager.GetSlotBySlots( numberOfSlots, connection );
				if( slot != null )
					this.SetIEDValue( GetKey( xmlNode.Name + "ConnectionDescription" ), slot.Description );
			}

			// Add slot number
			string slotNumber = this.GetSlotIndex( connection );
			this.SetIEDValue( GetKey( xmlNode.Name + "SlotNumber" ), slotNumber );

			// Add module definitions
			string articleNumber = GetIEDValue( GetKey( xmlNode.Name + "ArticleNumber" ) );
			string interfaceID = GetIEDValue( GetKey( xmlNode.Name + "InterfaceID" ) );
			// Only non-empty module fields overwrite the node's values. Fields the module leaves
			// empty keep what the device reported.
			Module module = ModuleManager.GetModule( productSeries, articleNumber, interfaceID, connection, slotNumber );
			if( module != null )
			{
				if( !string.IsNullOrEmpty( module.ID ) )
					this.SetIEDValue( GetKey( xmlNode.Name + "ID" ), module.ID );
				if( !string.IsNullOrEmpty( module.Description ) )
					this.SetIEDValue( GetKey( xmlNode.Name + "Description" ), module.Description );
				if( !string.IsNullOrEmpty( module.LN ) )
					this.SetIEDValue( GetKey( xmlNode.Name + "LN" ), module.LN );
			}
		}

		/// <summary>
		/// Gets configuration slot index based on connection, i.e X41.
		/// </summary>
		/// <param name="connection"></param>
		/// <returns></returns>
		string GetSlotIndex( string connection )
		{
			string productSeriesSlots = ( (ProductSeriesSlots)ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[ GetProductSeries() ] ).Slots;
			// The first slot matching both the product series' slot set and the connection wins.
			// The result is empty when none matches.
			foreach( Slot slot in SlotManager.Slots )
			{
				if( slot.Slots == productSeriesSlots && slot.Connection == connection )
					return slot.Index;
			}

			return string.Empty;
		}

		/// <summary>
		/// Fetches product series from configuration name.
		/// </summary>
		/// <returns>Product series</returns>
		string GetProductSeries()
		{
			// "N/A" passes this check and goes on to the configuration lookup. Only an empty value
			// throws here.
			string configurationName = GetIEDValue( Key.ConfigurationName );
			if( string.IsNullOrEmpty( configurationName ) )
				throw new Exception( "Configuration IED value missing!" );

			ProductSeriesConfigurations productSeriesConfigurations = ProductSeriesConfigurationsManager.GetproductSeriesConfigurations( configurationName );
			if( productSeriesConfigurations == null )
				throw new Exception( "Could not resolve ProductSeriesConfigurations object!" );

			return productSeriesConfigurations.ProductSeries;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Gets Key enumerable from string key.
		/// </summary>
		/// <param name="key">Key string</param>
		/// <returns>Key enumerable</returns>
		public Key GetKey( string key )
		{
			// Exact, case-sensitive match against Key member names. The names built from element
			// name plus suffix must exist in Key, or this throws.
			if( Enum.IsDefined( typeof( Key ), key ) )
				return (Key)Enum.Parse( typeof( Key ), key );
			else
				throw new Exception( key + " has no Key enumeration!" );
		}

		/// <summary>
		/// Sets IED value to xml document.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value</param>
		public void SetIEDValue( Key key, string value )
		{
			XmlNode root = Document.DocumentElement;
			XmlNode node = root.SelectSingleNode( ".//" + key.ToString() );

			if( node.Attributes[ "IEDValue" ] != null )
				node.Attributes[ "IEDValue" ].Value = value;
			else
				throw new Exception( "IEDValue attribute not available!" );
		}

		/// <summary>
		/// Sets barcode value to xml document.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value</param>
		public void SetBarcodeValue( Key key, string value )
		{
			XmlNode root = Document.DocumentElement;
			XmlNode node = root.SelectSingleNode( ".//" + key.ToString() );

			if( node.Attributes[ "BarcodeValue" ] != null )
				node.Attributes[ "BarcodeValue" ].Value = value;
			else
				throw new Exception( "BarcodeValue attribute not available!" );
		}

		/// <summary>
		/// Gets IED value from xml document.
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>IED value</returns>
		public string GetIEDValue( Key key )
		{
			XmlNode root = Document.DocumentElement;
			XmlNode node = root.SelectSingleNode( ".//" + key.ToString() );

			// A missing IEDValue attribute gives "N/A" rather than null or empty.
			if( node.Attributes[ "IEDValue" ] != null )
				return node.Attributes[ "IEDValue" ].Value;
			else
				return "N/A";
		}

		/// <summary>
		/// Gets barcode value from xml document.
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>Barcode value</returns>
		public string GetBarcodeValue( Key key )
		{
			XmlNode root = Document.DocumentElement;
			XmlNode node = root.SelectSingleNode( ".//" + key.ToString() );

			if( node.Attributes[ "BarcodeValue" ] != null )
				return node.Attributes[ "BarcodeValue" ].Value;
			else
				return "N/A";
		}

		/// <summary>
		/// Gets nodes for MMS Read.
		/// </summary>
		/// <returns>Nodes for MMS Read</returns>
		public XmlNodeList GetNodesForMMSRead()
		{
			XmlNode root = Document.DocumentElement;
			return root.SelectNodes( ".//*[@Address]" );
		}

		/// <summary>
		/// Gets nodes for Verifier.
		/// </summary>
		/// <returns>Nodes for verifier</returns>
		public XmlNodeList GetNodesForVerifier()
		{
			XmlNode root = Document.DocumentElement;
			return root.SelectNodes( ".//*[@BarcodeValue]" );
		}

		// Updates hw module nodes: resolves Found state, and adds missing information if needed.
		public void UpdateHWModuleNodes()
		{
			XmlNode root = Document.DocumentElement;
			// Only direct children of /Menu/Information/HWModules. Found is only ever set to
			// "True" here, so other modules keep the Found value they already had.
			XmlNodeList nodes = root.SelectNodes( "/Menu/Information/HWModules/*" );
			foreach( XmlNode node in nodes )
			{
				if( IsHWModuleDataAvailable( node ) )
				{
					node.Attributes[ "Found" ].Value = "True";

					// Add product/pos info into hw module xml node
					if( node.Attributes[ "AddAdditionalInfoFromDefinitions" ] != null && node.Attributes[ "AddAdditionalInfoFromDefinitions" ].Value == "True" )
					{
						AddAdditionalInfoFromDefinitions( node );
					}
				}
			}
		}

		/// <summary>
		/// Saves object into xml format.
		/// </summary>
		/// <param name="filepath">Filepath of xml file</param>
		public void SaveToXml( string filepath )
		{
			// Works on a clone so that dropping not-found modules from the saved file leaves the
			// in-memory menu intact.
			XmlDocument document = (XmlDocument)this.Document.Clone();
			XmlNode root = document.DocumentElement;
			// The matches are copied first, as removing nodes would end the enumeration early.
			XmlNode[] nodes = root.SelectNodes( "//HWModules/*" ).Cast<XmlNode>().ToArray();
			foreach( XmlNode node in nodes )
			{
				if( node.Attributes[ "Found" ] != null && node.Attributes[ "Found" ].Value == "False" )
					node.ParentNode.RemoveChild( node );
			}

			document.Save( filepath );
		}

		/// <summary>
		/// Saves object into txt format.
		/// </summary>
		/// <param name="filepath">Filepath of txt file</param>
		public void SaveToTxt( string filepath )
		{
			XmlNode root = Document.DocumentElement;
			StringBuilder stringBuilder = new StringBuilder();
			// The text export uses the live document; not-found modules are skipped by the Found
			// check during conversion instead of being removed.
			ConvertXmlToTxt( root, stringBuilder );

			System.IO.TextWriter textWriter = new System.IO.StreamWriter( filepath );
			textWriter.Write( stringBuilder.ToString() );
			textWriter.Flush();
			textWriter.Close();
		}

		/// <summary>
		/// Checks if hw module data is available.
		/// </summary>
		/// <param name="xmlNode">Parent node or node to check</param>
		/// <returns>True if valid data for article number exists</returns>
		public bool IsHWModuleDataAvailable( XmlNode xmlNode )
		{
			string articleNumber = GetIEDValue( GetKey( xmlNode.Name + "ArticleNumber" ) );
			// An empty article number or "No such variable." means no module. Any other text,
			// including "N/A", counts as present.
			if( string.IsNullOrEmpty( articleNumber ) || articleNumber == "No such variable." )
				return false;
			
			return true;
		}

		/// <summary>
		/// Checks if child nodes have values, which will tell if the node is empty or not.
		/// </summary>
		/// <param name="xmlNode">Parent node</param>
		/// <returns>True if child node has IED value and the value has value that is out of the norm.</returns>
		public bool ChildNodesHaveValues( XmlNode xmlNode )
		{
			foreach( XmlNode childNode in xmlNode.ChildNodes )
			{
				// A child counts as having a value when its IEDValue is anything other than "No
				// such variable.".
				if( childNode.Attributes[ "IEDValue" ] != null && childNode.Attributes[ "IEDValue" ].Value != "No such variable." )
					return true;
				else if( childNode.HasChildNodes )
				{
					// All the child's own children and their descendants are checked.
					if( ChildNodesHaveValues( childNode ) )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Loads IED information file.
		/// </summary>
		/// <param name="iedInfoFilePath">IED Information file path</param>
		public void Load( string iedInfoFilePath )
		{
			// With no resolver, external DTDs and entities in the file are not fetched. Loading
			// replaces the edition content held in the same document instance.
			Document.XmlResolver = null;
			Document.Load( iedInfoFilePath );
		}

		/// <summary>
		/// Adds language node.
		/// </summary>
		/// <param name="name">name of the node, i.e english</param>
		/// <param name="barcodeLanguageID">language ID read from SW version info block</param>
		/// <param name="iedLanguageID">language ID read from IED</param>
		public void AddLanguageNode( string name, string barcodeLanguageID, string iedLanguageID )
		{
			// Check that barcode language contains correct amount of pieces:
			if( !barcodeLanguageID.Contains( "-" ) )
				throw new Exception( string.Format( "Barcode language ID {0} syntax is not valid!", barcodeLanguageID ) );

			// Empty pieces are dropped, so "a--b-c" also yields three pieces. Exactly three are
			// required. "a-b-c" becomes the element name "Language_a_b_c", and the barcode
			// attribute keeps the original hyphenated text.
			string[] pieces = barcodeLanguageID.Split( new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries );
			if( pieces.Length != 3 )
				throw new Exception( string.Format( "Expecting 3 pieces but barcode language ID {0} contained {1}!", barcodeLanguageID, pieces.Length.ToString() ) );

			string finalBarcodeLanguageIDValue = string.Format( "{0}_{1}_{2}", pieces[ 0 ], pieces[ 1 ], pieces[ 2 ] );

			// Create lang node
			XmlElement langElement = this.Document.CreateElement( string.Format( "Language_{0}", finalBarcodeLanguageIDValue ) );

			// Add name:
			XmlAttribute nameAttribute = this.Document.CreateAttribute( "Name" );
			nameAttribute.Value = name;
			// The text export reads the Name attribute from every printed element, so language and
			// Languages nodes must carry one.
			langElement.Attributes.Append( nameAttribute );

			// Add values:
			XmlAttribute iedValueAttribute = this.Document.CreateAttribute( "IEDValue" );
			iedValueAttribute.Value = iedLanguageID;
			langElement.Attributes.Append( iedValueAttribute );

			XmlAttribute barcodeValueAttribute = this.Document.CreateAttribute( "BarcodeValue" );
			barcodeValueAttribute.Value = barcodeLanguageID;
			langElement.Attributes.Append( barcodeValueAttribute );

			// Languages exists? If yes, append
			XmlNode languagesNode = this.Document.DocumentElement.SelectSingleNode( ".//Languages" );
			if( languagesNode != null )
			{
				languagesNode.AppendChild( langElement );
			}
			else // Add new languages node and name it "Languages"
			{
				XmlElement languages = this.Document.CreateElement( "Languages" );
				XmlAttribute languagesAttribute = this.Document.CreateAttribute( "Name" );
				languagesAttribute.Value = "Languages";
				languages.Attributes.Append( languagesAttribute );

				languages.AppendChild( langElement );

				this.Document.DocumentElement.AppendChild( languages );
			}
		}

		/// <summary>
		/// Gets language ID from Language_xx_yy_zz key.
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>language id in xx-yy-zz</returns>
		public string GetLanguageID( Key key )
		{
			// Reverses AddLanguageNode's naming: Language_a_b_c gives "a-b-c". At least three
			// underscore-separated pieces must follow the prefix.
			if( !key.ToString().StartsWith( "Language_" ) )
				throw new Exception( string.Format( "Key {0} is not supported here. Only {1} keys are allowed.", key.ToString(), "Language_" ) );

			string keyString = key.ToString().Replace( "Language_", "" );
			string[] pieces = keyString.Split( new string[] { "_" }, StringSplitOptions.RemoveEmptyEntries );
			return string.Format( "{0}-{1}-{2}", pieces[ 0 ], pieces[ 1 ], pieces[ 2 ] );
		}
		#endregion

		#region Properties
		public XmlDocument Document
		{
			get { return m_xmlDocument; }
			private set { m_xmlDocument = value; }
		}
		#endregion
	}
}
