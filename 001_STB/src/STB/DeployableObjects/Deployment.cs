/*
 * Loads two status icons and shows a deployment state on a WinForms label and picture box. Each
 * state sets the label's colour, text and visibility, and most also set the picture box's image
 * and visibility.
 */
using System;

using STB.Messages;

using DrawingBitmap = System.Drawing.Bitmap;
using WinFormsPictureBox = System.Windows.Forms.PictureBox;
using WinFormsLabel = System.Windows.Forms.Label;
using SystemColor = System.Drawing.Color;

namespace STB.DeployableObjects
{
    public class Deployment
    {
        public enum State { None, InProgress, Complete, Failed };
        public enum Command { Deploy, Remove };

        /// <summary>
        /// The icon paths are relative, so they resolve against the process working directory, and
        /// the Bitmap constructor throws if either file is missing.
        /// </summary>
        public Deployment()
        {
            _goodIcon = new DrawingBitmap("Icons//good.png");
            _badIcon = new DrawingBitmap("Icons//bad.png");
        }

        /// <summary>
        /// Maps a finished result to Complete or Failed. This overload cannot request InProgress or
        /// None.
        /// </summary>
        public void SetState(WinFormsPictureBox icon, WinFormsLabel stateLabel, bool isComplete)
        {
            if (isComplete)
            {
                SetState(icon, stateLabel, State.Complete);
            }
            else
            {
                SetState(icon, stateLabel, State.Failed);
            }
        }

        public void SetState(WinFormsPictureBox stateIcon, WinFormsLabel stateLabel, State state)
        {
            switch (state)
            {
                // InProgress leaves the picture box as it was, so an icon from an earlier state
                // stays on screen.
                case State.InProgress:
                    stateLabel.ForeColor = SystemColor.OrangeRed;
                    stateLabel.Text = "In Progress";
                    stateLabel.Visible = true;
                    break;

                case State.Complete:
                    stateLabel.ForeColor = SystemColor.Green;
                    stateLabel.Text = "OK";
                    stateLabel.Visible = true;
                    stateIcon.Image = _goodIcon;
                    stateIcon.Visible = true;
                    break;

                case State.Failed:
                    stateLabel.ForeColor = SystemColor.Red;
                    stateLabel.Text = "Fail";
                    stateLabel.Visible = true;
                    stateIcon.Image = _badIcon;
                    stateIcon.Visible = true;
                    break;

                // None hides both controls and clears the image, so a later InProgress does not
                // show a stale icon.
                case State.None:
                    stateLabel.Visible = false;
                    stateIcon.Image = null;
                    stateIcon.Visible = false;
                    break;
            }
        }

        private DrawingBitmap _goodIcon;
        private DrawingBitmap _badIcon;
    }
}
