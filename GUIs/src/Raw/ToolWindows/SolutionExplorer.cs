/*
 * A docked tree view that lists opened file names as top-level nodes.
 */
using System.Windows.Forms;

namespace GUIs.Raw.ToolWindows
{
    /// <summary>
    /// Lists the documents opened in the designer.
    /// </summary>
    public class SolutionExplorer : UserControl
    {
        private readonly TreeView tvFiles;

        public SolutionExplorer()
        {
            tvFiles = new TreeView { Dock = DockStyle.Fill };
            Controls.Add(tvFiles);
        }

        public void AddFileNode(string fileName)
        {
            // Adding a name that is already listed adds a second node.
            tvFiles.Nodes.Add(fileName);
        }
    }
}
