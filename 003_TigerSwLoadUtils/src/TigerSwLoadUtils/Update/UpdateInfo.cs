using System.Collections.Generic;
using System.Xml.Serialization;
using TigerSwLoadUtils.Update.ReleaseNotes;

namespace TigerSwLoadUtils.Update
{
    /// <summary>
    /// Contents of UpdateInfo.xml in an update location, mapped by XmlSerializer: the latest version
    /// and the release notes of the versions, newest first.
    /// </summary>
    public class UpdateInfo
    {
        #region Public properties

        public string Version { get; set; }

        [XmlArrayItem("ReleaseNote")]
        public List<ReleaseNote> ReleaseNotes { get; set; }

        #endregion
    }
}
