/*
 * Base for reading SimObjects paths out of a simulator's cfg file. Each subclass supplies the file
 * path, and GetSimObjectPaths reads the file line by line and collects the value of every line
 * that starts with SimObjectPaths.
 */
using System.Collections.Generic;
using System.IO;

using STB.Messages;
using STB.Utilities;

namespace FSObjects
{
    public abstract class MsStyleSimConfigFile
    {
        #region Abstract

        protected abstract string GetMsStyleSimConfigPath();

        #endregion

        #region Protected Interface

        protected List<string> GetSimObjectPaths()
        {
            List<string> result = new List<string>();

            string path = GetMsStyleSimConfigPath();
            StreamReader reader = null;
            try
            {
                if (TraceLog.isActive) TraceLog.Write("FSObjects.MsStyleSimConfigFile.GetSimObjectPaths: Opening file: " + path);
                reader = new StreamReader(path);
                string line = reader.ReadLine();
                while (line != null)
                {
                    // The match is case-sensitive and anchored at the start of the line. Example:
                    // "SimObjectPaths.0=SimObjects\Airplanes" yields "SimObjects\Airplanes", and
                    // only the text between the first and second '=' is kept.
                    if (line.StartsWith("SimObjectPaths"))
                    {
                        string[] split = line.Split('=');
                        if (TraceLog.isActive)
                        {
                            TraceLog.Write(
                                "FSObjects.MsStyleSimConfigFile.GetSimObjectPaths: Found SimObjects path " +
                                split[1]);
                        }
                        result.Add(split[1].Trim());
                    }
                    line = reader.ReadLine();
                }
            }
            finally
            {
                // The reader is closed even when opening or reading throws, and the exception
                // still reaches the caller.
                if (reader != null) reader.Close();
            }

            return result;
        }
        #endregion  // Protected Interface
    }
}
