using System;
using System.Drawing;
using System.Windows.Forms;

namespace STB.Board
{
    /// <summary>
    /// Base of the pickers of one object of an airport (UserRunwayDialogue, UserParkingDialogue):
    /// the derived class sets the caption and SelectionLabel, fills ObjectList and sets _isValid
    /// when there is something to choose from. The caller shows it only when isValid, then reads
    /// okPressed and GetSelectedObject.
    /// </summary>
    internal class AirportObjectDialogue : Form
    {
        protected Label SelectionLabel;
        protected ListBox ObjectList;
        protected bool _isValid;
        private bool _okPressed;

        protected AirportObjectDialogue()
        {
            SelectionLabel = new Label { Location = new Point(12, 9), Size = new Size(280, 20) };
            ObjectList = new ListBox { Location = new Point(12, 32), Size = new Size(280, 186) };
            ObjectList.DoubleClick += OkButton_Click;
            Button okButton = new Button { Text = "OK", Location = new Point(136, 226), DialogResult = DialogResult.OK };
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(217, 226), DialogResult = DialogResult.Cancel };

            ClientSize = new Size(304, 261);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { SelectionLabel, ObjectList, okButton, cancelButton });
        }

        public bool isValid
        {
            get { return _isValid; }
        }

        // True once OK is pressed with an object selected; any other close leaves it false.
        public bool okPressed
        {
            get { return _okPressed; }
        }

        public object GetSelectedObject()
        {
            return ObjectList.SelectedItem;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            _okPressed = ObjectList.SelectedItem != null;
            Close();
        }
    }
}
