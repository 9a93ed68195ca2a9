using System.Xml.Serialization;

namespace TigerSwLoadUtils.Update.ReleaseNotes
{
    /// <summary>
    /// One line of a release note.
    /// </summary>
    public class Note
    {
        #region Public properties

        [XmlAttribute("Category")]
        public NoteCategory Category { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        #endregion
    }
}
