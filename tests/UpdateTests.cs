/*
 * Checks update detection against a local folder used as the update location: the constructor
 * writes UpdateInfo.xml into the platform subfolder of a per-test temporary folder, and each
 * UpdateManager reads it when constructed. WhileShown answers the message boxes and dialogs the
 * code opens modally, so assertions on captions and text run inside the handler while the call is
 * blocked. Release notes parsed from the XML are checked both in the manager and in the update
 * view's tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.Update;
using TigerSwLoadUtils.Update.ReleaseNotes;
using Xunit;

namespace Tests
{
    public class UpdateTests : IDisposable
    {
        private const string Xml = @"<UpdateInfo><Version>1.2.0.7</Version><ReleaseNotes>
<ReleaseNote Version=""1.2.0"" Baseline=""B12"" ReleaseDate=""2026-11-02""><Note Category=""BugFix"" Description=""Fixed the retry"" /><Note Category=""NewFeature"" Description=""Rear port"" /></ReleaseNote>
<ReleaseNote Version=""1.1.0""><Note Category=""NewFeature"" Description=""First"" /></ReleaseNote>
</ReleaseNotes></UpdateInfo>";

        /// <summary>
        /// A fresh GUID-named folder ending in a slash, so file names can be appended directly;
        /// xUnit builds a new instance per test, so each test gets its own folder, removed in
        /// Dispose.
        /// </summary>
        private readonly string _url = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N")) + "/";

        public UpdateTests()
        {
            Directory.CreateDirectory(_url + "x86");
            File.WriteAllText(_url + "x86/UpdateInfo.xml", Xml);
        }

        public void Dispose()
        {
            Directory.Delete(_url, true);
        }

        private UpdateManager Manager(string version, string url = null)
        {
            // Platform x86 selects the subfolder the constructor wrote, and the URL defaults to
            // the per-test folder.
            return new UpdateManager("Loader", "Loader.exe", "Loader window", url ?? _url, new Version(version), "x86");
        }

        /// <summary>Runs show; the first modal window it opens goes to handle, which must close it.</summary>
        internal static void WhileShown(Action<Form> handle, Action show)
        {
            // The Windows Forms timer ticks on the UI thread, so it still fires while show runs a
            // modal message loop; the flag and Stop make sure only the first modal form found is
            // handled.
            bool handled = false;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (form == null || handled) return;
                    handled = true;
                    timer.Stop();
                    // handle must close the form, for example by setting DialogResult, or show
                    // never returns.
                    handle(form);
                };
                timer.Start();
                show();
            }
            // Fails the test if no modal form appeared while show ran.
            Assert.True(handled);
        }

        private static string MessageText(Form box)
        {
            // Reads the box's text from a private field named msgbox_text on the form's runtime
            // type; a box type without that field fails here.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        [Fact]
        public void NewerVersionAtTheLocationIsAnUpdate()
        {
            UpdateManager manager = Manager("1.1.5.0");

            Assert.True(manager.ValidURL);
            Assert.Equal(new Version(1, 2, 0, 7), manager.LatestVersion);
            Assert.True(manager.UpdateAvailable);
            Assert.Equal(new[] { "1.2.0", "1.1.0" }, manager.ReleaseNotes.Select(n => n.Version));
            Assert.Equal("B12", manager.ReleaseNotes[0].Baseline);
        }

        [Theory]
        [InlineData("1.2.0.0")] // the revision is not compared
        [InlineData("1.3.0.0")]
        public void SameOrLaterVersionIsNoUpdate(string current)
        {
            Assert.False(Manager(current).UpdateAvailable);
        }

        [Fact]
        public void MissingLocationIsReportedAndInvalid()
        {
            // The missing folder makes the constructor itself show the error box, so the manager
            // is created inside show.
            string missing = _url + "none/";
            UpdateManager manager = null;
            WhileShown(box =>
            {
                Assert.Equal("Failed to check for updates", box.Text);
                Assert.Contains("Loader cannot find update location:", MessageText(box));
                // The path is the URL followed by the platform folder and UpdateInfo.xml, joined
                // with a backslash.
                Assert.Contains(missing + "x86\\UpdateInfo.xml", MessageText(box));
                box.DialogResult = DialogResult.OK;
            }, () => manager = Manager("1.0.0.0", missing));

            Assert.False(manager.ValidURL);
            // No version is known after the failure, so no update is offered.
            Assert.Null(manager.LatestVersion);
            Assert.False(manager.UpdateAvailable);
        }

        [Theory]
        [InlineData("1.1.0.0", "Update available", "There is new Loader version available!", DialogResult.Yes)]
        [InlineData("1.2.0.0", "No updates found", "You already have the latest version available.", DialogResult.No)]
        public void PromptAsksToStartTheUpdate(string current, string caption, string text, DialogResult answer)
        {
            UpdateManager manager = Manager(current);
            DialogResult result = DialogResult.None;
            WhileShown(box =>
            {
                Assert.Equal(caption, box.Text);
                Assert.Contains("Current version running:\t" + current, MessageText(box));
                Assert.Contains("Latest version available:\t1.2.0.7", MessageText(box));
                Assert.Contains(text, MessageText(box));
                box.DialogResult = answer;
            }, () => result = manager.PromptToStartUpdate());

            // PromptToStartUpdate returns whichever button result the box was closed with.
            Assert.Equal(answer, result);
        }

        [Fact]
        public void SavedInstructionsReadBack()
        {
            // SaveUpdateInstructions returns the path of an XML file holding the constructor
            // arguments and the current version.
            string path = Manager("1.1.0.3").SaveUpdateInstructions();
            UpdateInstructions read;
            using (StreamReader reader = new StreamReader(path))
                read = (UpdateInstructions)new XmlSerializer(typeof(UpdateInstructions)).Deserialize(reader);
            File.Delete(path);

            Assert.Equal(new[] { "Loader", "Loader.exe", "Loader window", _url, "x86", "1.1.0.3" },
                new[] { read.ProductName, read.TargetExecutable, read.TargetWindowName, read.URL, read.Platform, read.CurrentVersion });
        }

        [Fact]
        public void NotesOfACategoryOrNull()
        {
            ReleaseNote note = Manager("1.0.0.0").ReleaseNotes[0];

            Assert.Equal("Fixed the retry", note.GetNotes(NoteCategory.BugFix).Single().Description);
            // A category with no notes gives null rather than an empty list.
            Assert.Null(note.GetNotes(NoteCategory.KnownIssue));
        }

        [Theory]
        [InlineData("1.1.0.0", "Update available", "There is new Loader version available!", "buttonUpdate", DialogResult.Yes)]
        [InlineData("1.2.0.0", "No updates found", "You already have the latest version available.", "buttonCancel", DialogResult.Cancel)]
        public void UpdateViewShowsVersionsAndNotes(string current, string title, string description, string button, DialogResult expected)
        {
            UpdateManager manager = Manager(current);
            DialogResult result = DialogResult.None;
            string[] tree = null;
            using (UpdateView view = new UpdateView(manager))
                WhileShown(form =>
                {
                    Assert.Equal(title, form.Text);
                    Assert.Equal(current.Substring(0, 5), form.Controls["labelCurrentVersion"].Text);
                    Assert.Equal("1.2.0", form.Controls["labelLatestVersion"].Text);
                    Assert.StartsWith(description, form.Controls["labelDescription"].Text);
                    TreeNode product = ((TreeView)form.Controls.Find("treeView", true)[0]).Nodes.Cast<TreeNode>().Single();
                    tree = Flatten(product).ToArray();
                    ((Button)form.Controls[button]).PerformClick();
                }, () => result = view.ShowDialog());

            Assert.Equal(expected, result);
            // Baseline and release date appear only for the version whose XML has them, and
            // NewFeature is listed before BugFix whatever the XML order.
            Assert.Equal(new[] { "Loader", ">1.2.0", ">>Baseline: B12", ">>Release date: 2026-11-02", ">>NewFeature", ">>>Rear port",
                ">>BugFix", ">>>Fixed the retry", ">1.1.0", ">>NewFeature", ">>>First" }, tree);
        }

        private static System.Collections.Generic.IEnumerable<string> Flatten(TreeNode node)
        {
            // Pre-order walk that prefixes each node's text with one '>' per tree level, so the
            // root has none.
            return new[] { new string('>', node.Level) + node.Text }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));
        }
    }
}
