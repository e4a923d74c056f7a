/*
 * Base wizard form that records which navigation button closed it and shows a step number in its
 * title.
 */
namespace Wizard {
    using System;
    using System.Windows.Forms;

    public class WizardBase:Form{
        protected const string WIZARD_TITLE = "STB Configuration Wizard";


        public enum ButtonClick {
            Null,
            Previous,
            Next,
            Finished
        };

        protected WizardBase.ButtonClick _lastClick;

        public WizardBase.ButtonClick LastClick {
            get { return _lastClick; }
        }



        /// <summary>
        /// Declared with new rather than override, so the record is cleared only when called
        /// through a WizardBase-typed reference.
        /// </summary>
        public new virtual DialogResult ShowDialog() {
            _lastClick = ButtonClick.Null;
            return base.ShowDialog();
        }

        public new virtual DialogResult ShowDialog(IWin32Window parent) {
            _lastClick = ButtonClick.Null;
            return base.ShowDialog(parent);
        }


        /// <summary>
        /// Example: index 2 of 5 gives the wizard title followed by ", Step 2 of 5".
        /// </summary>
        public virtual void SetTitle(int index, int totalPanels) {
           
                Text = String.Format("{0}, Step {1} of {2}", WIZARD_TITLE, index, totalPanels);
           
        }

    }
}
