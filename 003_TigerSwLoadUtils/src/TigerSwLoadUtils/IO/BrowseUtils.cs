using System.Collections.Generic;
using System.Windows.Forms;

namespace TigerSwLoadUtils.IO
{
    public static class BrowseUtils
    {
        /// <summary>
        /// Shows an open or save file dialog filtered to the file types. Returns the chosen path,
        /// or an empty string when the dialog is cancelled.
        /// </summary>
        public static string BrowseFile(DialogType dialogType, List<FileType> fileTypes, string initialDirectory, string fileName)
        {
            List<string> filters = new List<string>();
            foreach (FileType fileType in fileTypes)
                filters.Add(fileType.Filter);

            using (FileDialog fileDialog = dialogType == DialogType.Open ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                fileDialog.Filter = string.Join("|", filters.ToArray());
                fileDialog.InitialDirectory = initialDirectory;
                fileDialog.FileName = fileName;

                if (fileDialog.ShowDialog() != DialogResult.OK) return string.Empty;

                return fileDialog.FileName;
            }
        }
    }
}
