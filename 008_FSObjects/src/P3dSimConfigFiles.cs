/*
 * Lists the SimObjects paths for Prepar3D. It prefers the simobjects.cfg file that P3dFileHelper
 * locates and collects every Path= value from it. When that file does not exist, it falls back to
 * the SimObjectPaths lines of prepar3d.cfg in the app data folder, parsed by the base class.
 */
using System.Collections.Generic;
using System.IO;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
    public class P3dSimConfigFiles : MsStyleSimConfigFile, ISimObjectPaths
    {
        public List<string> GetAiPaths()
        {
            // The cast requires FileHelper.Instance to be a P3dFileHelper; any other helper throws
            // an InvalidCastException here.
            string path = ((P3dFileHelper)FileHelper.Instance).GetSimObjectsCfgPath();
            if (File.Exists(path)) return ReadSimObjectsCfg(path);
            return GetSimObjectPaths();
        }
        #region Abstract

        protected override string GetMsStyleSimConfigPath()
        {
            return Path.Combine(FileHelper.Instance.GetSimAppDataFolder(), "prepar3d.cfg");
        }

        #endregion

        #region Private Interface

        /// <summary>
        /// Same line scan as the base class, but it keys on "Path=" instead, so an indented or
        /// differently cased line is skipped.
        /// </summary>
        private List<string> ReadSimObjectsCfg(string path)
        {
            List<string> result = new List<string>();
            StreamReader reader = null;
            try
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("FSObjects.P3dSimConfigFiles.ReadSimObjectsCfg: Opening " + path);
                }
                reader = new StreamReader(path);
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (line.StartsWith("Path="))
                    {
                        string[] split = line.Split('=');
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write("FSObjects.P3dSimObjectPaths.ReadSimObjectsCfg: Found SimObjects path " +
                                           split[1]);
                        }
                        // Only the text between the first and second '=' is kept, trimmed of
                        // surrounding whitespace.
                        result.Add(split[1].Trim());
                    }
                    line = reader.ReadLine();
                }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return result;
        }
        #endregion  // Private Interface

        #region Public Interface

        public override string ToString()
        {
            return "FSObjects.P3dSimObjectPaths";
        }
        #endregion  // Public Interface
    }
}
