using System;
using STB.Utilities;

namespace StbDataTransport
{
    /// <summary>
    /// The data server's settings file: StbDataServer.ini in its data folder, else TrafficBoard.ini.
    /// The base reads the stanzas the data server uses ([Trace], [Trace Flush], [UT2 AI Supported]);
    /// any other stanza is ignored.
    /// </summary>
    public class StbDsConfigFile : ConfigurationFile
    {
        static StbDsConfigFile() { }

        private StbDsConfigFile() { }

        private static readonly StbDsConfigFile instance = new StbDsConfigFile();

        public static StbDsConfigFile Instance
        {
            get
            {
                return instance;
            }
        }

        protected override void ProcessStanza(string stanza, string value)
        {
        }
    }
}
