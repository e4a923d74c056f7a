/*
 * Downloads the resource at the URL given at construction and returns its first line as the
 * available version. Returns null when the resource is empty. Exceptions from opening the URL
 * reach the caller.
 */
using System.IO;
using System.Net;

namespace STB.Utilities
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

		public string GetAvailableVersion()
		{
			WebClient client = new WebClient();

			string line1 = null;
			StreamReader rdr = null;
			Stream strm = null;
			try
			{
				strm = client.OpenRead(_url);
				rdr = new StreamReader(strm);
				line1 = rdr.ReadLine();
			}
			finally
			{
				if (rdr != null) { rdr.Close(); }
			}
			return line1;
		}
	}
}
