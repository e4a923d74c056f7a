using System;
using STB.SharedComponents;
using System.Windows.Forms;

namespace Traffic_Board
{
    public class CameraDeployment
    {
        public enum State
        {
            Deployed,
            NotDeployed,
            Unknown
        }

    }

    public class ViewAiCameraFactory
    {
        /// <summary>
        /// Vends a class that can handle the context the user is working in.  There are two cases.
        /// Either Traffic Board deploys the camera configuration itself, or it needs to ask the
        /// data server to do the work.
        /// </summary>
        /// <returns></returns>
        public static IStbCameraDeployer Vend()
        {
           // A null result from FileHelper.FindSimConnect selects the in-process deployer; any
           // non-null result routes the work through the data server instead.
           if (FileHelper.FindSimConnect() == null)
           {
               return new LocalViewAiDeployer();
           }

           return new RemoteViewAiDeployer();
        }
    }

    /// <summary>
    /// Manages deployment of the ViewAi camera configuration when Traffic Board is sharing the
    /// address space of the sim.
    /// </summary>
    public class LocalViewAiDeployer : FsCameraDeployer, IStbCameraDeployer
    {
        public CameraDeployment.State DeployBeforeFsConnected()
        {
            if (TraceLog.isActive) TraceLog.Write("> LocalViewAiDeployer.DeployBeforeFsConnected");
            // An existing deployment returns Deployed without showing any dialog, so repeated
            // calls stay silent once the configuration is in place.
            if (IsDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Already Deployed.");
                return CameraDeployment.State.Deployed;
            }

            string errorDetails = null;
            // Deploy fills errorDetails only on failure; it is passed into the warning text as its
            // single argument.
            if (!Deploy(ref errorDetails))
            {
                string[] arg = {errorDetails};
                ViewAiDeployWarning warning = new ViewAiDeployWarning(Language.GetNLSText(Language.STRING_KEYS.LocalViewAiDeployer_RetryViewAi, arg));
                // The user may silence this warning; NotDeployed is still returned whether or not
                // it is shown.
                if (!warning.IsSupressed()) warning.ShowDialog();
                if (TraceLog.isActive) TraceLog.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Failed to Deploy: " + errorDetails);
                return CameraDeployment.State.NotDeployed;
            }

            string[] msgArgs = {FlightSimulator.GetSimulatorName() };
            string msg = Language.GetNLSText(Language.STRING_KEYS.ViewAiCameraDeployer_REQUIRED, msgArgs);
            // This notice appears only after a fresh deployment and blocks until dismissed, since
            // the configuration was just written.
            MessageBox.Show(msg, "Super Traffic Board", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (TraceLog.isActive) TraceLog.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Deployed.");
            return CameraDeployment.State.Deployed;
        }

        public CameraDeployment.State DeployAfterFsConnected()
        {
            if (TraceLog.isActive) TraceLog.Write(">< LocalViewAiDeployer.DeployAfterFsConnected.");
            // Locally the sim's state can be checked at any time, so deploying after connection is
            // the same operation as deploying before it.
            return DeployBeforeFsConnected();
        }

        // Implement the external version of the base class. Used by the local system.
        string IStbCameraDeployer.MakeAiCameraCommand()
        {
            return MakeAiCameraCommand();
        }
    }

    /// <summary>
    /// Manages deployment of the ViewAi camera when Traffic Board is communicating with a remote address space.
    /// </summary>
    public class RemoteViewAiDeployer : IStbCameraDeployer
    {
        public RemoteViewAiDeployer()
        {
            OpenAgent();
        }

        public CameraDeployment.State DeployBeforeFsConnected()
        {
            // Before the data server is connected to the sim, it is not known whether the camera can be
            // deployed, so report that the state is still unknown.
            if (TraceLog.isActive) TraceLog.Write(">< RemoteViewAiDeployer.DeployBeforeFsConnected.");
            // Returns Unknown rather than NotDeployed so the caller can ask again through
            // DeployAfterFsConnected once the data server has reached the sim.
            return CameraDeployment.State.Unknown;
        }

        public CameraDeployment.State DeployAfterFsConnected()
        {
            if (TraceLog.isActive) TraceLog.Write("> RemoteViewAiDeployer.DeployBeforeFsConnected");
            // This check needs the connection opened in the constructor; if OpenAgent threw, no
            // instance exists, so _client is set by the time this runs unless CloseAgent has
            // cleared it.
            if (_client.IsViewAiCameraDeployed())
            {
                if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Already Deployed.");
                return CameraDeployment.State.Deployed;
            }

            string errorDetails = null;
            // The server reports failure details through errorDetails, which feed the same retry
            // warning text used by the local deployer.
            if (!_client.DeployViewAiCamera(ref errorDetails))
            {
                string[] arg = { errorDetails };
                ViewAiDeployWarning warning = new ViewAiDeployWarning(Language.GetNLSText(Language.STRING_KEYS.LocalViewAiDeployer_RetryViewAi, arg));
                if (!warning.IsSupressed()) warning.ShowDialog();
                if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Failed to Deploy: " + errorDetails);
                return CameraDeployment.State.NotDeployed;
            }

            string[] msgArgs = { FlightSimulator.GetSimulatorName() };
            string msg = Language.GetNLSText(Language.STRING_KEYS.ViewAiCameraDeployer_REQUIRED, msgArgs);
            MessageBox.Show(msg, "Super Traffic Board", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Deployed.");
            return CameraDeployment.State.Deployed;
        }

        /// <summary>
        /// Relevent only for containerized situation
        /// </summary>
        /// <returns></returns>
        public string MakeAiCameraCommand()
        {
            // There is no command to build when the data server does the deployment, so callers
            // must handle a null result.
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
            catch (TimeoutException ex)
            {
                string [] arg = new [] { ex.ToString(), FlightSimulator.GetSimulatorName() };
                throw new StbDisconnectException(Language.GetNLSText(Language.STRING_KEYS.STB_DATA_TIMEOUT_EXCEPTION, arg));
            }
            catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }
            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.OpenAgent");
        }

        private void CloseAgent()
        {
            if (TraceLog.isActive) TraceLog.Write("> RemoteViewAiDeployer.CloseAgent");
            try
            {
                _client.Close();
            }
            catch (Exception e)
            {
                if (TraceLog.isActive) TraceLog.Write(string.Format("RemoteViewAiDeployer.CloseAgent: Exception during client close: {0}", e));
            }
            _client = null;
            if (TraceLog.isActive) TraceLog.Write("< RemoteViewAiDeployer.CloseAgent");
        }

        private StbUt2DataClient _client;
    }
}
