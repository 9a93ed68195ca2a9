using System.Collections.Generic;
using System.Xml.Serialization;

namespace TigerSwLoadUtils.Update.ReleaseNotes
{
    /// <summary>
    /// Release note of one version, mapped by XmlSerializer.
    /// </summary>
    public class ReleaseNote
    {
        #region Public properties

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlAttribute("Baseline")]
        public string Baseline { get; set; }

        [XmlAttribute("ReleaseDate")]
        public string ReleaseDate { get; set; }

        [XmlElement("Note")]
        public List<Note> Notes { get; set; } = new List<Note>();

        #endregion

        #region Public methods

        /// <summary>
        /// The notes of one category, or null when the release has none.
        /// </summary>
        public List<Note> GetNotes(NoteCategory category)
        {
            List<Note> notes = Notes.FindAll(note => note.Category == category);

            return notes.Count > 0 ? notes : null;
        }

        #endregion
    }
}
