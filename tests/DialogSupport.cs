using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.Logging;

namespace Tests
{
    /// <summary>
    /// Dialog answering, the stand-in mail client, and a real program (an entry assembly, which the
    /// test domain lacks) for the jobs that name the running program's assemblies.
    /// </summary>
    public static class DialogSupport
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(DialogSupport).Assembly.Location), "..", "..", ".."));

        /// <summary>Runs action while a UI-thread timer hands every open modal dialog to answer.</summary>
        public static void Answering(Action<Form> answer, Action action)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray()) answer(form); };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// Mono's file dialog opens in its last folder or on the desktop, and stops on a message box
        /// when that folder is missing (as on a new machine): make sure the desktop is there.
        /// </summary>
        public static void DesktopForFileDialogs()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static void Click(Form form, string text)
        {
            All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Points $MAILER at the stand-in mail client with a fresh record; returns the record path.</summary>
        public static string NewMailRecord()
        {
            string record = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N") + ".txt");
            Environment.SetEnvironmentVariable("MAILER", Path.Combine(Root, "stubs", "mail-client", "mail_client.py"));
            Environment.SetEnvironmentVariable("MAIL_CLIENT_RECORD", record);
            return record;
        }

        public static string ReadRecord(string record)
        {
            return File.Exists(record) ? File.ReadAllText(record) : "";
        }

        /// <summary>Runs Program.Run(job) in a program 'CallerProgram' 1.2.3.4 beside the test assembly; returns its output.</summary>
        public static string RunProgram(string job)
        {
            string folder = Path.GetDirectoryName(typeof(DialogSupport).Assembly.Location);
            string exe = Path.Combine(folder, "CallerProgram.exe");
            if (!File.Exists(exe))
            {
                var name = new AssemblyName("CallerProgram") { Version = new Version(1, 2, 3, 4) };
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
                var type = assembly.DefineDynamicModule("CallerProgram", "CallerProgram.exe").DefineType("Program");
                var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(string[]) });
                var il = main.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, typeof(DialogSupport).GetMethod("Run"));
                il.Emit(OpCodes.Ret);
                type.CreateType();
                assembly.SetEntryPoint(main);
                assembly.Save("CallerProgram.exe");
            }
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" " + job) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>The program's jobs: "about" prints AboutView's versions, "send" sends a log report.</summary>
        public static void Run(string[] args)
        {
            if (args[0] == "about")
            {
                using (var view = new AboutView())
                {
                    view.Show();
                    Application.DoEvents();
                    Console.Write(Field<TextBox>(view, "textBoxVersions").Text);
                }
            }
            else
            {
                LoggingManager.Recipients = new List<string> { "support@example.com" };
                LoggingManager.Send("Tiger", new List<string> { args[1] });
            }
        }
    }
}
