/*
 * Deploys the AI camera locally, through the deployment inherited from FsCameraDeployer, and
 * reports the outcome as a CameraDeployment.State. DeployBeforeFsConnected does the work. It
 * returns Deployed at once when the inherited check finds the camera present. Otherwise it tries
 * to deploy, showing a suppressible warning on failure or a restart notice on success.
 * DeployAfterFsConnected runs the same path, so the timing of the simulator connection makes no
 * difference here.
 */
using STB.Utilities;
using STB.Simulator;
using STB.Messages;
using STB.DeployableObjects;


namespace STB.Board
{
    /// <summary>
    /// When no depoyment agent exists, install a camera and command into ai.cfg
    /// </summary>
    public class LocalViewAiDeployer : FsCameraDeployer, IStbCameraDeployer
    {
        public LocalViewAiDeployer()
        {
            if (TraceLog.isActive) TraceLog.Write(">< LocalViewAiDeployer.ctor");
        }

        public CameraDeployment.State DeployBeforeFsConnected()
        {
            if (TraceLog.isActive) TraceLog.Write("> LocalViewAiDeployer.DeployBeforeFsConnected");
            // Short-circuits, so an existing deployment is not redone and no dialog appears.
            if (IsDeployed())
            {
                if(TraceLog.isActive) TraceLog.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Already Deployed.");
                return CameraDeployment.State.Deployed;
            }

            string msg = null;
            // Deploy fills msg with the failure reason, which becomes the argument of the
            // localized warning text.
            if (!Deploy(ref msg))
            {
                string[] args = { msg };
                ViewAiDeployWarning warningDialog = new ViewAiDeployWarning(Language.GetNLSText(Language.STRING_KEYS.CANNOT_DEPLOY_AI_CAMERA, args));
                if (!warningDialog.IsSupressed())
                    warningDialog.ShowDialog();

                if(TraceLog.isActive) TraceLog.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Failed to Deploy: " + msg);
                return CameraDeployment.State.NotDeployed;
            }

            // Inform the user the need to restart
            string[] args1 = { FlightSimulator.GetSimulatorName() };
            string info = Language.GetNLSText(Language.STRING_KEYS.AI_CAMERA_DEPLOYED, args1);
            System.Windows.Forms.MessageBox.Show(info, "Super Traffic Board", System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);

            if(TraceLog.isActive) TraceLog.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Deployed.");
            return CameraDeployment.State.Deployed;
        }

        public CameraDeployment.State DeployAfterFsConnected()
        {
            if (TraceLog.isActive) TraceLog.Write(">< LocalViewAiDeployer.DeployAfterFsConnected.");
            return DeployBeforeFsConnected();
        }

        /// <summary>
        /// An explicit interface implementation that forwards to the inherited method, so callers
        /// holding an IStbCameraDeployer get the base class's command.
        /// </summary>
        string IStbCameraDeployer.MakeAiCameraCommand()
        {
            return base.MakeAiCameraCommand();
        }
    }
}
