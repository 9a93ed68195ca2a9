// Reads the device's EEPROM data through the loader program and shows it in the diagnostics view.
//   EepromExample.exe <device address> <folder holding TigerSwLoader.exe>
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TigerSwLoadUtils.Engine;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.IEDInformation;

namespace EepromExample
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: EepromExample.exe <device address> <folder holding TigerSwLoader.exe>");
                return 2;
            }

            // A full path: Mono does not start a program named by a relative path.
            string loaderFolder = Path.GetFullPath(args[1]);
            Engine engine = new Engine(false, args[0], loaderFolder);
            // OnTaskReady comes on the engine's worker thread, also after a failed run.
            ManualResetEvent ready = new ManualResetEvent(false);
            engine.OnTaskReady += task => ready.Set();
            engine.ExecuteTask(new Task(TaskType.GetEepromData));
            ready.WaitOne();

            string resultFile = engine.EepromDataResultFile;
            try
            {
                if (new FileInfo(resultFile).Length == 0)
                {
                    Console.Error.WriteLine("No EEPROM data: the loader run failed.");
                    return 1;
                }

                MenuManager menuManager = new MenuManager();
                menuManager.Load(resultFile);
                foreach (System.Xml.XmlElement node in menuManager.GetNodesForMMSRead())
                    Console.WriteLine(node.GetAttribute("Address") + " = " + node.GetAttribute("IEDValue"));

                Application.Run(new DiagnosticsView("EEPROM data", "Read from " + args[0] + " by " + Path.Combine(loaderFolder, "TigerSwLoader.exe"), menuManager, false));
                return 0;
            }
            finally
            {
                engine.Reset();
                File.Delete(resultFile);
            }
        }
    }
}
