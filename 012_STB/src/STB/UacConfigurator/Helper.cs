using System;
using System.Text;

namespace STB.UacConfigurator
{
    public class Helper
    {
        public const int NULL_PORT = 0;

        /// <summary>
        /// Build a configuration string for a UAC elevated process to configure the STB exe config file.
        /// </summary>
        /// <param name="stbdsHost"></param>
        /// <param name="stbdsPort"></param>
        /// <param name="ut2Port"></param>
        /// <returns></returns>
        public static string BuildStbDeploymentString(string stbdsHost, int stbdsPort, int ut2Port)
        {
            // Values must not contain spaces, because each space-separated token becomes a
            // separate argument to Main.
            StringBuilder argBuilder = new StringBuilder();
            argBuilder.Append(StbUacConfigurator.CONFIG_FILE_KEY);
            argBuilder.Append("=");
            argBuilder.Append("StbExeConfig");
            argBuilder.Append(" ");

            argBuilder.Append(StbUacConfigurator.STBDS_HOST_KEY);
            argBuilder.Append("=");
            // Trim throws on a null stbdsHost.
            argBuilder.Append(stbdsHost.Trim());
            argBuilder.Append(" ");

            argBuilder.Append(StbUacConfigurator.STBDS_PORT_KEY);
            argBuilder.Append("=");
            // stbDsPort is always written, even when it is 0.
            argBuilder.Append(stbdsPort);
            argBuilder.Append(" ");

            // A zero ut2Port is left out, so the configurator keeps its -1 default. For example
            // ("localhost", 27010, 0) gives "ConfigFile=StbExeConfig stbDsHost=localhost
            // stbDsPort=27010 ".
            if (ut2Port != NULL_PORT)
            {
                argBuilder.Append(StbUacConfigurator.UT2_PORT_KEY);
                argBuilder.Append("=");
                argBuilder.Append(ut2Port);
                argBuilder.Append(" ");
            }
            // The trailing space is harmless when the string is split into arguments.
            return argBuilder.ToString();
        }

        /// <summary>
        /// Build a configuration string for a UAC elevated process to configure the UT2 exe config file.
        /// </summary>
        /// <param name="ut2HotKey"></param>
        /// <param name="stbHost"></param>
        /// <param name="ut2Port"></param>
        /// <returns></returns>
        public static string BuildUt2DeploymentString(string ut2HotKey, string stbHost, int ut2Port)
        {
            StringBuilder argBuilder = new StringBuilder();
            argBuilder.Append(StbUacConfigurator.CONFIG_FILE_KEY);
            argBuilder.Append("=");
            argBuilder.Append("Ut2ExeConfig");
            argBuilder.Append(" ");

            argBuilder.Append(StbUacConfigurator.UT2_HOT_KEY_KEY);
            argBuilder.Append("=");
            // Trim throws on a null hotkey.
            argBuilder.Append(ut2HotKey.Trim());
            argBuilder.Append(" ");

            argBuilder.Append(StbUacConfigurator.STB_HOST_KEY);
            argBuilder.Append("=");
            // stbHost is not trimmed, so stray spaces would split the argument.
            argBuilder.Append(stbHost);
            argBuilder.Append(" ");

            argBuilder.Append(StbUacConfigurator.UT2_PORT_KEY);
            argBuilder.Append("=");
            // The port is always written here, unlike in the STB string.
            argBuilder.Append(ut2Port);
            argBuilder.Append(" ");

            return argBuilder.ToString();
        }
    }
}
