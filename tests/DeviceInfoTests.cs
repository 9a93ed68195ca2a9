/*
 * Exercises MenuManager, which keeps device information as an XML document holding an IED value
 * and a barcode value per key. A device-info file is built from the "Ed1" menu edition, saved and
 * reloaded, so the tests start from the file rather than the instance that wrote it.
 * UpdateHWModuleNodes must run before the saves and the diagnostics view, because it marks which
 * modules were found and fills in their derived values. The DiagnosticsView test does all its
 * clicking inside the view's Shown handler, while UI-thread timers answer the file dialogs and
 * message boxes that open during it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.IEDInformation;
using TigerSwLoadUtils.IEDInformation.Definitions;
using Xunit;

namespace Tests
{
    public class DeviceInfoTests
    {
        // A device-info file as the MMS read leaves it: configuration A01 (T10, 4 slots), module 1 a
        // communication module at X41, module 2 absent, modules 3 and 4 never read.
        private static string DeviceInfoFile()
        {
            // The edition supplies the menu template; each SetIEDValue fills one key's IED value
            // in it.
            MenuManager menu = new MenuManager(MenuEditionUtils.GetMenuEdition("Ed1"));
            menu.SetIEDValue(Key.ConfigurationName, "A01");
            menu.SetIEDValue(Key.SerialNumber, "SN0000012345");
            menu.SetIEDValue(Key.OrderCode, "T10A01ABCDEFGHIJKC");
            menu.SetIEDValue(Key.Module1ArticleNumber, "TM100401");
            // Trailing text after the bracketed name is expected to be cut: "X41 (Feeder1)" as the
            // name and "X41" as the connection.
            menu.SetIEDValue(Key.Module1ConnectionName, "X41 (Feeder1) extra");
            menu.SetIEDValue(Key.Module1InterfaceID, "41");
            // Module 2 carries the device's missing-variable answer, which the update later turns
            // into Found="False".
            menu.SetIEDValue(Key.Module2ArticleNumber, "No such variable.");
            menu.SetIEDValue(Key.Module2ConnectionName, "No such variable.");
            string file = Path.GetTempFileName();
            menu.Document.Save(file);
            return file;
        }

        private static MenuManager Loaded()
        {
            // A MenuManager built without an edition, filled only by Load.
            MenuManager menu = new MenuManager();
            menu.Load(DeviceInfoFile());
            return menu;
        }

        [Fact]
        public void LoadedFileGivesValuesAndNodeLists()
        {
            MenuManager menu = Loaded();
            // GetKey turns a key name into a Key; an unknown name throws.
            Assert.Equal("TM100401", menu.GetIEDValue(menu.GetKey("Module1ArticleNumber")));
            menu.SetBarcodeValue(Key.SerialNumber, "SN0000012345");
            Assert.Equal("SN0000012345", menu.GetBarcodeValue(Key.SerialNumber));
            // A barcode value never set reads "N/A". ConfigurationName refuses a barcode value and
            // throws instead.
            Assert.Equal("N/A", menu.GetBarcodeValue(Key.ConfigurationName));
            Assert.Throws<Exception>(() => menu.SetBarcodeValue(Key.ConfigurationName, "A01"));
            Assert.Throws<Exception>(() => menu.GetKey("Module9ID"));
            // The counts come from the Ed1 template: 16 nodes are read over MMS and 3 are checked
            // by the verifier.
            Assert.Equal(16, menu.GetNodesForMMSRead().Count);
            Assert.Equal(3, menu.GetNodesForVerifier().Count);
        }

        [Fact]
        public void UpdateHWModuleNodesFillsFoundModulesFromVariantData()
        {
            MenuManager menu = Loaded();
            // Fills each found module's slot, ID, description and LN, plus the product series and
            // slot count, from the configuration and article number read from the device.
            menu.UpdateHWModuleNodes();
            XmlNode modules = menu.Document.SelectSingleNode("/Menu/Information/HWModules");
            Assert.Equal("True", modules["Module1"].GetAttribute("Found"));
            Assert.Equal("False", modules["Module2"].GetAttribute("Found"));
            Assert.Equal("T10", menu.GetIEDValue(Key.ProductSeries));
            Assert.Equal("4", menu.GetIEDValue(Key.NumberOfSlots));
            Assert.Equal("X41 (Feeder1)", menu.GetIEDValue(Key.Module1ConnectionName));
            Assert.Equal("X41", menu.GetIEDValue(Key.Module1Connection));
            Assert.Equal("Communication", menu.GetIEDValue(Key.Module1ConnectionDescription));
            Assert.Equal("4", menu.GetIEDValue(Key.Module1SlotNumber));
            Assert.Equal("COM", menu.GetIEDValue(Key.Module1ID));
            Assert.Equal("Communication module", menu.GetIEDValue(Key.Module1Description));
            Assert.Equal("COMGGIO1", menu.GetIEDValue(Key.Module1LN));
            // A module that was not found keeps an empty ID.
            Assert.Equal("", menu.GetIEDValue(Key.Module2ID));
        }

        [Fact]
        public void SavesDropNotFoundModules()
        {
            MenuManager menu = Loaded();
            menu.UpdateHWModuleNodes();
            // Both save formats are written from the same updated menu.
            string xml = Path.GetTempFileName(), txt = Path.GetTempFileName();
            menu.SaveToXml(xml);
            menu.SaveToTxt(txt);

            XmlDocument saved = new XmlDocument();
            saved.Load(xml);
            Assert.NotNull(saved.SelectSingleNode("//Module1"));
            Assert.Null(saved.SelectSingleNode("//Module2"));
            // Only the saved files lose the not-found module; the in-memory document still holds
            // Module2.
            Assert.NotNull(menu.Document.SelectSingleNode("//Module2"));

            string text = File.ReadAllText(txt);
            // The text format uses bracketed, tab-indented headings followed by a blank line, and
            // "label: value" lines indented one tab deeper.
            Assert.StartsWith("[IED information]" + Environment.NewLine + Environment.NewLine + "\t[Information]", text);
            Assert.Contains("\t\t\t[Module 1]" + Environment.NewLine + Environment.NewLine + "\t\t\t\tArticle number: TM100401" + Environment.NewLine, text);
            Assert.Contains("\t\t\t\tLN: COMGGIO1" + Environment.NewLine + Environment.NewLine, text);
            Assert.DoesNotContain("Module 2", text);
        }

        [Fact]
        public void ChildNodesHaveValuesLooksPastAnEmptyFirstGrandchild()
        {
            XmlDocument document = new XmlDocument();
            // C's only child D has no value but sibling E does, so the check must look past the
            // first grandchild to return true.
            document.LoadXml("<A><B><C><D/></C><E IEDValue=\"x\"/></B></A>");
            Assert.True(new MenuManager().ChildNodesHaveValues(document.DocumentElement));
        }

        [Fact]
        public void LanguageNodesAreAddedUnderLanguages()
        {
            MenuManager menu = new MenuManager();
            // The second argument is the barcode language ID and the third the IED one. The Key is
            // named from the barcode ID, so for German the barcode value is "de-de-1" and the IED
            // value "de-de-2".
            menu.AddLanguageNode("English", "en-gb-1", "en-gb-1");
            menu.AddLanguageNode("German", "de-de-1", "de-de-2");
            Assert.Equal(2, menu.Document.SelectSingleNode("/Menu/Languages").ChildNodes.Count);
            Assert.Equal("de-de-2", menu.GetIEDValue(Key.Language_de_de_1));
            Assert.Equal("de-de-1", menu.GetBarcodeValue(Key.Language_de_de_1));
            Assert.Equal("en-gb-1", menu.GetLanguageID(Key.Language_en_gb_1));
            // GetLanguageID accepts only language keys.
            Assert.Throws<Exception>(() => menu.GetLanguageID(Key.SerialNumber));
        }

        /// <summary>
        /// A barcode language ID must be three hyphen-separated pieces. Without hyphens it fails
        /// the syntax check; "en-gb" fails the piece count with 2.
        /// </summary>
        [Theory]
        [InlineData("engb1", "Barcode language ID engb1 syntax is not valid!")]
        [InlineData("en-gb", "Expecting 3 pieces but barcode language ID en-gb contained 2!")]
        public void BadBarcodeLanguageIDIsRefused(string id, string message)
        {
            Exception ex = Assert.Throws<Exception>(() => new MenuManager().AddLanguageNode("English", id, "en-gb-1"));
            Assert.Equal(message, ex.Message);
        }

        // Types the path into the next file dialog and presses its Open/Save button, as a user would.
        private static void AnswerFileDialog(string path)
        {
            // The file dialog needs the desktop folder to exist before it opens.
            DialogSupport.DesktopForFileDialogs();
            // The file dialog is modal and blocks the caller, so a UI-thread timer polls every 200
            // ms. The first open form that is not the view is taken to be the dialog, and the
            // timer is disposed so it answers only once.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is DiagnosticsView));
                if (dialog == null) return;
                timer.Dispose();
                Control[] all = DialogSupport.All(dialog).ToArray();
                // The file-name box is the editable combo box; the file-type combo is a
                // DropDownList and is skipped.
                all.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                // Ampersands are stripped so a mnemonic in "&Open" or "&Save" still matches.
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
            };
            timer.Start();
        }

        private static T Find<T>(Form view, string name) where T : Control
        {
            // Searches all nested controls; [0] throws if no control has that name.
            return (T)view.Controls.Find(name, true)[0];
        }

        [Fact]
        public void DiagnosticsViewShowsMenuComparesValuesAndUsesItsMenu()
        {
            MenuManager menu = Loaded();
            menu.UpdateHWModuleNodes();
            menu.SetBarcodeValue(Key.SerialNumber, "SN0000012345");
            // The order code differs from the IED's in its last character, so that row is expected
            // in red.
            menu.SetBarcodeValue(Key.OrderCode, "T10A01ABCDEFGHIJKX");
            // A fresh random folder, so saves from earlier runs cannot satisfy the file checks.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            using (DiagnosticsView view = new DiagnosticsView("IED info", "Read from the IED", menu, true))
            {
                TreeView tree = Find<TreeView>(view, "treeView");
                DataGridView grid = Find<DataGridView>(view, "dataGridView");
                // File menu items as used here: 0 opens a file, 1 saves, and 3 closes the view,
                // after which DialogResult is OK.
                ToolStripItemCollection file = ((ToolStripMenuItem)view.MainMenuStrip.Items[0]).DropDownItems;
                Exception failure = null;
                string[] rows = null, colours = null, opened = null;
                bool expanded = false, collapsed = false, told = false;
                // ShowDialog blocks until the view closes, so all interaction runs in Shown.
                // Failures are kept for the assert, and finally always closes the view so
                // ShowDialog returns.
                view.Shown += (s, e) =>
                {
                    try
                    {
                        // Selecting the root's first child fills the grid with 15 name|IED|barcode
                        // rows.
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        grid.Refresh();
                        rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                        // IED and barcode cell colours for the first six rows. "N/A" rows stay
                        // green, the matching serial is green, and the mismatched order code
                        // (fifth row) is red.
                        colours = grid.Rows.Cast<DataGridViewRow>().Take(6).Select(r => r.Cells[1].Style.ForeColor.Name + "/" + r.Cells[2].Style.ForeColor.Name).ToArray();
                        Find<Button>(view, "buttonExpandAll").PerformClick();
                        // Expand all must reach Module 1 under "Hardware modules" (index 6)
                        // without changing the grid's 15 rows.
                        expanded = tree.Nodes[0].Nodes[0].Nodes[6].Nodes[0].IsExpanded && grid.Rows.Count == 15;
                        Find<Button>(view, "buttonCollapseAll").PerformClick();
                        collapsed = !tree.Nodes[0].IsExpanded && grid.Rows.Count == 15;
                        // The same save item writes XML or text depending on the file name's
                        // extension, as the later file checks show.
                        AnswerFileDialog(Path.Combine(folder, "info.xml"));
                        file[1].PerformClick();
                        AnswerFileDialog(Path.Combine(folder, "info.txt"));
                        file[1].PerformClick();
                        // A path under /proc cannot be written, so this save should fail. The box
                        // timer waits for a message box carrying the view's caption, records that
                        // it was told, and clicks OK.
                        AnswerFileDialog("/proc/info.xml");
                        Timer box = new Timer { Interval = 200 };
                        box.Tick += (s2, e2) =>
                        {
                            Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is DiagnosticsView) && f.Text == view.Text);
                            if (shown == null) return;
                            box.Dispose();
                            told = true;
                            DialogSupport.Click(shown, "OK");
                        };
                        box.Start();
                        file[1].PerformClick();
                        // Reopens the saved XML in a second view. It is expected to show two grid
                        // columns and only Module 1, because the not-found module was dropped on
                        // save.
                        AnswerFileDialog(Path.Combine(folder, "info.xml"));
                        file[0].PerformClick();
                        // Single asserts that exactly one other form is open: the view just
                        // opened.
                        Form second = Application.OpenForms.Cast<Form>().Single(f => f != view);
                        opened = new[] { second.Text, Find<DataGridView>(second, "dataGridView").Columns.Count.ToString(), Find<TreeView>(second, "treeView").Nodes[0].Nodes[0].Nodes[6].Nodes.Count.ToString() };
                        second.Close();
                    }
                    catch (Exception exc) { failure = exc; }
                    finally { file[3].PerformClick(); }
                };
                view.ShowDialog();
                Assert.Null(failure);
                Assert.Equal(DialogResult.OK, view.DialogResult);
                Assert.Equal("IED information", tree.Nodes[0].Text);
                Assert.Equal(new[] { "Configuration name", "Product series", "Number of slots", "Serial number", "Order code", "Software version", "Hardware modules" },
                    tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Module 1" }, tree.Nodes[0].Nodes[0].Nodes[6].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(15, rows.Length);
                Assert.Equal("Configuration name|A01|N/A", rows[0]);
                Assert.Equal("Description|Communication module|N/A", rows[13]);
                Assert.Equal(new[] { "Green/Green", "Green/Green", "Green/Green", "Green/Green", "Red/Red", "Green/Green" }, colours);
                Assert.True(expanded);
                Assert.True(collapsed);
                Assert.True(told, "a failed save was not told");
                Assert.Null(new XmlDocument { InnerXml = File.ReadAllText(Path.Combine(folder, "info.xml")) }.SelectSingleNode("//Module2"));
                Assert.Contains("\t\tSerial number: SN0000012345", File.ReadAllText(Path.Combine(folder, "info.txt")));
                Assert.Equal(new[] { "IED info", "2", "1" }, opened);
            }
        }
    }
}
