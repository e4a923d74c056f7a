/*
 * Declares camera deployment before and after the FS connection, each returning a
 * CameraDeployment.State, plus building an AI camera command string.
 */
using System.Timers;
using System.Windows.Forms;
using System.ServiceModel;

using Utilities;
using FSObjects; 
using STB.SharedComponents;
using Messages;
using DeployableObjects;

namespace Traffic_Board
{
    public interface IStbCameraDeployer
    {
        CameraDeployment.State DeployBeforeFsConnected();
        CameraDeployment.State DeployAfterFsConnected();
        string MakeAiCameraCommand();
    }

}
