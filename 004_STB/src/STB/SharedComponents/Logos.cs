/*
 * Holds the default logo path and the image extensions listed for logos; the property returns the
 * same shared array on every call.
 */
using System.Windows.Forms;

namespace STB.SharedComponents
{
    public class Logos
    {
        public const string DEFAULT_LOGO = @"Logos/SuperTrafficBoard.jpg";

        private static string[] _fileExtensions = { ".jpg", ".gif", ".png", ".bmp" };
        public static string[] fileExtensions
        {
            get {return _fileExtensions; }
        }
    }
}
