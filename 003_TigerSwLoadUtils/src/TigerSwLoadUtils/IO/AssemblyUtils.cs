using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using TigerSwLoadUtils.Reporting;

namespace TigerSwLoadUtils.IO
{
    /// <summary>
    /// Versions of the running program: its entry assembly and the assemblies it has loaded from
    /// the entry assembly's folder.
    /// </summary>
    public class AssemblyUtils
    {
        public AssemblyUtils()
        {
            VersionInfos = new List<VersionInfo>();

            Assembly entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly == null) return;

            VersionInfos.Add(new VersionInfo(entryAssembly.GetName().Name, entryAssembly.GetName().Version));

            string folder = Path.GetDirectoryName(entryAssembly.Location);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file; framework assemblies live elsewhere.
                if (assembly == entryAssembly || assembly.IsDynamic || String.IsNullOrEmpty(assembly.Location)) continue;
                if (Path.GetDirectoryName(assembly.Location) == folder)
                    VersionInfos.Add(new VersionInfo(assembly.GetName().Name, assembly.GetName().Version));
            }
        }

        /// <summary>
        /// The entry assembly first, then the others in load order. Empty when there is no entry
        /// assembly (code run from unmanaged code or in another application domain).
        /// </summary>
        public List<VersionInfo> VersionInfos { get; private set; }

        /// <summary>
        /// One VersionInfo.ToString() line per assembly.
        /// </summary>
        public string VersionInfosAsString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (VersionInfo versionInfo in VersionInfos)
                    sb.AppendLine(versionInfo.ToString());
                return sb.ToString();
            }
        }
    }
}
