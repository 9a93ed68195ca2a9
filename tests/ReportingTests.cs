/*
 * Drives the event viewer form and the most-recently-used list through their public surface.
 * ClickMenu and FileDialogAnswer click private menu items and fill in the file dialog a click
 * opens, with Application.DoEvents letting the grid refresh between steps. Save, clear and open
 * must run in that order, because opening restores the cleared events from the saved file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.MRU;
using TigerSwLoadUtils.Reporting;
using Xunit;

namespace Tests
{
    public class ReportingTests
    {
        /// <summary>
        /// Column 2 holds the event message; appending an empty string turns a null cell value into
        /// empty text.
        /// </summary>
        private static string[] Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + "").ToArray();
        }

        /// <summary>Types path into an open file dialog and confirms it.</summary>
        private static Action<Form> FileDialogAnswer(string path)
        {
            DialogSupport.DesktopForFileDialogs();
            return form =>
            {
                // The editable combo box (DropDown style) is the file name box; setting its text
                // and then clicking the accept button opens or saves that path.
                DialogSupport.All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)form.AcceptButton).PerformClick();
            };
        }

        private static void ClickMenu(EventView view, string item, Action<Form> answer = null)
        {
            // Without an answer a do-nothing handler is passed.
            DialogSupport.Answering(answer ?? (f => { }), () => DialogSupport.Field<ToolStripMenuItem>(view, item).PerformClick());
            // Processes pending window messages so the grid reflects the clicked command before
            // the next assertion.
            Application.DoEvents();
        }

        [Fact]
        public void EventViewFiltersSortsSavesClearsOpensAndExits()
        {
            var manager = new EventManager();
            manager.Add(new Event(EventType.Error, "test", "first error", new Exception("boom")));
            // The pauses give each event a distinct timestamp, so the error can still be shown
            // older than the message after reloading.
            Thread.Sleep(20);
            manager.Add(new Event(EventType.Message, "test", "a message"));
            Thread.Sleep(20);
            manager.Add(new Event(EventType.Warning, null, "a warning"));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            using (var view = new EventView(manager))
            {
                view.Show();
                Application.DoEvents();
                var grid = DialogSupport.Field<DataGridView>(view, "dataGridViewEvents");
                Assert.Equal(new[] { "first error", "a message", "a warning" }, Rows(grid));

                // Unchecking the error filter hides only the error row; it is turned back on so
                // the saved file and later rows include it.
                DialogSupport.Field<CheckBox>(view, "checkBoxShowErrors").Checked = false;
                Assert.Equal(new[] { "a message", "a warning" }, Rows(grid));
                DialogSupport.Field<CheckBox>(view, "checkBoxShowErrors").Checked = true;

                ClickMenu(view, "toolStripMenuItemSave", FileDialogAnswer(file));
                Assert.True(File.Exists(file));
                ClickMenu(view, "clearAllEventsToolStripMenuItem");
                Assert.Empty(Rows(grid));
                // Clearing empties the manager too, not just the grid.
                Assert.Empty(manager.GetEvents(EventType.Error));

                ClickMenu(view, "toolStripMenuItemOpen", FileDialogAnswer(file));
                Assert.Equal(new[] { "first error", "a message", "a warning" }, Rows(grid));
                Event error = manager.GetEvents(EventType.Error).Single();
                // The error's exception and its message survive the save and reload.
                Assert.Equal("boom", error.Exception.Message);
                Assert.True(error.EventTimestamp.Timestamp < manager.GetEvents(EventType.Message).Single().EventTimestamp.Timestamp);

                ClickMenu(view, "toolStripMenuItemExit");
                Assert.False(view.Visible);
            }
        }

        [Fact]
        public void AboutViewListsTheProgramsAssembliesWithVersions()
        {
            string versions = DialogSupport.RunProgram("about");
            Assert.StartsWith("1.2.3.4\tCallerProgram", versions);
            Assert.Matches(@"\n\d+\.\d+\.\d+\.\d+\tTigerSwLoadUtils\r?\n", versions);
        }

        [Fact]
        public void MruKeepsFiveNewestFirstAndMenuItemsShowTheFileName()
        {
            var mru = new MRUManager(null);
            // Trace: after a to e the list is e,d,c,b,a; re-adding c moves it to the front
            // (c,e,d,b,a); adding f pushes out the oldest, a, leaving five.
            foreach (string name in new[] { "a", "b", "c", "d", "e" }) mru.AddMRU("/data/" + name + ".xml");
            mru.AddMRU("/data/c.xml");
            mru.AddMRU("/data/f.xml");
            Assert.Equal(new[] { "/data/f.xml", "/data/c.xml", "/data/e.xml", "/data/d.xml", "/data/b.xml" }, mru.MRUIsAsStringCollection.Cast<string>());

            // The menu item shows just the file name and keeps the full path as its tooltip.
            var item = new MRUMenuItem(mru.MRUIsAsList[0], null);
            Assert.Equal("f.xml", item.Text);
            Assert.Equal("/data/f.xml", item.ToolTipText);
        }
    }
}
