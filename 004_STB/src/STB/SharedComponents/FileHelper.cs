using System;
using System.Data;
using System.IO;			// StreamReader and etc.
using System.Reflection;	// Assembly
using System.Xml;
using System.Diagnostics;   // TraceLog
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;	// Serialisation of AIMScript/Logo file info
using System.Text;                  // StringBuilder
using Microsoft.Win32;  // RegistryKey

using STB.Models.Settings;          // RegistryFactory
using STB.SharedComponents.Resource;    // Resources

namespace STB.SharedComponents
{
    /// <summary>
    /// FileHelper class.
    /// </summary>
    public abstract class FileHelper
    {
        /// <summary>
        /// Name of the application data folder used by STB.
        /// </summary>
        public const string STB_FOLDER = "SuperTrafficBoard";
        public const string COMPILATION_COMPLETE_MARKER = "CompilationComplete.bin";

        // Note stbDS has Its own copy. Put shared values here.
        protected const string STB_APPLICATION_NAME = "SuperTrafficBoard3";
        protected const string STB_DS_APPLICATION_NAME = "STB Data Server";

        private const string NON_TRAFFIC_FILE_LIST = "NonTrafficFiles.bin";

        public const char TEXT_FIELD_DELIMITER = ',';
        public const char COMMENT_SYMBOL = '#';
        public const string LOCAL_HOST = "localhost";

        #region Constants
        /// <summary>
        /// ApplicationType is either STB or STB Data Server.
        /// </summary>
        /// <remarks>Which application are we running in ?</remarks>
        // ReSharper disable UnusedMember.Global
		public enum ApplicationType {STB, STBDS};
        // ReSharper restore UnusedMember.Global

        private const string simConnectFile = "SimConnect.cfg";
        public const string UT2_RUN_TIME = "UltimateTraffic2.exe";			// Install detection
        protected const string BACKUP_FOLDER = "stb_backups";
        #endregion
        #region Fields

        /// <summary>
        /// Set once by the static constructor from FileHelperFactory, so every caller shares the
        /// simulator-specific subclass it returns.
        /// </summary>
        private static readonly FileHelper instance;
        protected string _stbAppDataFolder;
        protected string _simSpecificStbAppDataFolder;

        #endregion

        #region Abstract Methods

        public abstract string GetSimAppDataFolder();
        protected abstract string GetSimMyDocumentsToken();
        public abstract string GetSceneryLibraryPath();
        /// <summary>
        /// With V3, the files are customised for different simulators in 
        /// the separate directories typically:
        /// 
        /// Documents and Settings/USERNAME/Application Data/FSX/SuperTrafficBoard
        /// </summary>
        protected abstract string MakeSimSpecificStbAppDataPath();
        protected abstract void CopyToSimSpecific();
        public abstract string GetDllConfigPath();
        public abstract string GetConfigBackupPath();
        public abstract string GetExeConfigPath();
        protected abstract string GetSimInstallPathFromRegistry();
        protected abstract string GetSimSpecificStbAppDataFolder();
        protected abstract string GetSimSpecificStbDsAppDataFolder();

        #endregion
        #region Construction and setup

        /// <summary>
        /// Create a singleton instance of the right type of FileHelper for the simulator
        /// we're using.
        /// </summary>
        /// <remarks>Instance constructors delegated to FileHelperFactory.</remarks>
        static FileHelper()
        {
            // Runs before first use of any FileHelper member; if the factory throws, the type
            // cannot be used for the rest of the process.
            instance = FileHelperFactory.Vend();
        }

        /// <summary>
        /// Enforced singleton create using FileHelperFactory.
        /// </summary>
        protected FileHelper()
        {
            // Initialise calls abstract methods from the base constructor, so subclass overrides
            // run before the subclass's own constructor body and must not rely on its fields.
            Initialise();
        }


        /// <summary>
        /// Singleton access method.
        /// </summary>
        public static FileHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Initialisation for constructor.
        /// </summary>
        private void Initialise()
        {
            // Trimming one folder from UserAppDataPath drops the version folder, leaving the
            // product folder shared by all versions.
            _stbAppDataFolder = TrimFolders(Application.UserAppDataPath, 1);
            _simSpecificStbAppDataFolder = MakeSimSpecificStbAppDataPath();

            // Files are copied only when the simulator-specific folder is first created, so later
            // changes in the shared folder are not copied again.
            if (!Directory.Exists(_simSpecificStbAppDataFolder))
            {
                Directory.CreateDirectory(_simSpecificStbAppDataFolder);

                // first time, copy files from _stbAppDataFolder folder.
                string[] files = Directory.GetFiles(_stbAppDataFolder);
                if (files.Length > 0)
                {
                    CopyToSimSpecific();
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Is the simulator installed ? Uses registry value added by the simulator
        /// installer.
        /// </summary>
        public bool IsSimInstalled()
        {
            string simInstallPath = GetSimInstallPath();
            bool fExists = Directory.Exists( simInstallPath );
            return fExists;
        }

        /// <summary>
        /// Filepath of temporary config file.
        /// </summary>
        /// <param name="token">Command that called this function.</param>
        /// <returns></returns>
        /// <remarks>May not be made redundent, when config install 
        /// happens some time after the install script runs. In that case,
        /// the SimpleConfig will look for the temporary file and install 
        /// that, deleting it afterwards.</remarks>
        public string GetConfigTempPath(string token)
        {

            // Example: token "Install" gives "<sim app data>\Install_stb_tmp.xml".
            string tmpConfigPath = string.Format("{0}\\{1}_stb_tmp.xml", GetSimAppDataFolder(), token);
            return tmpConfigPath;
        }
        #region Helper Methods

        public string getUt2SimFile(string file)
        {
            // GetSimInstallPath returns a path ending in a separator, so the folder name is joined
            // without adding one; a null install path yields a path starting at "Flight One
            // Software".
            string str = string.Format("{0}Flight One Software\\Ultimate Traffic 2\\{1}", GetSimInstallPath(), file);
            return str;
        }



        public static string UnitTest()
        {
            string localResult;

            // The expected path depends on the machine name, so this check only passes on the two
            // machines whose simulator paths are written here.
            if (System.Environment.MachineName.Equals("DEVBOX01"))
            {
                localResult = "F:\\DevSim\\FSX";
            }
            else
            {
                localResult = "E:\\Program Files (x86)\\Microsoft Games\\Microsoft Flight Simulator X";
            }
            localResult += "\\Flight One Software\\Ultimate Traffic 2\\myfile";


            string testResult = FileHelperFactory.Vend().getUt2SimFile("myfile");

            if (testResult == localResult)
            {
                // A null result means the check passed; otherwise the message describes the
                // mismatch.
                return null;
            }

            return string.Format( "FileHelper.UnitTest() Failed on getUt2SimFile().  Expected '{0}', Received '{1}'", localResult, testResult);
        }
        /// <summary>
        /// Deletes files from application data folder.
        /// </summary>
        /// <param name="pattern">pattern supplied by the caller.</param>
        public void DeleteStbAppDataFiles(string pattern)
        {
            // Only top-level files matching the pattern are deleted; subfolders are left alone.
            string[] files = Directory.GetFiles(_simSpecificStbAppDataFolder, pattern);

            foreach (string file in files)
            {
                File.Delete(file);
            }
            return;
        }

        /// <summary>
        /// Get string appdata folder path for Ultimate Traffic 2
        /// </summary>
        public static string GetUt2AppDataFolder()
        {
            string ut2AppDataFolder = string.Format("{0}Flight One Software\\Ultimate Traffic 2\\", GetAppDataRootPath());
            return ut2AppDataFolder;
        }

        /// <summary>
        /// Get string appdata folder path for V2
        /// </summary>
        public static string GetV2AppDataFolder()
        {
            return string.Format( "{0}PelroRo\\SuperTrafficBoard", GetAppDataRootPath() );
        }

        #endregion
        #region Registry Methods

        /// <summary>
        /// Get a registry value given a key and subkey.
        /// </summary>
        public static string GetRegistryValue(RegistryKey key, string subKey)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write( string.Format( "> FileHelper.GetRegistryValue() key:{0}, subKey:{1}", key.ToString(), subKey ) );
            }

            string result;
            try
            {
                // A value stored as another registry type makes this cast throw
                // InvalidCastException, which is not caught here.
                result = (string)key.GetValue(subKey, null);
                if (result == null)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("< FileHelper.GetRegistryValue: Key or SubKey does not exist.");
                    }
                    return null;
                }

                // Removes trailing null characters that some installers store inside the string
                // value.
                result = result.Trim('\0');		// 2.8.6

                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< FileHelper.GetRegistryValue: Read {0}", result));
                }
            }
            catch (UnauthorizedAccessException e)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< FileHelper.GetRegistryValue: Could not access {1}/{2}, UAC?\n\n{0}", e.ToString(), key, subKey));
                }
                return null;
            }
            return result;
        }

        public string GetSimInstallPath()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FileHelper.GetSimInstallPath");
            }

            string path = GetSimInstallPathFromRegistry();

            if (path == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FileHelper.GetSimInstallPath(): Returning null, the Installation Path could not be obtained from the registry.");
                }
                return null;
            }

            // A registry path that no longer exists on disk is treated the same as a missing
            // registry value.
            if (!Directory.Exists(path))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FileHelper.GetSimInstallPath(): Returning null, the Installation Path does not exist.");
                }
                return null;
            }

            // Adding the separator here lets callers append file names directly.
            AddLastSeparator(ref path);

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< FileHelper.GetSimInstallPath() Returning: {0}", path));
            }
            return path;
        }

        #endregion

        #region Utility methods

        public static void AddLastSeparator(ref string path)
        {
            // Trim returns a new string that is discarded, so whitespace stays; an empty path
            // makes the index below throw.
            path.Trim();
            if (path[path.Length - 1] != Path.DirectorySeparatorChar)
            {
                path += Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Get the exe folder with 4 reductions. On dev machine, gives folder
        /// where project folder is stored, so don't try this in Win32.
        /// </summary>
        /// <returns></returns>
        protected static string GetAppDataRootPath()
        {
            // Trims three folders off UserAppDataPath, removing the version, product and company
            // folders to reach the user's application data root.
            return TrimFolders(Application.UserAppDataPath, 3);
        }
        /// <summary>
        /// Solution to two problems. GetSharedAppDataRootPath() and the reduction
        /// by three occurs in GetAppDataRootPath() which is designed for dev environment.
        /// </summary>
        /// <returns></returns>
        protected static string GetSharedAppDataRootPath()
        {
            return TrimFolders(Application.CommonAppDataPath, 3);
        }


        /// <summary>
        /// Trim the end off a directory path by the specified number folders.
        /// </summary>
        /// <param name="path">String containing the path.</param>
        /// <param name="folderCount">Number of folders to trim from the end of the path.</param>
        /// <returns>New string end of the path removed.</returns>
        public static string TrimFolders(string path, uint folderCount)
        {
            int separatorCount = 0;
            int length = 0;

            // The loop stops before index 0, so a separator at the start is never counted. If
            // fewer separators than folderCount are found, length stays 0 and an empty string is
            // returned. Example: "C:\A\B\C" with count 2 gives "C:\A\".
            for (int i = path.Length - 1; i > 0; i--)	// 2.2b7  2.8.13 and fixed 2 char until (not 1)
            {
                if (path[i] == Path.DirectorySeparatorChar)
                {
                    separatorCount++;
                    if (separatorCount == folderCount)
                    {
                        length = i + 1;
                        break;
                    }
                }
            }
            return path.Substring(0, length);
        }

        public static void CopyDirectory(string Src, string Dst)
        {
            // Add Directory Seperator to destination
            if ( Dst[ Dst.Length - 1 ] != Path.DirectorySeparatorChar)
            {
                Dst = Dst + Path.DirectorySeparatorChar;
            }

            if (!Directory.Exists(Dst))
            {
                Directory.CreateDirectory(Dst);
            }

            string[] Files = Directory.GetFileSystemEntries(Src);

            foreach (string Element in Files)
            {
                // Must be a directory
                if (Directory.Exists(Element))
                {
                    // Recurses into subfolders, so the whole tree is copied; existing files are
                    // overwritten.
                    CopyDirectory(Element, Dst + Path.GetFileName(Element));
                }
                else
                {
                    // Else must be a file
                    File.Copy(Element, Dst + Path.GetFileName(Element), true);
                }

            }
        }

        public static string MakeBackupFileName(string prefix, string suffix)
        {
            StringBuilder sb = new StringBuilder();

            DateTime dt = System.DateTime.Now;

            if (prefix != null)
            {
                sb.Append(prefix);
            }

            // Example: prefix "fsx.cfg", suffix "bak" at 5 Mar, 09:07:03 gives
            // "fsx.cfg.SuperTrafficBoard.20XX0305-090703.bak" in the local time zone, so names
            // sort by time.
            sb.Append(".SuperTrafficBoard.");
            sb.Append(dt.Year);
            sb.Append(AddLeadingZero(dt.Month));
            sb.Append(AddLeadingZero(dt.Day));
            sb.Append("-");
            sb.Append(AddLeadingZero(dt.Hour));
            sb.Append(AddLeadingZero(dt.Minute));
            sb.Append(AddLeadingZero(dt.Second));
            if (suffix != null)
            {
                sb.Append(".");
                sb.Append(suffix);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Pads one digit values to two characters; negative values are returned unpadded.
        /// </summary>
        public static string AddLeadingZero(int value)
        {
            if (value < 10)
            {
                return string.Format("0{0}", value);
            }
            else
            {
                return value.ToString();
            }
        }

        public static string FindImageFile(string pathStem)
        {
            // Extensions are tried in the order of Logos.fileExtensions and the first existing
            // file wins.
            for (int k = 0; k < Logos.fileExtensions.Length; k++)
            {
                string test = string.Format("{0}{1}", pathStem, Logos.fileExtensions[k]);		// 2.8.13
                if (File.Exists(test))
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("FindImageFile: Found logo {0}", test));
                    }
                    return test;
                }
                else
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(string.Format("FindImageFile: Logo {0} not found.", test));
                    }
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Path to stb module data file. This assumes all STB files are stored
        /// in one directory, so no need to specify the directory in each
        /// file read and write.
        /// </summary>
        /// <param name="file">local name of the file.</param>
        public string GetStbAppDataFile(string file)
        {
            // _simSpecificStbAppDataFolder is assumed to end in a separator, as the name is joined
            // without one.
            return string.Format("{0}{1}", _simSpecificStbAppDataFolder, file);
        }

        /// <summary>
        /// Path to simulator application data file.
        /// </summary>
        /// <remarks>
        /// Where is it ? In the install path from the registry, 
        /// so let's ask the registry.
        /// </remarks>
        /// <returns>path to sim file, which may not exist.</returns>
        /// <param name="file">file name witout directory.</param>
        public string GetSimFile(string file)
        {
            string installPath = GetSimInstallPath();

            if (installPath == null)
            {
                // Unlike GetSimInstallPath, this throws rather than returning null, so callers get
                // a usable path or an exception.
                throw new InvalidDataException("Unable to find the installation folder for " + FlightSimulator.GetSimulatorName());
            }

            return string.Format("{0}{1}", installPath, file);
        }

        public static byte[] Serialise(object o)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, o);
            return ms.ToArray();
        }

        public static object Deserialise(byte[] theByteArray)
        {
            try
            {
                MemoryStream ms = new MemoryStream(theByteArray);
                BinaryFormatter bf = new BinaryFormatter();
                ms.Position = 0;
                // Any deserialising error, including corrupt or outdated data, is wrapped in an
                // ApplicationException that tells the user to recompile airports.
                return bf.Deserialize(ms);
            }
            catch (Exception e)
            {
                throw new ApplicationException("An error occurred deserialising an object in the STB Airport/Schedule database.  Performing 'Compile Airports' (via Configuration Menu in STB or Scenery Tab in STB-DS) before connecting to the simulator may resolve the error.", e);
            }
        }

        public void SaveNonTrafficFileList(List<string> fileList)
        {
            string nonTrafficFileList = GetStbAppDataFile( NON_TRAFFIC_FILE_LIST );

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("SaveNonTrafficFileList: Saving Non Traffic BGL File List to {0}", nonTrafficFileList));
            }

            byte[] buffer = FileHelper.Serialise(fileList);

            BinaryWriter bw = null;

            try
            {
                // File.Create truncates an existing list, so a failed write can leave a partial
                // file that later fails to deserialise.
                bw = new BinaryWriter( File.Create(nonTrafficFileList) );
                bw.Write(buffer);
            }
            finally
            {
                if (bw != null)
                {
                    bw.Close();
                }
            }
        }

        public List<string> LoadNonTrafficFileList()
        {
            String nonTrafficFileList = GetStbAppDataFile(NON_TRAFFIC_FILE_LIST);

            if (!File.Exists(nonTrafficFileList))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("LoadNonTrafficFileList: Could not find saved Non Traffic BGL File List {0}.", nonTrafficFileList));
                }
                // A missing file gives an empty list, never null.
                return new List<string>();
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("LoadNonTrafficFileList: Loading Non Traffic BGL File List from {0}", nonTrafficFileList));
            }

            byte[] buffer = File.ReadAllBytes(nonTrafficFileList);

            // The cast throws InvalidCastException if the file holds a different serialised type.
            List<string> fileList = (List<string>)Deserialise(buffer);

            return fileList;
        }

        public string GetSimDocumentsPath(string subFolder)
        {
            string simMyDocumentsToken = GetSimMyDocumentsToken();

            if (subFolder == null)
            {
                return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + simMyDocumentsToken;
            }
            return string.Format("{0}\\{1}\\{2}", Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), simMyDocumentsToken, subFolder);
        }

        /// <summary>
        /// Is the Ultimate Traffic 2 runtime provided by the customer present ?
        /// </summary>
        /// <returns>Yes or no</returns>
        public bool isUt2RuntimeInstalled()
        {
            string ut2RuntimeName = getUt2SimFile(UT2_RUN_TIME);
            return File.Exists(ut2RuntimeName);
        }

        public static string GetMyDocumentsPath(string file)
        {
            if (file == null)
            {
                return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
            return string.Format(
                "{0}\\{1}", 
                    Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                    file
                    );
        }

        /// <summary>
        /// Get full path of SimConnect toward address information file.
        /// </summary>
        /// <returns>path to sim connect file.</returns>
        public static string FindSimConnect()
        {
            string localSimConnectFile = simConnectFile;
            // A relative name is checked first, so a SimConnect.cfg in the current working
            // directory takes precedence over the one in My Documents.
            if (File.Exists(localSimConnectFile))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("GetSimConnectPath: Found {0}", localSimConnectFile));
                }
                return localSimConnectFile;
            }

            string absoluteSimConnectFile = GetGlobalSimConnectPath();
            if (File.Exists(absoluteSimConnectFile))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("GetSimConnectPath: Found {0}", absoluteSimConnectFile));
                }
                return absoluteSimConnectFile;
            }
            return null;
        }

        /// <summary>
        /// Return path to global SimConnect.cfg present on all machines.
        /// </summary>
        /// <returns>path to file.</returns>
        public static string GetGlobalSimConnectPath()
        {
            string absoluteSimConnectFile = FileHelper.GetMyDocumentsPath(simConnectFile);
            return absoluteSimConnectFile;
        }

        /// <summary>
        /// Get application data folder specifically for STB Launcher. 
        /// </summary>
        /// <remarks>For config data that installer and STB Launcher need but not
        /// the full STB and not associated with a specific simulator. Example item:
        /// whether a new install is installed which may cause local changes to 
        /// the Simulator configuration files to be regenerated.</remarks>
        protected static string GetStbCommonAppDataFolder()
        {
            // Used by Installer, STB-Base generally, Launcher, STB_FSX, and STB_FS9,
            // which have their own application data directory.  Do NOT use
            // Application.CommonAppDataPath because that has inconsistencies
            // between development and production releases.

            if (TraceLog.isActive)
            {
                TraceLog.Write("FileHelper.GetStbCommonAppDataFolder");
            }

            // Example: company "PelroRo" gives "<user app data root>PelroRo\STB_Common\"; the
            // folder is created if missing.
            string path = string.Format(
                "{0}{1}\\STB_Common\\", GetAppDataRootPath(), Application.CompanyName);

            if (!Directory.Exists(path))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("FileHelper.GetStbCommonAppDataFolder Creating " + path);
                }
                Directory.CreateDirectory(path);
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FileHelper.GetStbCommonAppDataFolder Returing " + path);
            }

            return path;
        }

        /// <summary>
        /// Get MSFS configured address.
        /// </summary>
        /// <returns>sim address or localhost if the simconnect config file is not available.</returns>
        public static string GetSimAddress()
        {
            string cfgFile = FindSimConnect();
            if (cfgFile == null)
            {
                // With no config file the local host is assumed; with a file that has no usable
                // ADDRESS line the result is null instead.
                return LOCAL_HOST;
            }

            StreamReader sr = File.OpenText(cfgFile);
            string s = null;
            try
            {
                while ((s = sr.ReadLine()) != null)
                {
                    // Only the first line starting with ADDRESS, in any case, is used.
                    if (s.ToUpper().StartsWith("ADDRESS"))
                    {
                        string [] parts = s.Split('=');
                        // A line with no '=' or more than one gives null rather than a partial
                        // address.
                        if (parts.Length != 2)
                        {
                            return null;
                        }
                        return parts[1].Trim();
                    }
                }
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return null;
        }

        public static void SetWorkingDirFromRegistry()
        {
            stbRegistry rockyTop = RegistryFactory.Vend(null);
            String installPath = rockyTop.GetValue(stbRegistry.SubKeyItemType.InstallPath);
            if (installPath == null)
            {
                throw new InvalidDataException("Unable to change the working directory to the installation directory, as the registry subKey set by the installer is invalid or unavailable.");
            }

            // Relative file paths used after this resolve against the install directory.
            Environment.CurrentDirectory = installPath;
        }

        /// <summary>
        /// Deletes the STB application data folder containing the config files.
        /// </summary>
        /// <returns>true is the folder was deleted and false if the folder was not 
        /// deleted because the user doesn't want to delete config files.</returns>
        public bool DeleteAppDataFolder(ApplicationType app, IWin32Window parent)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FileHelper.DeleteAppDataFolder() app:" + app.ToString());
            }

            String path = null;

            if (app == ApplicationType.STB)
            {
                path = GetSimSpecificStbAppDataFolder();
            }
            else if (app == ApplicationType.STBDS)
            {
                path = GetSimSpecificStbDsAppDataFolder();
            }
            else
            {
                throw new StbUserException("FileHelper.DeleteAppDataFolder, unexpected Application Type:" + app.ToString());
            }

            if (!Directory.Exists(path))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FileHelper.DeleteAppDataFolder() Path does not exist: " + path);
                }
                // A missing or empty folder counts as deleted, so callers see success without the
                // dialog being shown.
                return true;
            }

            string[] files = Directory.GetFiles(path);

            if (files.Length == 0)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FileHelper.DeleteAppDataFolder() No Files in: " + path);
                }
                return true;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("FileHelper.DeleteAppDataFolder() Path:" + path);
            }

            // New in V3 - confirm delete via dialog.
            DeleteStbConfig dialog = new DeleteStbConfig( path );
            dialog.ShowDialog(parent);

            if ( dialog.GetLastClick == ConfigurationMessage.ButtonCaption.YES )
            {
                // Deletes recursively, including subfolders, only after the user chooses YES.
                Directory.Delete(path, true);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FileHelper.DeleteAppDataFolder() Deleted.");
                }
                return true;
            }
            else
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FileHelper.DeleteAppDataFolder() Not Deleted.");
                }
                return false;
            }
        }

        /// <summary>
        /// Load the supplied file path in to an XML document and return it.
        /// </summary>
        /// <param name="xmlFilePath">Path containing the file and file name to be loaded in to the XML document.</param>
        /// <returns>System.Xml.XmlDocument</returns>
        public static XmlDocument LoadXml(string xmlFilePath)
        {
            if (TraceLog.isActive) { TraceLog.Write("> FileHelper.LoadXml() xmlFilePath: " + xmlFilePath); }

            if ((string.IsNullOrEmpty(xmlFilePath) == false) &&
                (File.Exists(xmlFilePath)))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // Setting XmlResolver to null stops the document from fetching external DTDs or
                // entities while loading.
                xmlDocument.XmlResolver = null;

                xmlDocument.Load(xmlFilePath);

                if (TraceLog.isActive) { TraceLog.Write("< FileHelper.LoadXml() Complete."); }

                return xmlDocument;
            }
            else
            {
                if (TraceLog.isActive) { TraceLog.Write("< FileHelper.LoadXml() Unable to locate XML file."); }
            }

            // A null, empty or missing path returns null instead of throwing; malformed XML still
            // throws from Load.
            return null;
        }
        #endregion
    }
}
