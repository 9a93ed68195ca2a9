/*
 * Exercises product identification from scanned 2D codes: a left code and a right code are parsed
 * into a ProductInfo, modules are then matched to their scanned module codes, and the result is
 * shown as tree nodes, exported to XML and round-tripped through XmlSerializer. Scanned builds the
 * shared fixture, and its call order matters because the right code is rejected until a left code
 * has been read. Lookups of module definitions, slots, series configurations and variants are
 * checked against static managers, and software package folders are built on disk under a
 * temporary root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TigerSwLoadUtils.Objects;
using TigerSwLoadUtils.Objects.Barcode;
using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;
using TigerSwLoadUtils.XML;
using Xunit;
using Module = TigerSwLoadUtils.Objects.Module;

namespace Tests
{
    public class ProductDataTests
    {
        /// <summary>
        /// Left code fields split on '|': an order code whose first three characters give the
        /// series T20 and whose last character C becomes HwRevision, a plus-code field whose pieces
        /// after the first are EN and DE, and a comma pair of MAC addresses of which the second is
        /// asserted as MAC1.
        /// </summary>
        private const string Left = "T20B01ABCDEFGHIJKC|PCST20+EN+DE|00-11-22-33-44-02,00-11-22-33-44-01";
        /// <summary>
        /// Right code: serial number, then pipe-separated modules counted as Tested, then
        /// angle-bracket groups holding untested modules, pipe-separated software package BOMs and
        /// extra tests, in that order, as LeftThenRightFillTheProduct asserts.
        /// </summary>
        private const string Right = "SN0000012345|TM100101A X11|TM100201B X21|TM100201B X41<TM100301A X31><TS200101|TL200101><TX000001A X61>";

        /// <summary>
        /// Left must be saved before Right; SaveRight2DData throws when no left data has been read,
        /// as RightBeforeLeftFails shows.
        /// </summary>
        private static ProductInfo Scanned()
        {
            ProductInfo info = new ProductInfo();
            info.SaveLeft2DData(Left);
            info.SaveRight2DData(Right);
            return info;
        }

        /// <summary>
        /// Creates root/bom, so the folder name is the package BOM, and writes script.txt only when
        /// a script is given; passing null leaves the folder without it so the Software
        /// constructor's missing-script error can be reached.
        /// </summary>
        private static string Package(string root, string bom, string script)
        {
            string folder = Path.Combine(root, bom);
            Directory.CreateDirectory(folder);
            if (script != null) File.WriteAllText(Path.Combine(folder, "script.txt"), script);
            return folder;
        }

        /// <summary>
        /// Follows InnerException to the deepest exception so the asserted text is found whether or
        /// not the code under test wraps its failure in outer exceptions.
        /// </summary>
        private static string Innermost(Exception ex)
        {
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }

        [Theory]
        [InlineData(Left, ProductInfo.DataType.Left2DData)]
        [InlineData(Right, ProductInfo.DataType.Right2DData)]
        [InlineData("TM100201C SN0001 BIO", ProductInfo.DataType.Module2DData)]
        public void DataTypeFollowsTheFirstField(string data, ProductInfo.DataType type)
        {
            // The field before the first '|' picks the type: the order code selects left data, the
            // serial number selects right data, and a space-separated module code with no '|'
            // selects module data.
            Assert.Equal(type, new ProductInfo().Get2DDataType(data));
        }

        [Fact]
        public void TextAfterThePackageGroupIsNoPackage()
        {
            // Only the second angle-bracket group holds packages; the trailing |X| after the
            // groups adds nothing, so the list is just TS200101.
            Assert.Equal(new[] { "TS200101" }, new Right2DData("T20", "SN1|TM100101A X11<TM100301A X31><TS200101>|X|").SoftwarePackageBOMs);
        }

        [Fact]
        public void UnknownFirstFieldFails()
        {
            // Assert.Throws matches the exact type, so a plain Exception is expected, and its
            // deepest message names the unrecognised first field.
            Exception ex = Assert.Throws<Exception>(() => new ProductInfo().Get2DDataType("ABC|x"));
            Assert.Contains("unknown start data ABC", Innermost(ex));
        }

        [Fact]
        public void LeftThenRightFillTheProduct()
        {
            ProductInfo info = Scanned();
            Assert.Equal("T20", info.Left2DData.ProductSeries);
            Assert.Equal(new[] { "EN", "DE" }, info.Left2DData.Pluscodes);
            Assert.Equal("00-11-22-33-44-01", info.Left2DData.MAC1);
            Assert.Equal("C", info.HwRevision);
            Right2DData right = info.Right2DData;
            Assert.Equal("SN0000012345", right.SerialNumber);
            // Pipe fields after the serial number become Tested modules in order, and the first
            // angle group <TM100301A X31> is appended as Untested; each BOM keeps its revision
            // letter here, for example TM100201B.
            Assert.Equal(new[] { "TM100101A X11 Tested", "TM100201B X21 Tested", "TM100201B X41 Tested", "TM100301A X31 Untested" },
                right.Modules.Select(m => m.BOM + " " + m.Connection + " " + m.Type));
            // The package group <TS200101|TL200101> is split on '|' and kept in scan order.
            Assert.Equal(new[] { "TS200101", "TL200101" }, right.SoftwarePackageBOMs);
            Assert.Equal("TX000001A X61 Extra", right.ExtraTests.Single().BOM + " " + right.ExtraTests[0].Connection + " " + right.ExtraTests[0].Type);
        }

        [Fact]
        public void RightBeforeLeftFails()
        {
            Exception ex = Assert.Throws<Exception>(() => new ProductInfo().SaveRight2DData(Right));
            Assert.Contains("Read left 2D data before right 2D data", Innermost(ex));
        }

        [Fact]
        public void ModuleTextGivesItsPieces()
        {
            // The module code splits on spaces: the first piece loses its final letter to give BOM
            // and Revision (TM100201 and 'C'), the second is the serial number and the third the
            // ID; the raw-piece properties return the same strings.
            Module2DData data = new Module2DData("TM100201C SN0001 BIO");
            Assert.Equal(new object[] { "TM100201", 'C', "SN0001", "BIO", "SN0001", "BIO" },
                new object[] { data.BOMWithoutRevision, data.Revision, data.SerialNumber, data.ID, data.SecondPieceFromTheRawData, data.ThirdPieceFromTheRawData });
        }

        /// <summary>
        /// Two pieces instead of three is rejected with a message asking for three.
        /// </summary>
        [Theory]
        [InlineData("TM100201C SN0001", "expecting three (3)")]
        public void MalformedModuleTextFails(string raw, string message)
        {
            Exception ex = Assert.Throws<Exception>(() => new Module2DData(raw));
            Assert.Contains(message, Innermost(ex));
        }

        [Fact]
        public void ScannedModulesAreMatchedByBomRevisionAndConnection()
        {
            ProductInfo info = Scanned();
            Module module = null;
            // Both TM100201 entries in Right, X21 and X41, are candidates while neither has module
            // data attached.
            Assert.Equal(new[] { "X21", "X41" }, info.PossibleConnetions(new Module2DData("TM100201C SN0001 BIO")));
            // Revision A is below the B listed for TM100201 in Right, so GetModule returns false,
            // yet it still hands back the first candidate, X21, through ref.
            Assert.False(info.GetModule(new Module2DData("TM100201A SN0001 BIO"), ref module));
            Assert.Equal("X21", module.Connection);

            Module2DData bio = new Module2DData("TM100201C SN0002 BIO");
            // Naming the connection picks the X41 entry, and revision C satisfies it, so the
            // result is true.
            Assert.True(info.GetModule(bio, "X41", ref module));
            Assert.Equal("X41", module.Connection);
            // Once the data is attached the entry is taken: the same lookup returns null, clears
            // the ref module, and X41 drops out of the possible connections.
            module.Module2DData = bio;
            Assert.Null(info.GetModule(bio, "X41", ref module));
            Assert.Null(module);
            Assert.Equal(new[] { "X21" }, info.PossibleConnetions(bio));
            // A BOM absent from Right gives null rather than false.
            Assert.Null(info.GetModule(new Module2DData("TM999999A 1 X"), ref module));

            // Module2DDataReady stays false until each module still lacking data is given some;
            // the loop fills exactly those.
            Assert.False(info.Module2DDataReady);
            foreach (Module m in info.Right2DData.Modules.Where(m => m.Module2DData == null))
                m.Module2DData = new Module2DData(m.BOM + " SN0003 ID");
            Assert.True(info.Module2DDataReady);
        }

        [Fact]
        public void ModuleTreeShowsItsDefinition()
        {
            ProductInfo info = Scanned();
            // Index 2 is the TM100201B entry on X41, the third pipe module in Right.
            Module module = info.Right2DData.Modules[2];
            module.Module2DData = new Module2DData("TM100201C SN0002 BIO");
            // With true the node text joins BOM, minimum revision from Right, current revision
            // from the module code, connection, ID, serial number and the type text, where Tested
            // shows as test and trace.
            Assert.Equal("TM100201 , Minimum revision: B , Current revision: C , X41 , BIO , SN0002 , test and trace", module.GetTreeNodeText(true));

            TreeNode node = new TreeNode();
            // Sub-nodes add fields from the module definition for series T20 on X41, such as
            // interface ID, slot and LN, alongside the scanned values.
            module.FillSubNodes(node, false);
            Assert.Equal(new[] { "BOM: TM100201", "Minimum revision: B", "Current revision: C", "Connection: X41", "ID: BIO", "Interface ID: 21",
                "Slot: 4", "LN: BIOGGIO2", "Serial number: SN0002", "Description: Binary input/output module" },
                node.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        /// <summary>
        /// The expected slot comes back only when the connection exists in that series and the ID,
        /// if given, matches; PSM on X41, X11 for TM100201 and the unknown series T30 all give
        /// null.
        /// </summary>
        [Theory]
        [InlineData("T10", "TM100301", "", "X32", "3")]
        [InlineData("T20", "TM100201", "BIO", "X41", "4")]
        [InlineData("T20", "TM100201", "PSM", "X41", null)]
        [InlineData("T20", "TM100201", "", "X11", null)]
        [InlineData("T30", "TM100201", "", "X21", null)]
        public void ModulesAreLookedUpWithinTheSeriesSlots(string series, string bom, string id, string connection, string slot)
        {
            Assert.Equal(slot, ModuleManager.GetModule(series, bom, id, connection)?.Slot);
        }

        /// <summary>
        /// Interface ID, connection and slot must all agree: 21 on X41 slot 4 gives BIOGGIO2, an
        /// empty interface ID on X21 slot 2 gives BIOGGIO1, and a wrong slot or interface ID gives
        /// null.
        /// </summary>
        [Theory]
        [InlineData("21", "X41", "4", "BIOGGIO2")]
        [InlineData("", "X21", "2", "BIOGGIO1")]
        [InlineData("21", "X41", "2", null)]
        [InlineData("41", "X41", "4", null)]
        public void DeviceModulesAreLookedUpBySlot(string interfaceID, string connection, string slot, string ln)
        {
            Assert.Equal(ln, ModuleManager.GetModule("T20", "TM100201", interfaceID, connection, slot)?.LN);
        }

        [Theory]
        [InlineData("A01", "T10")]
        [InlineData("A05", "T10")]
        [InlineData("B09", "T20")]
        [InlineData("C01", null)]
        public void ConfigurationsGiveTheirSeries(string configuration, string series)
        {
            Assert.Equal(series, ProductSeriesConfigurationsManager.GetproductSeriesConfigurations(configuration)?.ProductSeries);
            // The Hashtable entry is cast to ProductSeriesSlots, and its Slots value is used as
            // the slot count when looking up X41.
            if (series != null) Assert.NotNull(SlotManager.GetSlotBySlots(((ProductSeriesSlots)ProductSeriesSlotsManager.ProductSeriesSlotsHashtable[series]).Slots, "X41"));
        }

        [Fact]
        public void SlotsAreFoundByIndexOrSlotCount()
        {
            // GetSlot matches by index and connection, or by connection alone with a null index;
            // GetSlotBySlots matches by slot count, so X51 is found with 6 but not with 4.
            Assert.Equal("Voltage inputs", SlotManager.GetSlot("3", "X32").Description);
            Assert.Equal("4", SlotManager.GetSlot(null, "X21").Slots);
            Assert.Equal("5", SlotManager.GetSlotBySlots("6", "X51").Index);
            Assert.Null(SlotManager.GetSlotBySlots("4", "X51"));
        }

        [Fact]
        public void VariantsAreListedAndSavedSorted()
        {
            // Six variants are loaded; the saved file lists them ordered by the trailing number,
            // with TL before TS inside each pair.
            Assert.Equal(6, VariantManager.Variants.Count);
            string file = Path.GetTempFileName();
            VariantManager.SerializeToXML(file);
            using (TextReader reader = new StreamReader(file))
            {
                List<Variant> saved = (List<Variant>)new XmlSerializer(typeof(List<Variant>)).Deserialize(reader);
                Assert.Equal(new[] { "TL100101", "TS100101", "TL100102", "TS100102", "TL200101", "TS200101" }, saved.Select(v => v.BOM));
            }
            File.Delete(file);
        }

        [Fact]
        public void PackagesAreDescribedFromTheirFolderAndSortByPriority()
        {
            // A GUID-named root keeps each run's package folders apart; it is deleted recursively
            // at the end.
            string root = Path.Combine(Path.GetTempPath(), "packages" + Guid.NewGuid().ToString("N"));
            List<Software> packages = new List<Software> {
                new Software(Package(root, "TS200101", "Priority 2\nCopy a b\n")),
                new Software(Package(root, "TL200101", "Priority 1\n")) };
            // Sort orders by the Priority read from script.txt, so TL200101 with priority 1 comes
            // first though added second; LanguageID is filled only for TL200101.
            packages.Sort();
            Assert.Equal(new[] { "TL200101 1 en-us-1", "TS200101 2 " }, packages.Select(p => p.BOM + " " + p.Priority + " " + p.LanguageID));
            Assert.Equal(@"T20 1.0\ANSI\Line protection\2.0\B01", packages[1].Description);

            // With no script.txt the constructor throws directly, so ex.Message is checked without
            // Innermost.
            Exception ex = Assert.Throws<Exception>(() => new Software(Package(root, "TS100101", null)));
            Assert.Contains("script.txt not found", ex.Message);
            Directory.Delete(root, true);
        }

        [Fact]
        public void ProductInfoExportsToXml()
        {
            ProductInfo info = Scanned();
            info.Series = "T20";
            info.Right2DData.Modules[0].Module2DData = new Module2DData("TM100101A SN0004 PSM");
            info.Right2DData.SoftwarePackages.Add(new Software { BOM = "TS200101", Description = "IED", Priority = 2 });
            info.Right2DData.SoftwarePackages.Add(new Software { BOM = "TL200101", Description = "English" });

            // XPath unions return nodes in document order, so the first assertion also fixes the
            // element order Series, OrderCode, SerialNumber, HwRevision.
            XmlDocument doc = XMLUtils.ConvertToToXML(info);
            Func<string, IEnumerable<string>> texts = path => doc.SelectNodes(path).Cast<XmlNode>().Select(n => n.InnerText);
            Assert.Equal(new[] { "T20", "T20B01ABCDEFGHIJKC", "SN0000012345", "C" }, texts("/ProductInfo/Series|/ProductInfo/OrderCode|/ProductInfo/SerialNumber|/ProductInfo/HwRevision"));
            // BOMs are exported without the revision letter; CurrentRevision is filled only for
            // the module given module data, TM100101 with A.
            Assert.Equal(new[] { "TM100101", "TM100201", "TM100201", "TM100301" }, texts("//Modules/Module/BOM"));
            Assert.Equal(new[] { "Power supply module", "Binary input/output module", "Binary input/output module", "Analog input module" }, texts("//Modules/Module/Description"));
            Assert.Equal(new[] { "A", "", "", "" }, texts("//Modules/Module/CurrentRevision"));
            // Tested modules export as test and trace and the untested TM100301 as trace only.
            Assert.Equal(new[] { "test and trace", "test and trace", "test and trace", "trace only" }, texts("//Modules/Module/Type"));
            Assert.Equal(new[] { "TS200101", "TL200101" }, texts("//SoftwarePackages/SoftwarePackage/BOM"));
            // Only TS200101 was given a Priority; TL200101, left at its default, produces no
            // Priority element.
            Assert.Equal(new[] { "2" }, texts("//SoftwarePackages/SoftwarePackage/Priority"));
            Assert.Equal(new[] { "TX000001 , Minimum revision: A , X61" }, texts("//ExtraTests/ExtraTest"));
        }

        [Fact]
        public void ProductInfoIsSavedAndReadBackAsXml()
        {
            ProductInfo info = Scanned();
            info.Right2DData.Modules[1].Module2DData = new Module2DData("TM100201C SN0001 BIO");
            StringWriter writer = new StringWriter();
            // The XmlSerializer round trip must keep the attached module code, so the read-back
            // X21 module still shows current revision C and serial SN0001.
            new XmlSerializer(typeof(ProductInfo)).Serialize(writer, info);
            ProductInfo read = (ProductInfo)new XmlSerializer(typeof(ProductInfo)).Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("TM100201 , Minimum revision: B , Current revision: C , X21 , BIO , SN0001 , test and trace", read.Right2DData.Modules[1].GetTreeNodeText(true));
        }
    }
}
