using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using STB.SharedComponents;
using FSObjects;

namespace Traffic_Board
{
    /// <summary>
    /// Provides text data from files and other sources to any available STBs.
    /// </summary>
    /// <remarks>
    /// The load methods return nothing; empty files are reported with a dialogue and I/O exceptions are passed to the caller.
    /// </remarks>
    public sealed class StbFileHelper
    {       
        /// <summary>
        /// The default column headings file name.
        /// </summary>
        public const string COLUMN_HEADINGS_FILE = "ColumnHeadings.txt";

        /// <summary>
        /// The default column headings file path, as an embedded resource.
        /// </summary>
        public const string COLUMN_HEADINGS_DEFAULT_PATH = @"Data/NLS/ColumnHeadings.txt";

        /// <summary>
        /// The default arrival translations file.
        /// </summary>
        public const string ARRIVAL_TRANSLATIONS_FILE = "ArrivalStates.txt";

        /// <summary>
        /// The default departure translations file.
        /// </summary>
        public const string DEPARTURE_TRANSLATIONS_FILE = "DepartureStates.txt";

        /// <summary>
        /// The default file for embedded arrival state translations.
        /// </summary>
        public const string ARRIVAL_TRANSLATIONS_DEFAULT_PATH = @"Data//NLS//ArrivalStates.txt";

        /// <summary>
        /// The default file for embedded departure state translations.
        /// </summary>
        public const string DEPARTURE_TRANSLATIONS_DEFAULT_PATH = @"Data//NLS//DepartureStates.txt";

        /// <summary>
        /// The default airline file data.
        /// </summary>
        public const string AIRLINE_FILE = "Airlines.txt";

        /// <summary>
        /// The default path for embedded airline file data.
        /// </summary>
        public const string AIRLINE_DEFAULT_PATH = @"Data/Airlines.txt";

        /// <summary>
        /// The default file for callsign override data.
        /// </summary>
        public const string CALLSIGN_OVERRIDES_FILE = "CallsignOverrides.txt";

        /// <summary>
        /// The default path for embedded override data.
        /// </summary>
        public const string CALLSIGN_OVERRIDES_DEFAULT_PATH = @"Data/CallsignOverrides.txt";

        /// <summary>
        /// Column constants when developing language tables with key and values.
        /// </summary>
        private enum STRING_CACHE_COLUMNS : int
        {
            KEY = 0,
            VALUE
        }

        /// <summary>
        /// Language specific column headings (see <see cref="STB.SharedComponents.Language"/>).
        /// </summary>
        /// <param name="dataCollection">Hashtable or DataTable container</param>
        /// <param name="languageCode">Lower case two character language code</param>
        /// <exception cref="IOException">Not caught locally</exception>
        public static void LoadColumnHeadings(Object dataCollection, string languageCode)
        {
            /*
             * 1. Check for a file in the STB's AppData folder, the directory's full path name already composed on behalf
             *  of STBs by the file helper singleton.
             * 2. If the file does not exist fall back to the embedded path for the language.
             */
            FileHelper helper = FileHelper.Instance;

            // The singleton's text is logged to show which AppData folder the lookup below will
            // use.
            if (TraceLog.isActive)
            {
                TraceLog.Write("LoadColumnHeadings: FileHelper Instance " + helper.ToString());
            }

            string nlsFile = Language.getNLSFileName(COLUMN_HEADINGS_FILE, languageCode);
            string path = helper.GetStbAppDataFile(nlsFile);
            
            // The user's AppData copy takes precedence; the language-specific embedded default is
            // used only when no such file exists.
            if (! File.Exists(path))
            {
                path = Language.getNLSFileName(COLUMN_HEADINGS_DEFAULT_PATH, languageCode);
            }

            // Headings replace the container's contents (clearObject true), and no statistics
            // dialogue is shown.
            LoadStringCollection(dataCollection, path, false, true);
        }

        /// <summary>
        /// Airline data read from the AppData file, or from the embedded default when that file does not exist.
        /// </summary>
        /// <param name="airlineDatabase"></param>
		/// <exception cref="IOException">Not caught locally</exception>
        public static void LoadAirlineData(Object airlineDatabase)
        {
            FileHelper helper = FileHelper.Instance;
            string path = helper.GetStbAppDataFile(AIRLINE_FILE);

            if (! File.Exists(path))
            {
                // Unlike headings and state texts, airline data has a single default, with no
                // per-language variant.
                path = AIRLINE_DEFAULT_PATH;
            }

            // This is loaded without a confirmation dialogue.
            LoadAirlineData(airlineDatabase, path, false);
        }

        /// <summary>
        /// Loads comma delimited key/value lines from a file into the container object.
        /// </summary>
        /// <remarks>
        /// An empty file is reported and ignored.
        /// </remarks>
        /// <param name="anObject">Hashtable, Dictionary or DataTable depending on the caller...</param>
        /// <param name="path"></param>
        /// <param name="confirmationMessage"></param>
        /// <param name="clearObject"></param>
		/// <exception cref="IOException">Not caught locally</exception>
        public static void LoadStringCollection(Object anObject, String path, bool confirmationMessage, bool clearObject)
        {
		    FileInfo fileinfo = new FileInfo(path);
            // FileInfo.Length throws FileNotFoundException when the path does not exist, so the
            // fallback in the public loaders must run first. Relative default paths resolve
            // against the process's current directory. A zero-length file loads nothing and leaves
            // the container as it was, even when clearObject is true.
            if (fileinfo.Length == 0)
            {
                string[] args = new string[] { path };
                Language.Dialogue(Language.STRING_KEYS.CONTENT_NOT_LOADED, args);
                return;
            }

            if (TraceLog.isActive)
                TraceLog.Write(string.Format("LoadStringCollection: Reading string data from {0}", path)); 

            // Rather than overloading the signature 
            Hashtable stringCache = null;
            DataTable datatable = null;
            Dictionary<string, string> dictionary = null;

            // A container of any other type is neither cleared nor filled. The file is still read
            // and counted, and stringCount stays zero.
            if (anObject is Hashtable)
            {
                stringCache = (Hashtable)anObject;
                if (clearObject)
                    stringCache.Clear();
            }
            else if (anObject is Dictionary<string, string>)
            {
                dictionary = (Dictionary<string, string>)anObject;
                if (clearObject)
                    dictionary.Clear();
            }
            else if (anObject is DataTable)
            {
                datatable = (DataTable)anObject;
                if (clearObject)
                    datatable.Rows.Clear();
            }

            StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8);
            string input = null;
            
            // These counters are ushort and wrap to zero after 65535 lines in the default
            // unchecked context. lineCount counts every non-comment line; stringCount counts only
            // the lines that were stored.
            ushort lineCount = 0;
            ushort stringCount = 0;

            while ((input = reader.ReadLine()) != null)
            {
                input = input.Trim();

		        // Skip comments and empty lines
                if (input.Equals("") || input[0] == '#')
                    continue;

                lineCount++;
                // Each line is comma delimited 
                string[] keyValue = input.Split(new char[] { ',' });
                // A line without a comma still counts in lineCount, but it is not stored.
                if (keyValue.Length > 1)
                {
                    if (anObject is Hashtable)
                    {
                        // No DuplicateKeyException for Hashtable type 
                        if (stringCache.Contains(keyValue[(int)STRING_CACHE_COLUMNS.KEY]))
                            stringCache.Remove(keyValue[(int)STRING_CACHE_COLUMNS.KEY]);
                            
                        // Only the first two fields are kept. A value that itself contains a comma
                        // is cut at that comma. The key is not trimmed, so "AB ,x" stores the key
                        // "AB " with its trailing space.
                        stringCache.Add(keyValue[(int)STRING_CACHE_COLUMNS.KEY], keyValue[(int)STRING_CACHE_COLUMNS.VALUE].Trim());
                        stringCount++;
                    }
                    else if (anObject is Dictionary<string, string>)
                    {
                        // No DuplicateKeyException for Dictionary type 
                        if (dictionary.ContainsKey(keyValue[(int)STRING_CACHE_COLUMNS.KEY]))
                            dictionary.Remove(keyValue[(int)STRING_CACHE_COLUMNS.KEY]);
                            
                        dictionary.Add(keyValue[(int)STRING_CACHE_COLUMNS.KEY], keyValue[(int)STRING_CACHE_COLUMNS.VALUE].Trim());
                        stringCount++;
                    }
                    else if (anObject is DataTable)
                    {
                        if (!clearObject)
                        {
                            // Rows.Find needs a primary key on the table, or it throws
                            // MissingPrimaryKeyException. Delete drops a row added during this
                            // load outright; a row loaded earlier stays in Rows, marked Deleted.
                            DataRow matchingRow = datatable.Rows.Find(keyValue[(int)STRING_CACHE_COLUMNS.KEY]);
                            if (matchingRow != null)
                                matchingRow.Delete();
                        }       
                         
                        // The whole split array becomes the row's item array, so a line with three
                        // fields fills three columns. A line with more fields than the table has
                        // columns throws ArgumentException.
                        datatable.Rows.Add((Object[])keyValue);
                        stringCount++;
                    }
                }
            }
            reader.Close();

            if (confirmationMessage)
            {
                string[] strings = new string[] { stringCount.ToString(), lineCount.ToString() };
                Language.Dialogue(Language.STRING_KEYS.FILE_READ_STATISTICS, strings);
            }
        }

        /// <summary>
        /// Loads arrival or departure state text for a language into a data table or a 3 dimensional data array for use by Traffic Boards.
        /// </summary>
        /// <param name="dataCollection">Technically any Object but will be data table or string[,,]</param>
        /// <param name="context">FLIGHT_CONTEXT enum</param>
        /// <param name="languageCode">Normally one of two lower case character preferred language code's (e.g. en for en_US)</param>
        /// <remarks>
        /// The file in the AppData folder is used if it exists, otherwise the embedded default for the language.
        /// </remarks>
        public static void LoadStateTranslations(Object dataCollection, String languageCode, Aircraft.FLIGHT_CONTEXT context)
        {
            FileHelper helper = FileHelper.Instance;
            string path;

            // A context other than ARRIVING or DEPARTING loads nothing and shows no dialogue.
            if (context.Equals(Aircraft.FLIGHT_CONTEXT.ARRIVING))
            {
                string arrivalFile = Language.getNLSFileName(ARRIVAL_TRANSLATIONS_FILE, languageCode);
                path = helper.GetStbAppDataFile(arrivalFile);
                
                if (! File.Exists(path))
                {
                    path = Language.getNLSFileName(ARRIVAL_TRANSLATIONS_DEFAULT_PATH, languageCode);
                }
                
                // Existing table rows are cleared first. A string[,,] target is never cleared, so
                // cells absent from the file keep their previous text.
                LoadStateTranslations(dataCollection, path, Aircraft.FLIGHT_CONTEXT.ARRIVING, false, true);
            }
            else if (context.Equals(Aircraft.FLIGHT_CONTEXT.DEPARTING))
            {
                string departureFile = Language.getNLSFileName(DEPARTURE_TRANSLATIONS_FILE, languageCode);
                path = helper.GetStbAppDataFile(departureFile);
                
                if (! File.Exists(path))
                {
                    path = Language.getNLSFileName(DEPARTURE_TRANSLATIONS_DEFAULT_PATH, languageCode);
                }

                LoadStateTranslations(dataCollection, path, Aircraft.FLIGHT_CONTEXT.DEPARTING, false, true);
            }
        }

        /// <summary>
        /// Reads the displayable state text for each flight type and state of the given context.
        /// </summary>
        /// <param name="anObject">The data target - DataTable or String[,,] array</param>
        /// <param name="context">DEPARTING or ARRIVING context</param>
        /// <param name="path">The full path name of the file</param>
        /// <param name="confirmationMessage">If true, displays dialogue showing number of lines read</param>
        /// <param name="clearObject">Whether to clear an existing data table first</param>
		/// <exception cref="IOException">Not caught locally</exception>
        public static void LoadStateTranslations(Object anObject, String path, Aircraft.FLIGHT_CONTEXT context, bool confirmationMessage, bool clearObject)
        {
		    FileInfo fileinfo = new FileInfo(path);
            if (fileinfo.Length == 0)
            {
                string[] args = { path };
                Language.Dialogue(Language.STRING_KEYS.CONTENT_NOT_LOADED, args);
                return;
            }

            DataTable datatable = null;
            string[,,] arrivalDepartureStateStrings = null;

            if (TraceLog.isActive)
                TraceLog.Write(string.Format("LoadStateTranslations: Reading context {0} from {1} into object {2}.", context, path, anObject));

            // Rather than overloading the signature 
            if (anObject is DataTable)
            {
                datatable = (DataTable)anObject;
                if (clearObject)
                    datatable.Rows.Clear();
            }
            else if (anObject is string[,,])
            {
                arrivalDepartureStateStrings = (string[,,])anObject;
            }

            StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8);
            string input = null;

            ushort commentsCount = 0;
            ushort lineCount = 0;

            while ((input = reader.ReadLine()) != null)
            {
                input = input.Trim();

                // Skip comments and empty lines
                if (input.Equals("") || input[0] == '#')
                    continue;

                lineCount++;
                // This counter moves in step with lineCount. Both are reported in the statistics
                // dialogue.
                commentsCount++;
                // Each line is comma delimited 
                string[] text = input.Split(new char[] { ',' });
                // Enum.Parse ignores case here, also accepts numeric text, and throws
                // ArgumentException for an unknown name. The exception is not caught in this
                // method, so one bad line ends the load part way through. A line with fewer than
                // three fields throws IndexOutOfRangeException.
                Aircraft.FLIGHT_TYPE flightType = (Aircraft.FLIGHT_TYPE)Enum.Parse(typeof(Aircraft.FLIGHT_TYPE), text[0], true);

                if (context.Equals(Aircraft.FLIGHT_CONTEXT.DEPARTING))
                {
                    Flights.NORMALISED_DEPARTURE_STATE departureState = (Flights.NORMALISED_DEPARTURE_STATE)Enum.Parse(typeof(Flights.NORMALISED_DEPARTURE_STATE), text[1], true);
                    
                    if (anObject is string[,,])
                    {
                        // The array must be sized for every context, flight type and state value.
                        // The enum's integer values are used directly as indices. A later line
                        // with the same type and state overwrites the earlier text.
                        arrivalDepartureStateStrings[(int)Aircraft.FLIGHT_CONTEXT.DEPARTING, (int)flightType, (int)departureState] = text[2];
                    }
                    else if (anObject is DataTable)
                    {
                        // The table rows are appended without a duplicate check. Any uniqueness
                        // rule comes from the table's own constraints.
                        DataRow safeRow = datatable.NewRow();
                        safeRow[0] = flightType;
                        safeRow[1] = departureState;
                        safeRow[2] = text[2];
                        datatable.Rows.Add(safeRow);
                    }
                }
                else
                {
                    Flights.NORMALISED_ARRIVAL_STATE arrivalState = (Flights.NORMALISED_ARRIVAL_STATE)Enum.Parse(typeof(Flights.NORMALISED_ARRIVAL_STATE), text[1], true);

                    if (anObject is string[,,])
                    {
                        arrivalDepartureStateStrings[(int)Aircraft.FLIGHT_CONTEXT.ARRIVING, (int)flightType, (int)arrivalState] = text[2];
                    }
                    else if (anObject is DataTable)
                    {
                        DataRow safeRow = datatable.NewRow();
                        safeRow[0] = flightType;
                        safeRow[1] = arrivalState;
                        safeRow[2] = text[2];
                        datatable.Rows.Add(safeRow);
                    }
                }
            }
            reader.Close();

            if (confirmationMessage)
            {
                string[] strings = new string[] { commentsCount.ToString(), lineCount.ToString() };
                Language.Dialogue(Language.STRING_KEYS.FILE_READ_STATISTICS, strings);
            }
        }

        /// <summary>
        /// Fetches airline data into the supplied container - a DataTable or a Dictionary keyed by ICAO code.
        /// </summary>
        /// <param name="airlineDatabase">The collection data in airline data record set format</param>
        /// <param name="path">The fully qualified path to the configuration file</param>
        /// <param name="confirmationMessage">If true, a dialogue to that effect is displayed when complete.</param>
		/// <exception cref="IOException">Not caught locally</exception>
        public static void LoadAirlineData(Object airlineDatabase, String path, bool confirmationMessage)
        {
		    FileInfo fileinfo = new FileInfo(path);
            if (fileinfo.Length == 0)
            {
                string[] args = { path };
                Language.Dialogue(Language.STRING_KEYS.CONTENT_NOT_LOADED, args);
                return;
            }

            if (TraceLog.isActive)
                TraceLog.Write(string.Format("Reading airline data from {0}", path));

            DataTable datatable = null;
            Dictionary<string, Airline.CONFIGURATION_DATA> dictionary = null;

            if (airlineDatabase is DataTable)
            {
                datatable = (DataTable)airlineDatabase;
                // Unlike the string loader, both airline containers are always cleared before
                // reading.
                datatable.Clear();
            }
            else if (airlineDatabase is Dictionary<string, Airline.CONFIGURATION_DATA>)
            {
                dictionary = (Dictionary<string, Airline.CONFIGURATION_DATA>)airlineDatabase;
                dictionary.Clear();
            }

            StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8);
            string input = null;

            ushort lineCount = 0;
            ushort emptyCount = 0;

            while ((input = reader.ReadLine()) != null)
            {
                input = input.Trim();

                // Skip comments and empty lines
                if (input.Equals("") || input[0] == '#')
                    continue;

                lineCount++;
                string[] text = input.Split(new char[] { ',' });

                try
                {
                    //ICAO, AIRLINE, CALLSIGN OVERRIDE, COMMENT, FLIGHT_TYPE

                    Aircraft.FLIGHT_TYPE defaultFlightType = (Aircraft.FLIGHT_TYPE)Enum.Parse(typeof(Aircraft.FLIGHT_TYPE), text[4], true);

                    if (airlineDatabase is DataTable)
                    {
                        // When writing to a data table, ensure the enumerated type text (INTERNATIONAL, DOMESTIC etc) becomes
                        // its integer equivalent
                        text[4] = defaultFlightType.GetHashCode().ToString();

                        DataRow r = datatable.NewRow();
                        r[0] = text[0];
                        r[1] = text[1];
                        r[2] = text[2];
                        r[3] = text[3];
                        r[4] = defaultFlightType;

                        // A line that causes a constraint exception is logged and skipped.
                        try
                        {
                            // A rejected line, for example one whose key is already in a unique
                            // column, is skipped without counting in emptyCount. emptyCount counts
                            // only the rows actually stored.
                            datatable.Rows.Add(r);
                            emptyCount++;
                        }
                        catch (ConstraintException ce)
                        {
                            if (TraceLog.isActive)
                            {
                                TraceLog.Write(string.Format("LoadAirlineData, input:{0}, exception:{1}", input, ce));
                            }
                            continue;
                        }
                    }
                    else if (airlineDatabase is Dictionary<string, Airline.CONFIGURATION_DATA>)
                        if (!dictionary.ContainsKey(text[0]))
                        {
                            dictionary.Add(text[0], new Airline.CONFIGURATION_DATA(text[1], text[2], text[3], defaultFlightType));
                            emptyCount++;
                        }
                }
                catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException)
                {
                    // Covers the possibility of changes to enum Aircraft.FLIGHT_TYPE in the future,
                    // and lines without a flight type
                    Language.Dialogue(Language.STRING_KEYS.AIRLINE_FILE_IGNORING_INPUT_LINE, text);
                    continue;
                }
            }
            reader.Close();

            if (confirmationMessage)
            {
                // The first figure is the number of records stored; the second is the number of
                // non-comment lines read.
                string[] strings = new string[] { emptyCount.ToString(), lineCount.ToString() };
                Language.Dialogue(Language.STRING_KEYS.FILE_READ_STATISTICS, strings);
            }
        }

        /// <summary>
        /// Callsign override loader.
        /// </summary>
        /// <param name="callsignOverridesData"></param>
        /// <exception cref="IOException">Not caught locally</exception>
        public static void LoadCallsignOverridesData(Object callsignOverridesData)
        {
            FileHelper helper = FileHelper.Instance;
            string path = helper.GetStbAppDataFile(CALLSIGN_OVERRIDES_FILE);

            if (! File.Exists(path))
            {
                // Overrides also have no per-language variant.
                path = CALLSIGN_OVERRIDES_DEFAULT_PATH;
            }
            
            // Overrides reuse the key/value loader, so each line is "key,value" and the
            // container's previous contents are replaced.
            LoadStringCollection(callsignOverridesData, path, false, true);
        }
    }
}
