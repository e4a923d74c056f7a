/*
 * Downloads the text at a fixed URL and returns its first line as the available version string.
 */
using System.IO;
using System.Net;

namespace STB.SharedComponents
{
    public class NetUpdate
    {
        private string _url;

        public string url
        {
            get
            {
                return _url;
            }
        }

        public NetUpdate(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Returns null when the response body is empty. Errors from OpenRead reach the caller, and
        /// the finally block closes the reader in both cases.
        /// </summary>
        public string GetAvailableVersion()
        {
            WebClient client = new WebClient();
            
            string version = null;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(client.OpenRead(_url));
                version = reader.ReadLine();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return version;
        }
    }
}
