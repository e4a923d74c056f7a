/*
 * A fixed-size dialog that puts the given folder path in a yes/no question and records which
 * button closed it. Delete and Keep both call Answer, which stores the choice and closes the form.
 * The caller shows the dialog and then reads GetLastClick.
 */
using System.Drawing;
using System.Windows.Forms;

namespace STB.Utilities
{
  /// <summary>
  /// Asks the user whether the configuration files in an application data folder may be deleted.
  /// </summary>
  public class DeleteStbConfig : Form
  {
    /// <summary>
    /// None stays the answer when the form is closed from the title bar without either button being
    /// pressed.
    /// </summary>
    public enum ButtonClick
    {
      None,
      Delete,
      Keep
    }

    private ButtonClick _lastClick = ButtonClick.None;

    public DeleteStbConfig( string path )
    {
      Label message = new Label
      {
        Text = string.Format( "Delete the configuration files in {0}?", path ),
        Location = new Point( 12, 12 ),
        Size = new Size( 410, 60 )
      };
      Button deleteButton = new Button { Text = "Delete", Location = new Point( 266, 80 ) };
      Button keepButton = new Button { Text = "Keep", Location = new Point( 347, 80 ) };
      deleteButton.Click += ( sender, e ) => Answer( ButtonClick.Delete );
      keepButton.Click += ( sender, e ) => Answer( ButtonClick.Keep );

      Text = Application.ProductName;
      ClientSize = new Size( 434, 115 );
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = false;
      MinimizeBox = false;
      // Escape clicks Keep, so it records Keep rather than leaving None.
      CancelButton = keepButton;
      Controls.AddRange( new Control[] { message, deleteButton, keepButton } );
    }

    public ButtonClick GetLastClick
    {
      get { return _lastClick; }
    }

    /// <summary>
    /// The choice is stored before Close, so GetLastClick returns it once the dialog has gone.
    /// </summary>
    private void Answer( ButtonClick click )
    {
      _lastClick = click;
      Close();
    }
  }
}
