using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

using Microsoft.Win32;

using STB.Messages;
using STB.Simulator;

namespace STB.Utilities
{
  /// <summary>
  /// A singleton class for performing file related tasks.
  /// </summary>
  public abstract class FileHelper
  {
    /// <summary>
    /// An enumeration of the applications that this class supports.
    /// </summary>
    public enum ApplicationType
    {
      STB,
      STBDS
    }

    // I am using a factory here, simply to be descriptive of the probable
    // functionality of a mature implementation
    private static readonly FileHelper instance;

    // Names used for directories and files used by STB.
    public const string STB_FOLDER = "SuperTrafficBoard";
    public const string COMPILATION_COMPLETE_MARKER = "CompilationComplete.bin";

    // The name of our applications.  Needed for the trim STB appDataFolder function.
    protected const string STB_APPLICATION_NAME = "SuperTrafficBoard3";
    protected const string STB_DS_APPLICATION_NAME = "STB Data Server";

    // Next 2 set by Initialise();
    protected string _stbAppDataFolder;
    protected string _simSpecificStbAppDataFolder;

    // Binary storage of a List<string> containing the fileName paths of all
    // files added to the underlying scenery library that are not for traffic
    // STB may require this list when it initialises, so it is stored in STB's
    // AppData folder
    private const string NON_TRAFFIC_FILE_LIST = "NonTrafficFiles.bin";

    public const char TEXT_FIELD_DELIMITER = ',';
    public const char COMMENT_SYMBOL = '#';

    public const string LOCAL_HOST = "localhost";
    private const string simConnectFile = "SimConnect.cfg";

    public const string UT2_RUN_TIME = "UltimateTraffic2.exe";

    /// <summary>
    /// The static constructor runs before first use of any static member, so Instance is already
    /// built by the factory; the factory's FileHelper constructor in turn calls Initialise.
    /// </summary>
    static FileHelper()
    {
      instance = FileHelperFactory.Vend();
    }

    protected FileHelper()
    {
      // Initialise calls abstract members from the base constructor, so subclass overrides run
      // before the subclass's own constructor body and field initialisers have set anything.
      Initialise();
    }

    // Singleton, no setter.
    public static FileHelper Instance
    {
      get { return instance; }
    }

    /// <summary>
    /// Order matters: the sim specific folder must be named before it is tested, and copying
    /// happens only on the first run that creates it, so later runs never copy again.
    /// </summary>
    private void Initialise()
    {
      // trim off the last folder, which will be the version, i.e. 3.3.1.8004
      _stbAppDataFolder = TrimFolders( Application.UserAppDataPath, 1 );

      // Create the sim specific folder, if it does not exist.
      _simSpecificStbAppDataFolder = MakeSimSpecificStbAppDataPath();
      if ( !Directory.Exists( _simSpecificStbAppDataFolder ) )
      {
        Directory.CreateDirectory( _simSpecificStbAppDataFolder );

        // Then, if there are existing files in _stbAppDataFolder, migrate them over
        if ( Directory.GetFiles( _stbAppDataFolder ).Length > 0 )
        {
          CopyToSimSpecific();
        }
      }
    }

    // Does the install folder exist.
    public bool IsSimInstalled()
    {
      return Directory.Exists( GetSimInstallPath() );
    }

    protected abstract string GetSimMyDocumentsToken();

    /////////////////////////////////////////////////////////////////////////
    /// Pure virtual functions, to be implemented by a concrete factory
    /// sub-class.

    // A factory method to retrieve the application data folder for the
    // specific versoin of the version of MSFS or FSX running on this machine.
    public abstract string GetSimAppDataFolder();

    // FSX/FS9 has a single scenery library.
    public abstract string GetSceneryLibraryPath();

    // Sub-classes make the variable that is stored in _simSpecificStbAppDataFolder
    protected abstract string MakeSimSpecificStbAppDataPath();

    // Sub-classes perform the copy to the variable _simSpecificStbAppDataFolder.
    protected abstract void CopyToSimSpecific();

    ///////////////////////////////////////////////////////////////////////////
    /// Folder related methods

    /// <summary>
    /// Unit test to check that the getUt2File returns the expected result.
    /// This was a test before it was a method...
    /// </summary>
    public static string UnitTest()
    {
      string mockSimInstallPath;
      if ( System.Environment.MachineName.Equals( "DEVHOST" ) )
      {
        mockSimInstallPath = @"F:\Jordan\FSX";
      }
      else
      {
        mockSimInstallPath = @"E:\Program Files (x86)\Microsoft Games\Microsoft Flight Simulator X";
      }

      mockSimInstallPath += @"\Flight One Software\Ultimate Traffic 2\myfile";

      string installPath = FileHelperFactory.Vend().getUt2SimFile( "myfile" );
      if ( installPath == mockSimInstallPath )
      {
        return null;
      }

      return string.Format(
        "FileHelper.UnitTest() Failed on getUt2SimFile().  Expected '{0}', Received '{1}'",
        mockSimInstallPath, installPath );
    }


    // Simple wrapper to concat the simulator specific appDataSTB folderpath with the input we're given
    public string GetStbAppDataFile( string file )
    {
      // Plain concatenation, so the sim specific folder must already end in a separator or the
      // file name runs into the last folder name.
      return _simSpecificStbAppDataFolder + file;
    }

    /// Returns E:\Program Files (x86)\Microsoft Games\Microsoft Flight Simulator X/Flight One Software/Ultimate Traffic 2/airports.bgl
    public string getUt2SimFile( string file )
    {
      // Used to read in the Airports during the cacheing.
      return String.Format( "{0}Flight One Software\\Ultimate Traffic 2\\{1}", GetSimInstallPath(), file );
    }

    public string GetSimFile( string file )
    {
      string simInstallPath = GetSimInstallPath();

      // A null install path throws here rather than producing a path built from only the file
      // name.
      if ( simInstallPath == null )
      {
        throw new InvalidDataException( "Unable to find the installation folder for "
           + FlightSimulator.GetSimulatorName() );
      }

      return string.Format(
        "{0}{1}",
        simInstallPath, file  );
    }

    public void DeleteStbAppDataFiles( string pattern )
    {
      // Have to do this differently as the file pattern is sim specific
      string[] files = Directory.GetFiles( _simSpecificStbAppDataFolder,
         pattern );

      foreach ( string file in files )
      {
        File.Delete( file );
      }
    }

    public static string GetUt2AppDataFolder()
    {
      return String.Format( "{0}Flight One Software\\Ultimate Traffic 2\\", GetAppDataRootPath() );
    }

    public static string GetV2AppDataFolder()
    {
      return String.Format( "{0}PelroRo\\SuperTrafficBoard", GetAppDataRootPath() );
    }

    public static string GetRegistryValue( RegistryKey key, string subKey )
    {
      if ( TraceLog.isActive )
        TraceLog.Write( string.Format( "> FileHelper.GetRegistryValue() key:{0}, subKey:{1}",
           key.ToString(), subKey ) );

      try
      {
        object value = key.GetValue( subKey );
        if ( value == null )
        {
          if ( TraceLog.isActive )
            TraceLog.Write( "< FileHelper.GetRegistryValue: Key or SubKey does not exist." );
          return null;
        }

        // The cast throws InvalidCastException for non-string values such as DWORD, and that is
        // not caught below, so only access errors turn into null.
        string registryValue = ( string ) value;

        if ( TraceLog.isActive )
          TraceLog.Write( string.Format( "< FileHelper.GetRegistryValue: Read {0} from {1}/{2}",
            registryValue, key, subKey ) );

        return registryValue;
      }
      catch ( System.UnauthorizedAccessException e )
      {
        if ( TraceLog.isActive )
          TraceLog.Write( string.Format( "< FileHelper.GetRegistryValue: Could not access {1}/{2}, UAC?\n\n{0}",
             e.ToString(), key, subKey ) );
      }

      return null;
    }

    /// <summary>
    /// On success path gains a trailing separator; an empty, null or non-existent path comes back
    /// as null.
    /// </summary>
    public static void ValidateInstallPath( ref string path )
    {
      if ( path != null && !String.IsNullOrEmpty( path ) && Directory.Exists( path ) )
      {
        AddLastSeparator( ref path );

        if ( TraceLog.isActive )
        {
          TraceLog.Write( string.Format( "FileHelper.ValidateInstallationPath: Returning {0}", path ) );
        }
      }
      else
      {
        path = null;
      }
    }

    public static void AddLastSeparator( ref string path )
    {
      // Trim returns a new string and the result is not assigned, so surrounding spaces stay in
      // path; an empty path throws on the index below.
      path.Trim();

      if ( path[path.Length - 1] != Path.DirectorySeparatorChar )
      {
        path += Path.DirectorySeparatorChar;
      }
    }

    protected static string GetAppDataRootPath()
    {
      string userFilesFolder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );

      // I would have preferred to return paths.  Sigh.
      return userFilesFolder + Path.DirectorySeparatorChar;
    }
    protected static string GetSharedAppDataRootPath()
    {
      return Environment.GetFolderPath(
        Environment.SpecialFolder.CommonApplicationData )
        + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// Cuts path after the folderCount-th separator counted from the end. With "C:\A\B\3.3.1" and a
    /// count of 1 the result is "C:\A\B\". If fewer separators exist, the result is an empty
    /// string.
    /// </summary>
    public static string TrimFolders( string path, uint folderCount )
    {
      int separators = 0;

      // Start at the lenth - 1, i.e. last char in the string
      int keepLength = 0;

      // The loop stops before index 0, so a separator in the first character is never counted.
      for ( int i = path.Length - 1; i > 0; i-- )
      {
        if ( path[i] == Path.DirectorySeparatorChar )
        {
          separators++;

          if ( separators == folderCount )
          {
            keepLength = i + 1;  // Don't want to include the last delimiter
            break;
          }
        }
      }

      return path.Substring( 0, keepLength );
    }

    /// <summary>
    /// Recursive copy that overwrites existing files; Dst may be given with or without a trailing
    /// separator.
    /// </summary>
    public static void CopyDirectory( string Src, string Dst )
    {
      //directories should end with "\", however
      //it shouldn't really matter because it will
      //be added anyway :)

      if ( Dst[Dst.Length - 1] != Path.DirectorySeparatorChar )
        Dst += Path.DirectorySeparatorChar;
      if ( !Directory.Exists( Dst ) ) Directory.CreateDirectory( Dst );
      // Enumerations see no Windows separators under Mono's IO map; on Windows this is a no-op.
      String[] Files = Directory.GetFileSystemEntries( Src.Replace( '\\', Path.DirectorySeparatorChar ) );
      foreach ( String Element in Files )
      {
        // Sub directories
        if ( Directory.Exists( Element ) )
          CopyDirectory( Element, Dst + Path.GetFileName( Element ) );
        // Files in directory
        else
          File.Copy( Element, Dst + Path.GetFileName( Element ), true );
      }
    }


    /// <summary>
    /// Produces prefix.SuperTrafficBoard.yyyyMMdd-HHmmss.suffix in local time, for example
    /// "cfg.SuperTrafficBoard.20240305-071502.xml"; a null prefix or suffix is left out together
    /// with its dot.
    /// </summary>
    public static string MakeBackupFileName( string prefix, string suffix )
    {
      StringBuilder sb = new StringBuilder();

      DateTime now = System.DateTime.Now;

      if ( prefix != null )
      {
        sb.Append( prefix );
      }

      sb.Append( ".SuperTrafficBoard." );
      sb.Append( now.Year );
      sb.Append( AddLeadingZero( now.Month ) );
      sb.Append( AddLeadingZero( now.Day ) );
      sb.Append( "-" );
      sb.Append( AddLeadingZero( now.Hour ) );
      sb.Append( AddLeadingZero( now.Minute ) );
      sb.Append( AddLeadingZero( now.Second ) );

      if ( suffix != null )
      {
        sb.Append( "." );
        sb.Append( suffix );
      }

      return sb.ToString();
    }

    /// <summary>
    /// Pads single digit values only, so 5 gives "05" and 12 gives "12"; a negative value gives
    /// "0-5".
    /// </summary>
    public static string AddLeadingZero( int value )
    {
      if ( value < 10 )
      {
        return string.Format( "0{0}", value );
      }
      else
      {
        return value.ToString();
      }
    }

    /// <summary>
    /// Given a pathStem, this routine searches for the a file with name pathStem, and
    /// one of the know file types in Logos.fileExtensions
    /// </summary>
    /// <param name="pathStem"></param>
    /// <returns></returns>
    public static string FindImageFile( string pathStem )
    {
      // Extensions are tried in the order of Logos.fileExtensions, so when several exist the first
      // match wins.
      for ( int i = 0; i < Logos.fileExtensions.Length; i++ )
      {
        string candidatePath = string.Format( "{0}{1}",
        pathStem, Logos.fileExtensions[i] );

        if ( File.Exists( candidatePath ) )
        {
          if ( TraceLog.isActive )
          {
            TraceLog.Write( string.Format(
              "FindImageFile: Found logo {0}",
              candidatePath ) );
          }

          return candidatePath;
        }
        else
        {
          if ( TraceLog.isActive )
          {
            TraceLog.Write( string.Format(
              "FindImageFile: Logo {0} not found.",
              candidatePath ) );
          }
        }
      }

      return null;
    }


    /// <summary>
    /// Custom serialiser that actually stores an objects state as a byte[].
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public static byte[] Serialise( object o )
    {
      MemoryStream ms_Airports = new MemoryStream();
      BinaryFormatter bf_Airports = new BinaryFormatter();
      bf_Airports.Serialize( ms_Airports, o );
      return ms_Airports.ToArray();
    }

    public static System.Object Deserialise( Byte[] theByteArray )
    {
      try
      {
        System.IO.MemoryStream ms = new System.IO.MemoryStream( theByteArray );
        BinaryFormatter bf = new BinaryFormatter();
        // A newly made stream already starts at 0; this reset is harmless.
        ms.Position = 0;
        return ( bf.Deserialize( ms ) );
      }
      catch ( Exception e )
      {
        // Any failure, including a null array, is wrapped with a message telling the user how to
        // rebuild the stored data.
        throw new ApplicationException( "An error occurred deserialising an object in the STB Airport/Schedule database.  Performing 'Compile Airports' (via Configuration Menu in STB or Scenery Tab in STB-DS) before connecting to the simulator may resolve the error.", e );
      }
    }

    /// <summary>
    /// Persists a List of filePaths to a file in the STB Application Data folder.
    /// </summary>
    /// <param name="fileList"></param>
    public void SaveNonTrafficFileList( List<string> fileList )
    {
      // Write the object name file
      string fileName = GetStbAppDataFile( NON_TRAFFIC_FILE_LIST );

      if ( TraceLog.isActive )
        TraceLog.Write( string.Format( "SaveNonTrafficFileList: Saving Non Traffic BGL File List to {0}",
           fileName ) );

      byte[] fileListBytes = Serialise( fileList );

      BinaryWriter bw = null;

      try
      {
        // File.Create overwrites an existing list, so each save replaces the previous one
        // completely.
        bw = new BinaryWriter( File.Create( fileName ) );
        bw.Write( fileListBytes );
      }
      finally
      {
        if ( bw != null )
          bw.Close();
      }
    }

    /// <summary>
    /// Loads a the List of filePaths previously persisted to a file in the STB Application folder.
    /// </summary>
    public List<string> LoadNonTrafficFileList()
    {
      string fileName = GetStbAppDataFile( NON_TRAFFIC_FILE_LIST );

      if ( !File.Exists( fileName ) )
      {
        if ( TraceLog.isActive )
          TraceLog.Write( string.Format( "LoadNonTrafficFileList: Could not find saved Non Traffic BGL File List {0}.",
             fileName ) );
        // A missing file is treated as an empty list rather than an error, so first runs proceed
        // normally.
        return new List<string>();
      }

      if ( TraceLog.isActive )
        TraceLog.Write( string.Format( "LoadNonTrafficFileList: Loading Non Traffic BGL File List from {0}",
           fileName ) );

      // The cast throws if the file holds a different serialised type.
      return ( List<string> ) Deserialise( File.ReadAllBytes( fileName ) );
    }


    /// <summary>
    /// Each sim has different 'documents' folder name, which is one used by Vista, the other by XP
    /// </summary>
    /// <returns></returns>
    public string GetSimDocumentsPath( string subFolder )
    {
      string simMyDocumentsToken = GetSimMyDocumentsToken();
      if ( subFolder == null )
      {
        return string.Format( "{0}\\{1}",
        Environment.GetFolderPath( Environment.SpecialFolder.Personal ),
        simMyDocumentsToken );
      }
      else
      {
        return string.Format( "{0}\\{1}\\{2}",
        Environment.GetFolderPath( Environment.SpecialFolder.Personal ),
        simMyDocumentsToken, subFolder );
      }
    }

    public bool isUt2RuntimeInstalled()
    {
      return File.Exists( getUt2SimFile( UT2_RUN_TIME ) );
    }

    public static string GetMyDocumentsPath( string file )
    {
      if ( file == null )
      {
        return String.Format( "{0}",
        Environment.GetFolderPath( Environment.SpecialFolder.Personal ) );
      }
      else
      {
        return String.Format( "{0}\\{1}",
        Environment.GetFolderPath( Environment.SpecialFolder.Personal ), file );
      }
    }

    /// <summary>
    /// A SimConnect.cfg in the current working directory takes priority over the one in the
    /// documents folder; null means neither exists.
    /// </summary>
    public static string FindSimConnect()
    {
      string applicationPath = simConnectFile;


      if ( File.Exists( applicationPath ) )
      {
        if ( TraceLog.isActive )
        {
          TraceLog.Write( string.Format(
            "GetSimConnectPath: Found {0}",
            applicationPath ) );
        }

        return applicationPath;
      }

      string simPath = GetGlobalSimConnectPath();
      if ( File.Exists( simPath ) )
      {
        if ( TraceLog.isActive )
        {
          TraceLog.Write( string.Format(
            "GetSimConnectPath: Found {0}",
            simPath ) );
        }
        return simPath;
      }


      return null;
    }

    public static string GetGlobalSimConnectPath()
    {
      return GetMyDocumentsPath( simConnectFile );
    }
    protected static string GetStbCommonAppDataFolder()
    {
      if ( TraceLog.isActive )
        TraceLog.Write( "FileHelper.GetStbCommonAppDataFolder" );

      string stbCommonAppDataFolder = string.Format( "{0}{1}\\STB_Common\\",
         GetAppDataRootPath(),
         Application.CompanyName );

      if ( !Directory.Exists( stbCommonAppDataFolder ) )
      {
        if ( TraceLog.isActive )
          TraceLog.Write( "FileHelper.GetStbCommonAppDataFolder Creating " + stbCommonAppDataFolder );

        Directory.CreateDirectory( stbCommonAppDataFolder );
      }

      if ( TraceLog.isActive )
        TraceLog.Write( "< FileHelper.GetStbCommonAppDataFolder Returing " + stbCommonAppDataFolder );

      return stbCommonAppDataFolder;
    }

    public static string GetSimAddress()
    {
      // If this routine returns null, the caller assumes localhost
      string configFile = FileHelper.FindSimConnect();

      if ( configFile == null )
      {
        return LOCAL_HOST;
      }
      else
      {
        StreamReader sr = File.OpenText( configFile );

        try
        {
          string line;
          while ( ( line = sr.ReadLine() ) != null )
          {
            // Only the first line starting with ADDRESS in any case is used; later ones are
            // ignored.
            if ( line.ToUpper().StartsWith( "ADDRESS" ) )
            {
              string[] tokens = line.Split( '=' );
              if ( tokens.Length != 2 )
              {
                return null;
              }
              else
              {
                return tokens[1].Trim();
              }
            }
          }
        }
        finally
        {
          if ( sr != null )
            sr.Close();
        }

        // No Address in the file, the caller assumes localhost
        return null;
      }
    }

    /// <summary>
    /// Throws rather than leaving the working directory unchanged, because relative paths such as
    /// the logo defaults and SimConnect.cfg resolve against it.
    /// </summary>
    public static void SetWorkingDirFromRegistry()
    {
      string installDir = RegistryFactory.Vend( null ).GetValue(
        stbRegistry.SubKeyItemType.InstallPath );

      if ( installDir == null )
      {
        throw new InvalidDataException( "Unable to change the working directory to the installation directory, as the registry subKey set by the installer is invalid or unavailable." );
      }
      else
      {
        Environment.CurrentDirectory = installDir;
      }
    }

    /// <summary>
    /// The procedure to attempt to delete the data for a specific Application
    /// </summary>
    /// <param name="app"></param>
    /// <param name="parent"></param>
    public bool DeleteAppDataFolder( ApplicationType app, IWin32Window parent )
    {
      /// A given parent is required so that the modal dialog that is displayed is centered where it's owning form is.
      /// e.g. If you de-install while STBDS is open, it is not centered if the parent is null.
      if ( TraceLog.isActive )
        TraceLog.Write( "> FileHelper.DeleteAppDataFolder() app:" + app.ToString() );

      string deleteFolderPath = null;

      if ( app == ApplicationType.STB )
      {
        deleteFolderPath = GetSimSpecificStbAppDataFolder();
      }
      else if ( app == ApplicationType.STBDS )
      {
        deleteFolderPath = GetSimSpecificStbDsAppDataFolder();
      }
      else
      {
        throw new StbUserException( "FileHelper.DeleteAppDataFolder, unexpected Application Type:" + app.ToString() );
      }

      if ( !Directory.Exists( deleteFolderPath ) )
      {
        if ( TraceLog.isActive )
          TraceLog.Write( "< FileHelper.DeleteAppDataFolder() Path does not exist: " + deleteFolderPath );
        return true;
      }

      // A folder holding only subfolders counts as empty and is left in place without asking.
      if ( Directory.GetFiles( deleteFolderPath ).Length == 0 )
      {
        if ( TraceLog.isActive )
          TraceLog.Write( "< FileHelper.DeleteAppDataFolder() No Files in: " + deleteFolderPath );
        return true;
      }

      if ( TraceLog.isActive )
        TraceLog.Write( "FileHelper.DeleteAppDataFolder() Path:" + deleteFolderPath );

      DeleteStbConfig deleteDialog = new DeleteStbConfig( deleteFolderPath );
      deleteDialog.ShowDialog( parent );

      if ( deleteDialog.GetLastClick == DeleteStbConfig.ButtonClick.Delete )
      {
        // Recursive delete removes subfolders as well as the files the user was shown.
        Directory.Delete( deleteFolderPath, true );

        if ( TraceLog.isActive )
          TraceLog.Write( "< FileHelper.DeleteAppDataFolder() Deleted." );
        return true;
      }
      else
      {
        if ( TraceLog.isActive )
          TraceLog.Write( "< FileHelper.DeleteAppDataFolder() Not Deleted." );
        return false;
      }
    }

    protected abstract string GetSimSpecificStbAppDataFolder();
    protected abstract string GetSimSpecificStbDsAppDataFolder();

    public abstract string GetSimInstallPath();

  }
}
