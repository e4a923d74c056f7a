/*
 * Points the shared config parsing at fsx.cfg in the simulator's app data folder to list the
 * SimObjects paths for FSX.
 */
using System.Collections.Generic;
using System.IO;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
    public class FsxSimConfigFiles : MsStyleSimConfigFile, ISimObjectPaths
    {
        public List<string> GetAiPaths()
        {
            return GetSimObjectPaths();
        }

        protected override string GetMsStyleSimConfigPath()
        {
            return Path.Combine(FileHelper.Instance.GetSimAppDataFolder(), "fsx.cfg");
        }

        public override string ToString()
        {
            return "FSObjects.FsxSimObjectPaths";
        }
    }
}
