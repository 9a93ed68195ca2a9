// STAND-IN: the real TigerSwLoader.exe, which commands the device over FTP and MMS, is not part of
// this repository and is not rebuilt. This small program runs loader scripts against a stand-in
// device instead: the folder named by the environment variable TIGER_STANDIN_DEVICE, whose
// datapoints.txt holds Address=Value lines and whose sub-folders c, d, ... are the device's drives.
//   TigerSwLoader.exe -info <file>
//   TigerSwLoader.exe -ip <address> -script <file> [-prodinfo <file>] [-debug] [-waitforkeypress]
// Exit code 0 means the script ran; an unknown command, a missing file or a bad argument gives 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

[assembly: AssemblyTitle("TigerSwLoader (stand-in)")]
[assembly: AssemblyVersion("2.8.4.4")]
[assembly: AssemblyFileVersion("2.8.4.4")]

namespace TigerSwLoader
{
    public static class Program
    {
        private const string DEVICE_VARIABLE = "TIGER_STANDIN_DEVICE";

        /// <summary>
        /// The commands this stand-in knows; the -info file lists them.
        /// </summary>
        private static readonly string[] COMMANDS = { "Logfile", "Base", "OpenFTP", "OpenMMS", "Mode", "Close", "Wait", "MMS_read", "GetDirList" };

        private static string s_logFile;
        private static string s_base = string.Empty;
        private static bool s_debug;

        public static int Main(string[] args)
        {
            try
            {
                Dictionary<string, string> options = ParseOptions(args);

                if (options.ContainsKey("-info"))
                {
                    File.WriteAllText(options["-info"], "Version=" + typeof(Program).Assembly.GetName().Version + Environment.NewLine + "Commands=" + string.Join(",", COMMANDS) + Environment.NewLine);
                    return 0;
                }

                if (!options.ContainsKey("-script") || !options.ContainsKey("-ip")) throw new Exception("Usage: TigerSwLoader.exe -ip <address> -script <file> [-prodinfo <file>] [-debug] [-waitforkeypress] | -info <file>");
                s_debug = options.ContainsKey("-debug");
                if (options.ContainsKey("-prodinfo") && !File.Exists(options["-prodinfo"])) throw new Exception("Product info file not found: " + options["-prodinfo"]);
                if (!File.Exists(options["-script"])) throw new Exception("Script file not found: " + options["-script"]);

                foreach (string line in File.ReadAllLines(options["-script"]))
                {
                    List<string> words = SplitLine(line);
                    if (words.Count == 0) continue;
                    Run(words[0], words.GetRange(1, words.Count - 1), options["-ip"], string.Join(" ", args));
                }
                Log("Script done: " + options["-script"]);
                return 0;
            }
            catch (Exception ex)
            {
                Log("Error: " + ex.Message);
                Console.Error.WriteLine("TigerSwLoader: " + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Options are "-name value" pairs; -debug and -waitforkeypress stand alone. The stand-in has
        /// no window of its own, so -waitforkeypress is accepted and does not wait.
        /// </summary>
        private static Dictionary<string, string> ParseOptions(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-debug" || args[i] == "-waitforkeypress") options[args[i]] = string.Empty;
                else if ((args[i] == "-info" || args[i] == "-ip" || args[i] == "-script" || args[i] == "-prodinfo") && i + 1 < args.Length) options[args[i]] = args[++i];
                else throw new Exception("Unknown or incomplete option: " + args[i]);
            }
            return options;
        }

        /// <summary>
        /// Splits a script line on white space; quoted parts keep their spaces.
        /// </summary>
        private static List<string> SplitLine(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool inQuotes = false;
            foreach (char c in line)
            {
                if (c == '"') { inQuotes = !inQuotes; if (word == null) word = new StringBuilder(); }
                else if (char.IsWhiteSpace(c) && !inQuotes) { if (word != null) words.Add(word.ToString()); word = null; }
                else { if (word == null) word = new StringBuilder(); word.Append(c); }
            }
            if (word != null) words.Add(word.ToString());
            return words;
        }

        private static void Run(string command, List<string> arguments, string ip, string commandLine)
        {
            switch (command)
            {
                case "Logfile":
                    s_logFile = LocalPath(Argument(arguments, 0));
                    File.WriteAllText(s_logFile, string.Empty);
                    Log("Logfile " + s_logFile + " for TigerSwLoader.exe " + commandLine);
                    break;
                case "Base":
                    s_base = Argument(arguments, arguments.Count - 1);
                    Log("Base " + string.Join(" ", arguments.ToArray()));
                    break;
                case "OpenFTP":
                case "OpenMMS":
                    Log(command + " " + Argument(arguments, 0) + " to " + ip);
                    break;
                case "Mode":
                case "Close":
                    Log(command + " " + Argument(arguments, 0));
                    break;
                case "Wait":
                    // Shortened tenfold: "Wait 10" waits one second.
                    int seconds = int.Parse(Argument(arguments, 0));
                    Log("Wait " + seconds);
                    Thread.Sleep(seconds * 100);
                    break;
                case "MMS_read":
                    MmsRead(LocalPath(Argument(arguments, 0)), LocalPath(Argument(arguments, 1)));
                    break;
                case "GetDirList":
                    GetDirList(Argument(arguments, 0), LocalPath(Argument(arguments, 1)));
                    break;
                default:
                    throw new Exception("Unknown command: " + command);
            }
        }

        private static string Argument(List<string> arguments, int index)
        {
            if (index < 0 || index >= arguments.Count) throw new Exception("Missing argument.");
            return arguments[index];
        }

        /// <summary>
        /// Relative local paths are taken from the Base folder.
        /// </summary>
        private static string LocalPath(string path)
        {
            return Path.Combine(s_base, path);
        }

        private static string DeviceFolder()
        {
            string device = Environment.GetEnvironmentVariable(DEVICE_VARIABLE);
            if (string.IsNullOrEmpty(device) || !Directory.Exists(device)) throw new Exception("No stand-in device: set " + DEVICE_VARIABLE + " to an existing folder.");
            return device;
        }

        /// <summary>
        /// Fills the IEDValue of every element with an Address from the device's datapoints.txt.
        /// </summary>
        private static void MmsRead(string datapointsFile, string resultFile)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(DeviceFolder(), "datapoints.txt")))
            {
                int separator = line.IndexOf('=');
                if (separator > 0) values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(datapointsFile);
            int count = 0;
            foreach (XmlElement element in document.SelectNodes("//*[@Address]"))
            {
                string value;
                if (!values.TryGetValue(element.GetAttribute("Address"), out value)) value = "No such variable.";
                element.SetAttribute("IEDValue", value);
                count++;
            }
            document.Save(resultFile);
            Log("MMS_read " + count + " datapoints into " + resultFile);
        }

        /// <summary>
        /// Lists the device folder (c:\x\y is the sub-folder c/x/y of the device), one name a line.
        /// </summary>
        private static void GetDirList(string devicePath, string resultFile)
        {
            string[] parts = devicePath.Split(new char[] { '\\', '/', ':' }, StringSplitOptions.RemoveEmptyEntries);
            string folder = DeviceFolder();
            for (int i = 0; i < parts.Length; i++) folder = Path.Combine(folder, i == 0 ? parts[i].ToLowerInvariant() : parts[i]);
            if (!Directory.Exists(folder)) throw new Exception("No such device folder: " + devicePath);

            List<string> names = new List<string>();
            foreach (string entry in Directory.GetFileSystemEntries(folder)) names.Add(Path.GetFileName(entry));
            names.Sort(StringComparer.Ordinal);
            File.WriteAllLines(resultFile, names.ToArray());
            Log("GetDirList " + devicePath + ": " + names.Count + " entries");
        }

        private static void Log(string message)
        {
            if (s_debug) Console.WriteLine(message);
            if (!string.IsNullOrEmpty(s_logFile)) File.AppendAllText(s_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
