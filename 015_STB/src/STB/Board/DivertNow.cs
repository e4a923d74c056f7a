using System.Drawing;
using System.Windows.Forms;

namespace STB.Board
{
    /// <summary>
    /// "Divert now" advisory (TrafficBoard.DivertNow): the diversion procedure is not defined yet,
    /// so the dialogue only says so; the board reads nothing back.
    /// </summary>
    internal class DivertNow : Form
    {
        public DivertNow()
        {
            Label text = new Label { Text = "Diverting an AI flight is not available yet.", Location = new Point(12, 12), Size = new Size(296, 40) };
            Button okButton = new Button { Text = "OK", Location = new Point(233, 60), DialogResult = DialogResult.OK };
            ClientSize = new Size(320, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = okButton;
            Controls.AddRange(new Control[] { text, okButton });
        }
    }
}
