/*
 * A warning dialogue that can be suppressed, taking its reason text from the caller. It keeps the
 * suppression choice in the ViewAiDeploy_Warning application setting and saves it as soon as it
 * changes.
 */
using STB.SharedComponents;
using Traffic_Board.Properties;

namespace Traffic_Board
{
    public class ViewAiDeployWarning : WarningDialogue
    {
        public ViewAiDeployWarning(string reason)
            : base(reason)
        {
        }

        public override bool IsSupressed()
        {
	        return Settings.Default.ViewAiDeploy_Warning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            Settings.Default.ViewAiDeploy_Warning = warningControlState;
            Settings.Default.Save();
        }
    }
}
