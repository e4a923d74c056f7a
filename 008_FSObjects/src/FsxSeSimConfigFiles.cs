/*
 * Finds the SimObjects paths for FSX Steam Edition by reading fsx_se.cfg in the simulator's app
 * data folder, or fsx.cfg there when fsx_se.cfg is absent.
 */
using System.Collections.Generic;

using STB.Utilities;

namespace FSObjects
{
    public class FsxSeSimConfigFiles : MsStyleSimConfigFile, ISimObjectPaths
    {
        public List<string> GetAiPaths()
        {
            return GetSimObjectPaths();
        }

        protected override string GetMsStyleSimConfigPath()
        {
            FileHelper helper = FileHelper.Instance;
            string path = System.IO.Path.Combine(helper.GetSimAppDataFolder(), "fsx_se.cfg");
            if (System.IO.File.Exists(path)) return path;
            // The fallback path is returned without checking that it exists, so a missing fsx.cfg
            // shows up as an exception when the base class opens it.
            path = System.IO.Path.Combine(helper.GetSimAppDataFolder(), "fsx.cfg");
            return path;
        }

        public override string ToString()
        {
            return "FSObjects.FsxSeSimObjectPaths";
        }
    }
}
