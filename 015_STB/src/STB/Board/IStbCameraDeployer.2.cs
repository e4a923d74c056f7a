namespace STB.Board {
    /// <summary>
    /// Deploys the AI camera either before or after the simulator connects.
    /// </summary>
    public interface IStbCameraDeployer {
        CameraDeployment.State DeployBeforeFsConnected();

        CameraDeployment.State DeployAfterFsConnected();

        string MakeAiCameraCommand();
    }
}
