using System.Windows.Forms;

namespace STB.Wizard
{
    /// <summary>
    /// Base class form for the Wizard.
    /// Exposes which button, Next or Saved, was clicked so the 
    /// Controller may take next step.
    /// </summary>
    public class WizardBase : Form
    {

        // Which button was clicked to end this panel?
        public enum ButtonClick { Null, Previous, Next, Finished };
        /// <summary>
        /// Null means no button ended the current showing of the panel; each ShowDialog overload
        /// resets it before opening.
        /// </summary>
        protected ButtonClick _lastClick = ButtonClick.Null ;
        public ButtonClick LastClick
        {
            get { return _lastClick; }
        }

        /////////////////// Form Functionality //////////////
  
        /// <summary>
        /// Opens this Form as a modal dialog box and returns after the 
        /// dialog has been closed.
        /// </summary>
        /// <returns>DialogResult</returns>
        public new virtual DialogResult ShowDialog()
        {
            // We must reset this to nul so the Controller can tell whether
            // a button has been clicked on this show dialog.
            _lastClick = ButtonClick.Null;

            // Open the dialog; returns once the dialog is closed.
            return base.ShowDialog();
        }
        /// <summary>
        /// Both overloads must reset the click state, or a Controller reading LastClick after an
        /// unclicked close would see the previous showing's button.
        /// </summary>
        public new virtual DialogResult ShowDialog(System.Windows.Forms.IWin32Window parent)
        {
            // We must reset this to nul so the Controller can tell whether
            // a button has been clicked on this show dialog.
            _lastClick = ButtonClick.Null;

            // Open the dialog; returns once the dialog is closed.
            return base.ShowDialog(parent);
        }

        /// <summary>
        /// Sets Wizard title.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="totalPanels"></param>
        public virtual void SetTitle(int index, int totalPanels)
        {
            // With index 2 and totalPanels 5 this gives "STB Configuration Wizard, Step 2 of 5".
            Text = string.Format("{0}, Step {1} of {2}", WIZARD_TITLE, index, totalPanels); ;
        }

        // String Table

        protected const string WIZARD_TITLE = "STB Configuration Wizard";

    }
}
