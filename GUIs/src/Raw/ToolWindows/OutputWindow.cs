/*
 * A read-only rich text log that appends messages, colouring errors red and the rest in the box's
 * fore colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Raw.ToolWindows
{
    /// <summary>
    /// The designer's message log; errors are written in red.
    /// </summary>
    public class OutputWindow : UserControl
    {
        private readonly RichTextBox rtbOutput;

        public OutputWindow()
        {
            rtbOutput = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
            Controls.Add(rtbOutput);
        }

        public void AddText(string text, bool isError)
        {
            // Putting the caret at the end first makes the colour apply to the text appended next.
            // No line break is added.
            rtbOutput.SelectionStart = rtbOutput.TextLength;
            rtbOutput.SelectionColor = isError ? Color.Red : rtbOutput.ForeColor;
            rtbOutput.AppendText(text);
        }
    }
}
