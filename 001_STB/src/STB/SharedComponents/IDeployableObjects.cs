namespace STB.SharedComponents
{
    /// <summary>
    /// Interface used by the UI to determine if a flight simulator is deployed.
    /// </summary>
    public interface IDeployableObjects
    {
        /// <summary>
        /// Implementations should return false whenever IsDeployable fails.
        /// </summary>
        bool IsDeployed();
        bool IsDeployable( ref string errorMsg );
        /// <summary>
        /// True can be returned even when the change was handed to an elevated process.
        /// </summary>
        bool Deploy( ref string errorMsg );
        void Remove();
        bool requiresElevation();
        DeployableObjects.Tristate IsCorrectVersion();
    }

}
