// STAND-IN: the vendor's native MMS client stack (and its managed face, Service) is not part of
// this repository and is not rebuilt. This small library holds only the five calls that
// Helpers/MMS/Connection.cs makes, with their result conventions, and serves a stand-in device
// instead of talking MMS over the network:
//   - the device is the folder named by the environment variable TIGER_STANDIN_DEVICE; its file
//     datapoints.txt holds "Address=Value" lines, Address being "<logical device>/<variable>"
//     (the same file the engine's loader stand-in reads);
//   - its technical key is TIGER_STANDIN_MMS_KEY (default "TIGER") and its password
//     TIGER_STANDIN_MMS_PASSWORD (default "secret"); another password refuses the association;
//   - its domains are the technical key followed by each logical device of the file (TIGERLD0 ...);
//   - reads return the stored value, writes store the value back into datapoints.txt.
// There is no network: the server name, host and timeout of an association are not used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS
{
    public static class Service
    {
        private const int ObjectClassDomain = 9;
        private const int ListBufferSize = 3300;

        private const int NoSuchVariable = -1;
        private const int Refused = -10;
        private const int DeviceNotFound = -11;
        private const int UnknownHandle = -12;
        private const int NotSupported = -13;

        private static readonly object s_lock = new object();
        private static readonly Dictionary<int, string> s_associations = new Dictionary<int, string>();
        private static int s_nextHandle = 1;

        /// <summary>
        /// Opens an association with the stand-in device. Returns its handle, or a negative error:
        /// -11 when the device's data file cannot be read, -10 when the password is wrong.
        /// </summary>
        public static int Association_Initiate_Auth(string serverName, string host, int timeout, string password)
        {
            string file = DataFile();
            if (file == null || !File.Exists(file))
                return DeviceNotFound;
            if (password != Setting("TIGER_STANDIN_MMS_PASSWORD", "secret"))
                return Refused;

            lock (s_lock)
            {
                int handle = s_nextHandle++;
                s_associations.Add(handle, file);
                return handle;
            }
        }

        /// <summary>
        /// Ends an association: 0, or -12 for a handle that has none.
        /// </summary>
        public static int Association_Conclude(int handle)
        {
            lock (s_lock)
                return s_associations.Remove(handle) ? 0 : UnknownHandle;
        }

        /// <summary>
        /// Lists the device's domains (objectClass 9) as one ANSI string in list, each name followed
        /// by '\r'; total gets their number (16 bits), moreFollows (32 bits) 1 when the names did
        /// not all fit.
        /// </summary>
        public static int VMD_GetNameList(int handle, int objectClass, int objectScope, string domainName, bool continueAfterFlag, string continueAfter, IntPtr total, IntPtr moreFollows, IntPtr list)
        {
            string file;
            if (!TryGetAssociation(handle, out file))
                return UnknownHandle;
            if (objectClass != ObjectClassDomain)
                return NotSupported;

            string key = Setting("TIGER_STANDIN_MMS_KEY", "TIGER");
            List<string> domains = new List<string>();
            foreach (KeyValuePair<string, string> point in Load(file))
            {
                string domain = key + point.Key.Substring(0, Math.Max(point.Key.IndexOf('/'), 0));
                if (!domains.Contains(domain))
                    domains.Add(domain);
            }

            StringBuilder names = new StringBuilder();
            short count = 0;
            foreach (string domain in domains)
            {
                if (Encoding.Default.GetByteCount(names.ToString() + domain + "\r") >= ListBufferSize)
                    break;
                names.Append(domain).Append('\r');
                count++;
            }

            WriteAnsi(list, names.ToString());
            Marshal.WriteInt16(total, count);
            Marshal.WriteInt32(moreFollows, count < domains.Count ? 1 : 0);
            return 0;
        }

        /// <summary>
        /// Reads variable of domain (technical key + logical device) into buffer as ANSI text:
        /// 0, or -1 when the device has no such variable.
        /// </summary>
        public static int NamedVariableRead(int handle, string domain, string variable, int alternateAccess, IntPtr buffer, int p1, int p2, int p3, int p4)
        {
            string file;
            if (!TryGetAssociation(handle, out file))
                return UnknownHandle;

            lock (s_lock)
            {
                string value;
                if (!Load(file).TryGetValue(Address(domain, variable), out value))
                    return NoSuchVariable;
                WriteAnsi(buffer, value);
                return 0;
            }
        }

        /// <summary>
        /// Stores value in variable of domain: 0, or -1 when the device has no such variable.
        /// </summary>
        public static int NamedVariableWrite(int handle, string domain, string variable, int alternateAccess, string value, int p1, int p2, int p3, int p4)
        {
            string file;
            if (!TryGetAssociation(handle, out file))
                return UnknownHandle;

            lock (s_lock)
            {
                string address = Address(domain, variable);
                string[] lines = File.ReadAllLines(file);
                for (int i = 0; i < lines.Length; i++)
                {
                    int separator = lines[i].IndexOf('=');
                    if (separator > 0 && lines[i].Substring(0, separator).Trim() == address)
                    {
                        lines[i] = address + "=" + value;
                        File.WriteAllLines(file, lines);
                        return 0;
                    }
                }
                return NoSuchVariable;
            }
        }

        private static string DataFile()
        {
            string device = Environment.GetEnvironmentVariable("TIGER_STANDIN_DEVICE");
            return string.IsNullOrEmpty(device) ? null : Path.Combine(device, "datapoints.txt");
        }

        private static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private static bool TryGetAssociation(int handle, out string file)
        {
            lock (s_lock)
                return s_associations.TryGetValue(handle, out file);
        }

        /// <summary>
        /// "LD0/LLN0$DC$SerNum" for domain TIGERLD0 and variable LLN0$DC$SerNum; a domain without
        /// the technical key names no address of the device (an empty one).
        /// </summary>
        private static string Address(string domain, string variable)
        {
            string key = Setting("TIGER_STANDIN_MMS_KEY", "TIGER");
            if (!domain.StartsWith(key, StringComparison.Ordinal))
                return string.Empty;
            return domain.Substring(key.Length) + "/" + variable;
        }

        /// <summary>
        /// The "Address=Value" lines of the data file, in file order; other lines are skipped.
        /// </summary>
        private static Dictionary<string, string> Load(string file)
        {
            Dictionary<string, string> points = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    points[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
            }
            return points;
        }

        private static void WriteAnsi(IntPtr buffer, string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            Marshal.WriteByte(buffer, bytes.Length, 0);
        }
    }
}
