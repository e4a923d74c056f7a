/*
 * Deploys the AI camera through a StbUt2DataClient connection instead of acting locally. The
 * constructor opens the client, and a failure to open surfaces as StbDisconnectException, so an
 * instance only exists with an opened client. Nothing is attempted before the simulator connects.
 * After it connects, the client is asked whether the camera is deployed and, if it is not, to
 * deploy it. The local path's warning and restart messages are reused, and no camera command
 * string is produced here.
 */
using System;

using STB.Utilities;
using STB.Simulator;
using STB.Messages;
using STB.DeployableObjects;

using System.Windows;

namespace STB.Board
{
    public class RemoteViewAiDeployer: IStbCameraDeployer
    {
        /// <summary>
        /// Set by OpenAgent during construction and used by DeployAfterFsConnected; CloseAgent sets
        /// it back to null.
        /// </summary>
        private StbUt2DataClient _client = null;

        public RemoteViewAiDeployer()
        {
            if (TraceLog.isActive) TraceLog.Write("> RemoteViewAiDeployer.ctor");
            OpenAgent();
            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.ctor");
        }

        public CameraDeployment.State DeployBeforeFsConnected()
        {
            if(TraceLog.isActive) TraceLog.Write(">< RemoteViewAiDeployer.DeployBeforeFsConnected.");
            // Returns Unknown without contacting the client; the check and the deployment happen
            // only in DeployAfterFsConnected.
            return CameraDeployment.State.Unknown;
        }

        public CameraDeployment.State DeployAfterFsConnected()
        {
            if (TraceLog.isActive) TraceLog.Write("> RemoteViewAiDeployer.DeployBeforeFsConnected");
            if (_client.IsViewAiCameraDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Already Deployed.");
                return CameraDeployment.State.Deployed;
            }
 
           string msg = null;
            // On failure the client fills msg with the reason, which is passed into the localized
            // warning; the dialog is skipped when the user has suppressed it.
            if (!_client.DeployViewAiCamera(ref msg))
            {
                string[] args = { msg }; 
                ViewAiDeployWarning warningDialog = new ViewAiDeployWarning(Language.GetNLSText(Language.STRING_KEYS.CANNOT_DEPLOY_AI_CAMERA, args));
                if(!warningDialog.IsSupressed())
                    warningDialog.ShowDialog();

                if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Failed to Deploy: " + msg);
                return CameraDeployment.State.NotDeployed;
            }

            // Inform the user the need to restart.
            string[] args1 = { FlightSimulator.GetSimulatorName() };
            string info = Language.GetNLSText(Language.STRING_KEYS.AI_CAMERA_DEPLOYED, args1);
            System.Windows.Forms.MessageBox.Show(info, "Super Traffic Board", System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);

            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Deployed.");
            return CameraDeployment.State.Deployed;
        }

        public string MakeAiCameraCommand()
        {
            // This deployer produces no camera command, so callers receive null.
            return null;
        }

        private void OpenAgent()
        {
            if (TraceLog.isActive) TraceLog.Write("> RemoteViewAiDeployer.OpenAgent");

            try
            {
                _client = new StbUt2DataClient();
                _client.Open();
            }
            catch (System.TimeoutException ex)
            {
                // A timeout gets its own localized message carrying the exception text and the
                // simulator name; any other failure is wrapped with the original exception kept as
                // the inner exception.
                string[] args = { ex.ToString(), FlightSimulator.GetSimulatorName() };
                throw new StbDisconnectException(Language.GetNLSText(Language.STRING_KEYS.STBDS_TIMEOUT, args));
            }
            catch (Exception ex)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", ex);
            }

            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.OpenAgent");
        }

        private void CloseAgent()
        {
            if (TraceLog.isActive) TraceLog.Write("> RemoteViewAiDeployer.CloseAgent");
            try
            {
                // A close failure is only traced, and _client becomes null whatever the outcome.
                _client.Close();
            }
            catch (Exception ex)
            {
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("RemoteViewAiDeployer.CloseAgent: Exception during client close: {0}", ex));
            }
            _client = null;
            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.CloseAgent");
        }

    }
}
