using System.Drawing;
using System.Windows.Forms;

namespace STB.Utilities
{
  /// <summary>
  /// Base of the warnings that the user may turn off: a message, a "don't show this again" tick
  /// and OK. Each warning keeps the tick in its own user setting.
  /// </summary>
  public abstract class WarningDialogue : Form
  {
    protected Label Message;
    private CheckBox _supressCheckBox;
    private bool _okClicked;

    protected WarningDialogue( string message )
    {
      Message = new Label { Text = message, Location = new Point( 12, 12 ), Size = new Size( 410, 110 ) };
      _supressCheckBox = new CheckBox { Text = "Don't show this warning again", Location = new Point( 12, 130 ), AutoSize = true };
      Button okButton = new Button { Text = "OK", Location = new Point( 347, 126 ), DialogResult = DialogResult.OK };
      okButton.Click += OkButton_Click;

      Text = Application.ProductName;
      ClientSize = new Size( 434, 161 );
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = false;
      MinimizeBox = false;
      AcceptButton = okButton;
      Controls.AddRange( new Control[] { Message, _supressCheckBox, okButton } );
    }

    // True once the user has pressed OK; closing the box any other way leaves it false.
    public bool OkClicked
    {
      get { return _okClicked; }
    }

    public abstract bool IsSupressed();

    protected abstract void SaveSettings( bool warningControlState );

    private void OkButton_Click( object sender, System.EventArgs e )
    {
      _okClicked = true;
      SaveSettings( _supressCheckBox.Checked );
      Close();
    }
  }
}
