using STB.Utilities;
using STB.Simulator;
using STB.Messages;
using STB.DeployableObjects;

using System.Windows;

namespace STB.Board
{
    /// <summary>
    /// Outcome of a camera deployment attempt, shared by the local and remote deployers.
    /// </summary>
    public class CameraDeployment
    {
        // This class serves a holder for the State enum.
        public enum State
        {
            Deployed,
            NotDeployed,
            Unknown,
        }
    }


    /// <summary>
    /// A factory to create the local or remote camera deployers.
    /// </summary>
    public class ViewAiCameraFactory
    {
        static public IStbCameraDeployer Vend()
        {
            // The local deployer is used when FindSimConnect returns null; otherwise the work goes
            // through the data-server agent.
            if (FileHelper.FindSimConnect()==null)
                return new LocalViewAiDeployer();
            else
                return new RemoteViewAiDeployer();
        }
    }


    /// <summary>
    /// Deploys the AI camera either before or after the simulator connects.
    /// </summary>
    public interface IStbCameraDeployer
    {
        /// <summary>
        /// Callers must accept Unknown when a deployer cannot check the simulator before
        /// connecting.
        /// </summary>
        CameraDeployment.State DeployBeforeFsConnected();
        CameraDeployment.State DeployAfterFsConnected();
        string MakeAiCameraCommand();
    }
}
