/*
 * Shows release notes in a tree with a product root, one child per release note holding optional
 * baseline and release-date lines, then one node per note category with its note descriptions.
 * Each call to InitializeTreeView adds a new root without clearing earlier ones, expands that root
 * and fully expands only its first release's node.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TigerSwLoadUtils.Update.ReleaseNotes;

namespace TigerSwLoadUtils.UserControls
{
    public partial class ReleaseNotesUserControl : UserControl
    {
        public ReleaseNotesUserControl()
        {
            InitializeComponent();
        }

        public void InitializeTreeView(string productName, List<ReleaseNote> releaseNotes)
        {
            TreeNode productNode = new TreeNode(productName);

            // releaseNotes must not be null; an empty list gives a root with no children.
            foreach (ReleaseNote releaseNote in releaseNotes)
            {
                TreeNode versionNode = new TreeNode(releaseNote.Version);

                if (!string.IsNullOrEmpty(releaseNote.Baseline))
                {
                    TreeNode baselineNode = new TreeNode(string.Format("Baseline: {0}", releaseNote.Baseline));

                    versionNode.Nodes.Add(baselineNode);
                }

                if (!string.IsNullOrEmpty(releaseNote.ReleaseDate))
                {
                    TreeNode releaseDateNode = new TreeNode(string.Format("Release date: {0}", releaseNote.ReleaseDate));

                    versionNode.Nodes.Add(releaseDateNode);
                }

                //Append notes by category type
                foreach (NoteCategory category in System.Enum.GetValues(typeof(NoteCategory))) //use enumeration so that nodes are added in the order of their appearnace in nots.xml file
                {
                    List<Note> notes = releaseNote.GetNotes(category);

                    // Categories with a null or empty note list get no node.
                    if (notes != null && notes.Count > 0)
                    {
                        TreeNode categoryNode = new TreeNode(category.ToString());

                        foreach (Note note in notes)
                        {
                            TreeNode noteNode = new TreeNode(note.Description);
                            categoryNode.Nodes.Add(noteNode);
                        }

                        versionNode.Nodes.Add(categoryNode);
                    }
                }

                productNode.Nodes.Add(versionNode);
            }

            treeView.Nodes.Add(productNode);
            productNode.Expand();
            // Fully expands the first release in list order; the count check avoids indexing into
            // an empty node collection.
            if (productNode.Nodes.Count > 0)
                productNode.Nodes[0].ExpandAll();
        }
    }
}
