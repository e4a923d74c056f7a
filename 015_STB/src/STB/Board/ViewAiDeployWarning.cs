/*
 * A warning dialog for a failed AI camera deployment, whose suppression flag is the
 * ViewAiDeploy_Warning setting; SaveSettings stores the given state and persists it at once.
 */
using System;
using System.Windows.Forms;
using STB.Utilities;

namespace STB.Board
{
    public class ViewAiDeployWarning: WarningDialogue
    {
        public ViewAiDeployWarning(String reason): base(reason)
        {
        }

        public override bool IsSupressed()
        {
            return Properties.Settings.Default.ViewAiDeploy_Warning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            Properties.Settings.Default.ViewAiDeploy_Warning = warningControlState;
            Properties.Settings.Default.Save();
        }
    }
}
