using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TigerLoaderCoreUtils;
using TigerSwLoadUtils.Engine;
using TigerSwLoadUtils.IEDInformation;
using TigerSwLoadUtils.Objects;
using Xunit;

namespace Tests
{
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// The loader ships beside the test assembly and is copied into each package folder.
        /// </summary>
        private static readonly string Loader = Path.Combine(Path.GetDirectoryName(typeof(EngineTests).Assembly.Location), "TigerSwLoader.exe");
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "enginetests_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly StringWriter m_reports = new StringWriter();
        /// <summary>
        /// The original stderr and variable value are kept so Dispose can put them back.
        /// </summary>
        private readonly TextWriter m_stderr = Console.Error;
        private readonly string m_device = Environment.GetEnvironmentVariable("TIGER_STANDIN_DEVICE");

        public EngineTests()
        {
            // The engine's worker reports back through the caller's context: no UI thread here.
            SynchronizationContext.SetSynchronizationContext(null);
            // Synchronized, because the engine's worker thread writes reports while the test
            // thread reads them.
            Console.SetError(TextWriter.Synchronized(m_reports));
            // Builds device/c/htdocs/language with "en" and "de" folders; Parent of "en" is the
            // language folder.
            string device = Directory.CreateDirectory(Path.Combine(m_dir, "device", "c", "htdocs", "language", "en")).Parent.FullName;
            Directory.CreateDirectory(Path.Combine(device, "de"));
            Environment.SetEnvironmentVariable("TIGER_STANDIN_DEVICE", Path.Combine(m_dir, "device"));
        }

        public void Dispose()
        {
            Console.SetError(m_stderr);
            Environment.SetEnvironmentVariable("TIGER_STANDIN_DEVICE", m_device);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// A package is a folder named after its BOM, holding script.txt and its own copy of the
        /// loader.
        /// </summary>
        private Software Package(string bom, params string[] script)
        {
            string path = Directory.CreateDirectory(Path.Combine(m_dir, bom)).FullName;
            File.WriteAllLines(Path.Combine(path, "script.txt"), script);
            File.Copy(Loader, Path.Combine(path, "TigerSwLoader.exe"));
            return new Software(path);
        }

        private Task LoadTask(params Software[] softwares)
        {
            // The product info goes in an "out" folder; the load tests expect each loader log to
            // be written beside it, as TigerSwLoader_Log_<name>.txt.
            string prodInfo = Path.Combine(Directory.CreateDirectory(Path.Combine(m_dir, "out")).FullName, "prod.xml");
            File.WriteAllText(prodInfo, "<ProductInfo/>");
            return new Task(TaskType.LoadSwPackages, new LoadSwPackagesTaskParameters(prodInfo, softwares.ToList()));
        }

        /// <summary>Clicks the button of the dialog titled title, from another thread, once it shows.</summary>
        private static Thread Answer(string title, DialogResult button)
        {
            // Polls every 50 ms up to 400 times, about 20 s. The click is posted with BeginInvoke
            // so it runs on the form's own thread, and the thread ends once it has clicked.
            Thread answer = new Thread(() =>
            {
                for (int i = 0; i < 400; i++, Thread.Sleep(50))
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Matches the button whose text equals the enum name, such as "OK" or
                        // "No".
                        Button b = form.Controls.OfType<Button>().FirstOrDefault(c => c.Text == button.ToString());
                        if (form.Text == title && b != null && form.IsHandleCreated) { form.BeginInvoke(new MethodInvoker(b.PerformClick)); return; }
                    }
            });
            answer.IsBackground = true;
            answer.Start();
            return answer;
        }

        [Fact]
        public void ScriptRoundTripKeepsQuotesAndDefaultsAndTakesPriorityApart()
        {
            string script = Path.Combine(m_dir, "script.txt");
            File.WriteAllLines(script, new[] { "Priority 3", "Logfile \"C:\\my logs\\log.txt\"", "", "OpenFTP ftp_connection {DEFAULT} {DEFAULT}" });
            ScriptParser parser = new ScriptParser();
            // The Priority line is taken out as a property rather than a command, and the blank
            // line is skipped, leaving 2 commands.
            parser.ParseScriptFile(script);

            Assert.Equal(3, parser.Priority);
            Assert.Equal(2, parser.Commands.Count);
            Assert.Equal("Logfile", parser.Commands[0].CommandName);
            Assert.Equal(new[] { "ftp_connection", "{DEFAULT}", "{DEFAULT}" }, parser.Commands[1].Arguments);

            CommandManager manager = new CommandManager(parser.Commands);
            manager.Commands[0].Arguments[0] = "/out/a b.txt";
            // Saving quotes an argument containing a space, keeps {DEFAULT} as written and writes
            // no Priority line, so reparsing gives a null Priority.
            parser.SaveScriptFile(manager.Commands, script);
            Assert.Equal(new[] { "Logfile \"/out/a b.txt\"", "OpenFTP ftp_connection {DEFAULT} {DEFAULT}" }, File.ReadAllLines(script));

            parser.ParseScriptFile(script);
            Assert.Null(parser.Priority);
        }

        [Theory]
        [InlineData("")]
        [InlineData("Version=2.8.4.4")]
        [InlineData("Version=x\nCommands=Base")]
        public void InfoManagerFailsWhenTheLoaderWroteNoUsableInfo(string content)
        {
            string info = Path.Combine(m_dir, "info.txt");
            File.WriteAllText(info, content);
            Assert.Throws<Exception>(() => InfoManager.ParseInfo(info));
        }

        [Fact]
        public void LoadSwPackagesRunsEachPackageLoaderAndLogsBesideTheProductInfo()
        {
            // A has two Logfile lines; only the first is redirected to the out folder, so
            // second.txt still lands in the package folder.
            Software a = Package("A1", "Priority 1", "Logfile \"a.txt\"", "OpenFTP ftp_connection {DEFAULT} {DEFAULT}", "Logfile \"second.txt\"", "Close ftp_connection");
            Software b = Package("B2", "Priority 2", "Logfile \"b.txt\"", "Wait 1");
            Task task = LoadTask(a, b);

            // For a load task ExecuteTask returns only after every loader has run.
            new Engine(false, "127.0.0.1", null).ExecuteTask(task);

            string log = File.ReadAllText(Path.Combine(m_dir, "out", "TigerSwLoader_Log_A1.txt"));
            // The log records the loader's command line: the IP, the package's modified script and
            // the product-info path.
            Assert.Contains("-ip 127.0.0.1 -script " + Path.Combine(a.Path, "modified_script.txt") + " -prodinfo " + Path.Combine(m_dir, "out", "prod.xml"), log);
            Assert.True(File.Exists(Path.Combine(a.Path, "second.txt")), "only the first Logfile is redirected");
            Assert.Contains("Wait 1", File.ReadAllText(Path.Combine(m_dir, "out", "TigerSwLoader_Log_B2.txt")));
            // After a successful run no modified script is left in either package.
            Assert.False(File.Exists(Path.Combine(a.Path, "modified_script.txt")) || File.Exists(Path.Combine(b.Path, "modified_script.txt")));
            Assert.True(task.Ready);
        }

        [Fact]
        public void AFailingPackageStopsTheRestAndKeepsItsScriptUntilReset()
        {
            // Packages run in the order given, so the unknown command in BAD stops GOOD from ever
            // starting.
            Software bad = Package("BAD", "Logfile \"bad.txt\"", "Bogus 1");
            Software good = Package("GOOD", "Logfile \"good.txt\"");
            Engine engine = new Engine(false, "127.0.0.1", null);

            Exception ex = Assert.Throws<Exception>(() => engine.ExecuteTask(LoadTask(bad, good)));

            Assert.StartsWith("Failed to run script. ", ex.Message);
            Assert.Contains("Error: TigerSwLoader.exe reported failure.", m_reports.ToString());
            Assert.False(File.Exists(Path.Combine(m_dir, "out", "TigerSwLoader_Log_GOOD.txt")));
            string modified = Path.Combine(bad.Path, "modified_script.txt");
            // The modified script gains a leading "Base sw" line with the package path, and its
            // Logfile points at the out-folder log.
            Assert.Equal(new[] { "Base sw \"" + bad.Path + "\"", "Logfile \"" + Path.Combine(m_dir, "out", "TigerSwLoader_Log_BAD.txt") + "\"", "Bogus 1" }, File.ReadAllLines(modified));
            // Reset deletes the kept modified script and leaves the original in place.
            engine.Reset();
            Assert.False(File.Exists(modified));
            Assert.True(File.Exists(Path.Combine(bad.Path, "script.txt")));
        }

        [Fact]
        public void GetEepromDataFillsTheMenuWithTheDeviceValues()
        {
            string[] addresses = new MenuManager().Document.SelectNodes("//*[@Address]").Cast<XmlElement>().Select(e => e.GetAttribute("Address")).ToArray();
            File.WriteAllText(Path.Combine(m_dir, "device", "datapoints.txt"), addresses[0] + "=SN-42\n");
            Engine engine = new Engine(false, "127.0.0.1", Path.GetDirectoryName(Loader));
            ManualResetEvent ready = new ManualResetEvent(false);
            // This task ends in the background and reports through OnTaskReady, so the test waits
            // up to 20 s for it.
            engine.OnTaskReady += t => ready.Set();

            engine.ExecuteTask(new Task(TaskType.GetEepromData));

            Assert.True(ready.WaitOne(20000));
            MenuManager menu = new MenuManager();
            menu.Load(engine.EepromDataResultFile);
            Assert.All(menu.Document.SelectNodes("//*[@Address]").Cast<XmlElement>(), e => Assert.Equal(e.GetAttribute("Address") == addresses[0] ? "SN-42" : "No such variable.", e.GetAttribute("IEDValue")));
        }

        [Fact]
        public void GetDirListFromLanguageFolderListsTheDeviceFolderAndMakesTheTaskReady()
        {
            Engine engine = new Engine(false, "127.0.0.1", Path.GetDirectoryName(Loader));
            // The manager reads Ready as false until its one task has finished.
            TaskManager tasks = new TaskManager();
            tasks.Tasks.Add(new Task(TaskType.GetDirListFromLanguageFolder));
            Assert.False(tasks.Ready);

            engine.ExecuteTask(tasks.Tasks[0]);

            for (int i = 0; i < 400 && !tasks.Ready; i++) Thread.Sleep(50);
            Assert.True(tasks.Ready);
            // Lists the subfolders of the language folder made in the constructor.
            Assert.Equal(new[] { "de", "en" }, File.ReadAllLines(engine.DirListResultFile));
        }

        [Fact]
        public void InDebugModeAFailedRunOffersTheLogFile()
        {
            // A device folder that does not exist makes the loader fail; debug mode then offers
            // the log file, which is answered No.
            Environment.SetEnvironmentVariable("TIGER_STANDIN_DEVICE", Path.Combine(m_dir, "no device"));
            Engine engine = new Engine(true, "127.0.0.1", Path.GetDirectoryName(Loader));
            Thread answer = Answer("Show log file", DialogResult.No);

            engine.ExecuteTask(new Task(TaskType.GetDirListFromLanguageFolder));

            Assert.True(answer.Join(20000) && !answer.IsAlive, "the log file was not offered");
            Assert.Contains("Error: TigerSwLoader.exe reported failure.", m_reports.ToString());
        }

        [Theory]
        [InlineData(DialogResult.OK, true)]
        [InlineData(DialogResult.Cancel, false)]
        public void StopAsksAndOnOkKillsTheRunningLoader(DialogResult reply, bool canceled)
        {
            // "Wait 30" keeps the loader running long enough to be stopped.
            Task task = LoadTask(Package("SLOW", "Logfile \"slow.txt\"", "Wait 30"));
            string log = Path.Combine(m_dir, "out", "TigerSwLoader_Log_SLOW.txt");
            Engine engine = new Engine(false, "127.0.0.1", null);
            Exception failure = null;
            // ExecuteTask blocks, so it runs on its own thread, with any exception kept for the
            // asserts.
            Thread run = new Thread(() => { try { engine.ExecuteTask(task); } catch (Exception ex) { failure = ex; } });
            run.Start();
            // The log file appearing shows that the loader has started.
            for (int i = 0; i < 400 && !File.Exists(log); i++) Thread.Sleep(50);

            // OK in the Stop prompt cancels: ExecuteTask throws, a warning is reported and the log
            // lacks "Script done". Cancel lets the script run to its end.
            Answer("Stop", reply);
            engine.Stop();

            Assert.True(run.Join(20000));
            Assert.Equal(canceled, failure != null);
            Assert.Equal(canceled, m_reports.ToString().Contains("Warning: The operation was canceled by user."));
            Assert.Equal(canceled, !File.ReadAllText(log).Contains("Script done"));
        }
    }
}
