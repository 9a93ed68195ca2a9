using System;

namespace TigerSwLoadUtils.Reporting
{
    /// <summary>
    /// Version info.
    /// </summary>
    public class VersionInfo
    {
        #region Properties

        /// <summary>
        /// Gets assembly name.
        /// </summary>
        public string AssemblyName
        {
            get { return m_assemblyName; }
            private set { m_assemblyName = value; }
        }

        /// <summary>
        /// Gets assembly version.
        /// </summary>
        public Version AssemblyVersion
        {
            get { return m_assemblyVersion; }
            private set { m_assemblyVersion = value; }
        }

        /// <summary>
        /// Gets string presentation of assembly version.
        /// </summary>
        public string AssemblyVersionStringPresentation
        {
            get { return m_assemblyVersionStringPresentation; }
            private set { m_assemblyVersionStringPresentation = value; }
        }
        #endregion

        #region Member variables
        /// <summary>
        /// Assembly name.
        /// </summary>
        string m_assemblyName;

        /// <summary>
        /// Assembly version.
        /// </summary>
        Version m_assemblyVersion;

        /// <summary>
        /// Assembly version presentation.
        /// </summary>
        string m_assemblyVersionStringPresentation;
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Initializes a new instance of the VersionInfo class.
        /// </summary>
        /// <param name="assemblyName">Assembly name.</param>
        /// <param name="assemblyVersion">Assembly version.</param>
        public VersionInfo(string assemblyName, Version assemblyVersion)
        {
            // Both arguments are checked, so an instance never holds an empty name or a null
            // version. A failure is a plain Exception.
            if (!String.IsNullOrEmpty(assemblyName)) AssemblyName = assemblyName;
            else throw new Exception("Assembly name can not be null or empty!");

            if (assemblyVersion != null) 
            { 
                AssemblyVersion = assemblyVersion;
                AssemblyVersionStringPresentation = assemblyVersion.ToString(4);
            }
            else throw new Exception("Assembly version can not be null!");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Convert instance to string.
        /// </summary>
        /// <returns>Instance as string.</returns>
        public override string ToString()
        {
            return "\t" + AssemblyVersionStringPresentation + "\t" + AssemblyName;
        }
        #endregion
    }
}
