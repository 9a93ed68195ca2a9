namespace TigerSwLoadUtils.Update
{
    /// <summary>
    /// What the updater needs to update a product, saved with XmlSerializer. The version is kept as
    /// text because System.Version does not serialize.
    /// </summary>
    public class UpdateInstructions
    {
        #region Public properties

        public string ProductName { get; set; }
        public string TargetExecutable { get; set; }
        public string TargetWindowName { get; set; }
        public string URL { get; set; }
        public string Platform { get; set; }
        public string CurrentVersion { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// For XmlSerializer.
        /// </summary>
        public UpdateInstructions()
        {
        }

        public UpdateInstructions(string productName, string targetExecutable, string targetWindowName, string url, string platform, System.Version currentVersion)
        {
            ProductName = productName;
            TargetExecutable = targetExecutable;
            TargetWindowName = targetWindowName;
            URL = url;
            Platform = platform;
            CurrentVersion = currentVersion.ToString();
        }

        #endregion
    }
}
