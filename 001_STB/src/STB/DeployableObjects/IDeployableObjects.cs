/*
 * Declares the contract each deployer implements: report state, check preconditions, install,
 * remove, and declare elevation needs.
 */
namespace STB.DeployableObjects
{
    public interface IDeployableObjects
    {
        bool IsDeployed();
        bool IsDeployable(ref string errorMsg);
        bool Deploy(ref string errorMsg);
        void Remove();

        bool requiresElevation();
    }


}
