/*
 * Builds the single argument strings read by the configurator's Main. Each string is a run of
 * space-separated key=value tokens, led by a ConfigFile token that chooses which executable's
 * configuration to update. The keys are StbUacConfigurator's constants, so the builder and the
 * parser agree.
 */
using System;
using System.Linq;
using System.Text;

namespace STB.UAC
{
    public class Helper
    {
        public const int NULL_PORT = 0;
        public static string BuildStbDeploymentString( string stbdsHost, int stbdsPort, int ut2Port )
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(StbUacConfigurator.CONFIG_FILE_KEY);
            builder.Append("=");
            builder.Append(StbUacConfigurator.STB_EXE_CONFIG_VALUE);
            builder.Append(" ");

            builder.Append(StbUacConfigurator.STBDS_HOST_KEY);
            builder.Append("=");
            builder.Append(stbdsHost.Trim());
            builder.Append(" ");

            builder.Append(StbUacConfigurator.STBDS_PORT_KEY);
            builder.Append("=");
            builder.Append(stbdsPort);
            builder.Append(" ");

            // A port of zero means no UT2 port was given, so the ut2Port token is left out; for
            // example (" host ", 5000, 0) yields "ConfigFile=StbExeConfig stbDsHost=host
            // stbDsPort=5000 " with its trailing space.
            if (ut2Port != NULL_PORT)
            {
                builder.Append(StbUacConfigurator.UT2_PORT_KEY);
                builder.Append("=");
                builder.Append(ut2Port);
                builder.Append(" ");
            }
            return builder.ToString();
        }
        public static string BuildUt2DeploymentString( string ut2HotKey, string stbHost, int ut2Port )
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(StbUacConfigurator.CONFIG_FILE_KEY);
            builder.Append("=");
            builder.Append(StbUacConfigurator.UT2_EXE_CONFIG_VALUE);
            builder.Append(" ");

            // The hot key is trimmed, and all three tokens are always written, even with a zero
            // port.
            builder.Append(StbUacConfigurator.UT2_HOT_KEY_KEY);
            builder.Append("=");
            builder.Append(ut2HotKey.Trim());
            builder.Append(" ");

            builder.Append(StbUacConfigurator.STB_HOST_KEY);
            builder.Append("=");
            builder.Append(stbHost);
            builder.Append(" ");

            builder.Append(StbUacConfigurator.UT2_PORT_KEY);
            builder.Append("=");
            builder.Append(ut2Port);
            builder.Append(" ");

            return builder.ToString();
        }
    }
}
