/*
 * Checks RuleManager's order-code handling: how a code is split into described character groups
 * and judged valid, which codes match no rule at all, material-code descriptions, and the rule
 * table built for each material code. It also checks that OrderCodeView shows the verdict and the
 * groups and copies selected cells to the clipboard.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.Rules;
using TigerSwLoadUtils.Rules.Helpers;
using Xunit;

namespace Tests
{
    public class OrderCodeTests
    {
        /// <summary>
        /// The first four characters pick the material code. A code that a rule accepts can still
        /// be marked invalid, as the X at position 8 is; that group's description is then 'Not an
        /// allowed value.' Each entry has the form positions=characters description, for example
        /// 6,7=01 Ethernet.
        /// </summary>
        [Theory]
        [InlineData("TGA1B01G2AY0000000", true, "TGA1", 7, "6,7=01 Ethernet")]
        [InlineData("TGB2BA10000000000Z", true, "TGB2", 5, "5,6=BA 4 current inputs, 8 binary inputs")]
        [InlineData("TGA1A01X1AN0000000", false, "TGA1", 7, "8=X Not an allowed value.")]
        public void AcceptedCodeIsDescribedGroupByGroup(string code, bool valid, string materialCode, int groups, string entry)
        {
            OrderCode orderCode = new RuleManager().ProcessOrderCode(code);
            Assert.Equal(code, orderCode.Code);
            Assert.Equal(valid, orderCode.Valid);
            Assert.Equal(materialCode, orderCode.MaterialCode);
            Assert.Equal(groups, orderCode.Characters.Count);
            Assert.Contains(entry, orderCode.Characters.Select(c => c.Indexes + "=" + c.Characters + " " + c.Description));
        }

        /// <summary>
        /// In these cases ProcessOrderCode returns null rather than an invalid OrderCode. A wrong
        /// value at position 5 or at positions 6,7 rejects the rule outright, unlike the position-8
        /// value in the test above.
        /// </summary>
        [Theory]
        [InlineData("TGA1C00E1AN0000000")] // position 5 is none of its comma-separated alternatives
        [InlineData("TGA1A02E1AN0000000")] // positions 6,7 are none of their alternatives
        [InlineData("TGA2A00E1AN0000000")] // no rule: position 4 differs
        [InlineData("TGA1A00E1AN000000")]  // 17 characters
        public void CodeNoRuleAcceptsGivesNull(string code)
        {
            Assert.Null(new RuleManager().ProcessOrderCode(code));
        }

        [Theory]
        [InlineData("TGA1", "Tiger A feeder relay 1.0 IEC")]
        [InlineData("TGB2", "Tiger B motor relay ANSI")]
        [InlineData("TGX9", null)]
        public void MaterialCodeDescriptionIsLookedUp(string materialCode, string description)
        {
            // An unknown material code gives null; otherwise the found value is compared by its
            // ToString text.
            var found = new RuleManager().GetMaterialCodeDescription(materialCode);
            Assert.Equal(description, found == null ? null : found.ToString());
        }

        [Fact]
        public void RuleTableHasOneRowPerCombinationOfSelecticaIDItems()
        {
            // Rules are keyed by material code, and ToDictionary would throw if two rules shared
            // one.
            var rules = new RuleManager().AvailableRules.ToDictionary(r => r.ROOT.MaterialCode);
            Assert.Equal(new[] { "TGA1", "TGB2" }, rules.Keys.OrderBy(k => k));
            // Renders a row as its Value, then columns C1 to C18 with '.' for any cell that is not
            // a string, then NoItems. For example, 'TGA1-STD ....A..E..........' requires A in C5
            // and E in C8 and leaves every other position free.
            Func<DataRow, string> show = row => row["Value"] + " " + string.Concat(Enumerable.Range(1, 18)
                .Select(n => row["C" + n] is string ? (string)row["C" + n] : ".")) + " " + row["NoItems"];
            // TGA1 gets one row per combination of alternatives: two STD rows, and four RACK rows
            // from two choices at C5 to C7 times two at C9. The ANY row has no items, which is why
            // it is the only row with NoItems True.
            Assert.Equal(new[] {
                "TGA1-STD ....A..E.......... False", "TGA1-STD ....A..G.......... False",
                "TGA1-RACK ....B00.1A........ False", "TGA1-RACK ....B01.1A........ False",
                "TGA1-RACK ....B00.2A........ False", "TGA1-RACK ....B01.2A........ False",
                "TGA1-ANY .................. True" }, rules["TGA1"].RuleTable.Rows.Cast<DataRow>().Select(show));
            // TGB2's table is checked only for having nine distinct rows, not for their contents.
            Assert.Equal(9, rules["TGB2"].RuleTable.Rows.Cast<DataRow>().Select(show).Distinct().Count());
        }

        [Theory]
        [InlineData("TGA1B01G2AY0000000", "TGA1B01G2AY0000000 is valid TGA1 order code.")]
        [InlineData("TGA1A01X1AN0000000", "TGA1A01X1AN0000000 is invalid TGA1 order code.")]
        public void ViewShowsVerdictAndGridAndCopiesSelectedCells(string code, string label)
        {
            using (OrderCodeView view = new OrderCodeView(new RuleManager().ProcessOrderCode(code)))
            {
                // Controls are fetched before the dialog is shown so the grid can still be read
                // after the dialog closes.
                DataGridView grid = (DataGridView)view.Controls.Find("dataGridView", true)[0];
                string copied = null;
                Exception failure = null;
                // The checks run from the Shown event inside ShowDialog. Any exception is stored
                // and reported by the assert after ShowDialog returns, and OK is clicked in
                // finally so the dialog always closes.
                view.Shown += (s, e) =>
                {
                    try
                    {
                        // For both codes, row 3 holds the characters '01' in column 1 and
                        // 'Ethernet' in column 2, so the copied text has them joined by a tab.
                        grid[1, 3].Selected = true;
                        grid[2, 3].Selected = true;
                        ((Button)view.Controls.Find("buttonCopyToClipboard", true)[0]).PerformClick();
                        copied = Clipboard.GetText();
                    }
                    catch (Exception exc) { failure = exc; }
                    finally { ((Button)view.Controls.Find("buttonOK", true)[0]).PerformClick(); }
                };
                view.ShowDialog();
                Assert.Null(failure);
                Assert.Equal(label, view.Controls.Find("labelValid", true)[0].Text);
                Assert.NotNull(((PictureBox)view.Controls.Find("pictureBoxValid", true)[0]).Image);
                // Seven rows means one row per character group of a TGA1 code, matching the group
                // count checked in the first test.
                Assert.Equal(7, grid.Rows.Count);
                Assert.Equal("Ethernet", grid[2, 3].Value);
                Assert.Contains("01\tEthernet", copied);
            }
        }
    }
}
