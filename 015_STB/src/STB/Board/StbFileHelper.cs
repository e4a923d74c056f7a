/*
 * Reads comma-separated UTF-8 text files of column headings, flight state translations, airline
 * records and callsign overrides into a collection the caller passes in. Each loader that takes no
 * path looks first in the per-user application data location from FileHelper and falls back to a
 * relative default path; language-specific names come from Language.getNLSFileName. The loaders
 * that take a path share one pattern: stop with a dialogue on a zero-length file, pick a branch by
 * the runtime type of the target, skip blank and '#' lines, split on commas, and optionally report
 * counts through Language.Dialogue. All members are static and keep no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text;

using FSObjects;
using STB.Messages;
using STB.Utilities;

using Aircraft = FSObjects.Aircraft;
using Flights = FSObjects.Flights;

namespace STB.Board
{
    /// <summary>
    /// Static entry points only; every method takes the target collection as a plain object and
    /// picks its handling from the runtime type, so a target of an unsupported type is read but
    /// left unfilled.
    /// </summary>
    public sealed class StbFileHelper
    {
        // NLS files
        public const string COLUMN_HEADINGS_FILE = "ColumnHeadings.txt";
        /// <summary>
        /// Default paths are relative, so they resolve against the process's current working
        /// directory rather than the application data location.
        /// </summary>
        public const string COLUMN_HEADINGS_DEFAULT_PATH = "Data/NLS/ColumnHeadings.txt";
        public const string ARRIVAL_TRANSLATIONS_FILE = "ArrivalStates.txt";
        public const string DEPARTURE_TRANSLATIONS_FILE = "DepartureStates.txt";
        /// <summary>
        /// The state translation default paths go through Language.getNLSFileName with the language
        /// code before use, just as the column heading default path does.
        /// </summary>
        public const string ARRIVAL_TRANSLATIONS_DEFAULT_PATH = "Data//NLS//ArrivalStates.txt";
        public const string DEPARTURE_TRANSLATIONS_DEFAULT_PATH = "Data//NLS//DepartureStates.txt";

        // Data files
        public const string AIRLINE_FILE = "Airlines.txt";
        public const string AIRLINE_DEFAULT_PATH = "Data/Airlines.txt";
        public const string CALLSIGN_OVERRIDES_FILE = "CallsignOverrides.txt";
        public const string CALLSIGN_OVERRIDES_DEFAULT_PATH = "Data/CallsignOverrides.txt";

        /// <summary>
        /// Positions in the comma-split line: KEY selects field 0 and VALUE selects field 1.
        /// </summary>
        private enum STRING_CACHE_COLUMNS
        {
            KEY,
            VALUE
        }

        /// <param name="dataCollection">Hashtable, Dictionary or DataTable</param>
        public static void LoadColumnHeadings(object dataCollection, string languageCode)
        {
            // FileHelper is used only to turn a bare file name into a path under the application
            // data location.
            FileHelper fileHelper = FileHelper.Instance;

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("LoadColumnHeadings: FileHelper Instance {0}", fileHelper));

            // NLS file in app data?            
            string fileName = Language.getNLSFileName(COLUMN_HEADINGS_FILE, languageCode);
            // The language-specific name is looked up in application data first, so a copy placed
            // there takes precedence over the installed default.
            string appDataPath = fileHelper.GetStbAppDataFile(fileName);

            // Yes, it is there
            if (File.Exists(appDataPath))
                LoadStringCollection(dataCollection, appDataPath, false, true);
            else // No, get it from the installation data directory
            {
                // The fallback also goes through getNLSFileName, so the installed default is
                // language-specific too.
                string filePath = Language.getNLSFileName(COLUMN_HEADINGS_DEFAULT_PATH, languageCode);
                // clearObject is true on both branches, so headings from an earlier load are
                // dropped rather than merged.
                LoadStringCollection(dataCollection, filePath, false, true);
            }
        }

        /// <summary>
        /// Same lookup order as column headings but with no language code; the airline loader
        /// always clears its target, so no flag is passed for that.
        /// </summary>
        public static void LoadAirlineData(object airlineDatabase)
        {
            FileHelper fileHelper = FileHelper.Instance;
            string appDataPath = fileHelper.GetStbAppDataFile(AIRLINE_FILE);

            if (File.Exists(appDataPath))
                LoadAirlineData(airlineDatabase, appDataPath, false);
            else
                LoadAirlineData(airlineDatabase, AIRLINE_DEFAULT_PATH, false);
        }

        /// <summary>
        /// Accepts a Hashtable, a Dictionary&lt;string, string&gt; or a DataTable; clearObject
        /// empties it first, and confirmationMessage shows how many entries were stored against how
        /// many data lines were read.
        /// </summary>
        public static void LoadStringCollection(object anObject, string path, bool confirmationMessage, bool clearObject)
        {
            FileInfo fi = new FileInfo(path);
            // FileInfo.Length throws FileNotFoundException for a missing file, so callers check
            // existence before choosing a path; an existing empty file only produces a dialogue
            // and leaves the target untouched, even when clearObject is true.
            if (fi.Length == 0)
            {
                string[] param = new string[1];
                param[0] = path;
                Language.Dialogue(Language.STRING_KEYS.ZERO_LENGTH_TEXT_FILE, param);
                return;
            }

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("LoadStringCollection: Reading string data from {0}", path));

            // Do we have a hash table ?
            Hashtable ht = null;
            DataTable dt = null;
            Dictionary<string, string> dict = null;
            // The target is cleared here, before reading starts, so an exception later in the read
            // leaves it empty or part filled.
            if (anObject is Hashtable)
            {
                ht = (Hashtable)anObject;
                if (clearObject)
                    ht.Clear();
            }
            else if (anObject is Dictionary<string, string>)
            {
                dict = (Dictionary<string, string>)anObject;
                if (clearObject)
                    dict.Clear();
            }
            else if (anObject is DataTable)
            {
                dt = (DataTable)anObject;
                if (clearObject)
                    dt.Rows.Clear();
            }
            
            StreamReader sr = new StreamReader(path, Encoding.UTF8);
            string input = null;
            // The counters are UInt16 and the arithmetic is unchecked by default, so they wrap to
            // zero after 65535 lines.
            UInt16 iLineCount = 0;
            UInt16 keycount = 0;

            while ((input = sr.ReadLine()) != null)
            {
                // Remove extraneous whitespace
                input = input.Trim();

                // Is this a comment line?
                if (input.Equals("") || (input[0] == '#'))
                    continue;

                // Every non-comment line is counted even if it is later skipped for lacking a
                // comma, so keycount can be lower: the lines "A,x", "B" and "# note" give 1 entry
                // out of 2.
                iLineCount++;
                string[] split = input.Split(new Char[] { ',' });

                // A line with no comma yields a single field and is skipped without any message.
                if (split.Length > 1)
                {
                    if (anObject is Hashtable)
                    {
                        // A key that is already present is removed first so the value from this
                        // file replaces it, because Hashtable.Add throws on a duplicate key.
                        if (ht.Contains(split[(int)STRING_CACHE_COLUMNS.KEY]))
                            ht.Remove(split[(int)STRING_CACHE_COLUMNS.KEY]);

                        // Only the part before the first comma is the key and only the part
                        // between the first and second comma is kept as the value, so a value with
                        // a comma is cut short.
                        ht.Add(split[(int)STRING_CACHE_COLUMNS.KEY], split[(int)STRING_CACHE_COLUMNS.VALUE].Trim());
                        keycount++;
                    }
                    else if (anObject is Dictionary<string, string>)
                    {
                        // As with the Hashtable, the last occurrence of a key wins: "K,a" followed
                        // by "K,b" leaves K mapped to "b".
                        if (dict.ContainsKey(split[(int)STRING_CACHE_COLUMNS.KEY]))
                            dict.Remove(split[(int)STRING_CACHE_COLUMNS.KEY]);

                        dict.Add(split[(int)STRING_CACHE_COLUMNS.KEY], split[(int)STRING_CACHE_COLUMNS.VALUE].Trim());
                        keycount++;
                    }
                    else if (anObject is DataTable)
                    {
                        // When the table was not cleared, any existing row with the same key is
                        // deleted so the new line replaces it; Rows.Find needs a primary key on
                        // the table and throws MissingPrimaryKeyException without one.
                        if (!clearObject)
                        {// search for the correct value pair to remove..                            
                            DataRow dRow = dt.Rows.Find(split[(int)STRING_CACHE_COLUMNS.KEY]);
                            if(dRow != null)
                                dRow.Delete();
                        }
                        // Add at the end
                        dt.Rows.Add(split);
                        keycount++;
                    }
                }
            }
            sr.Close();

            // The message receives the stored entry count first and the data line count second,
            // matching the order in the dialogue text.
            if(confirmationMessage)
            {
                string[] param = new string[2];

                //The first keycount, the total number of keys
                param[0] = keycount.ToString();
                
                //The second found, the total number of lines in the file
                param[1] = iLineCount.ToString();

                //dialogue string HT_FILE_READ:"Read {0} data entries out of {1} entries from file"
                Language.Dialogue(Language.STRING_KEYS.TEXT_LOADED , param);
            }
        }

        /// <summary>
        /// Picks the arrival or departure file by context; any other context loads nothing.
        /// </summary>
        public static void LoadStateTranslations(object dataCollection, string languageCode, Aircraft.FLIGHT_CONTEXT context)
        {
            string file;
            FileHelper fileHelper = FileHelper.Instance;

            if (context.Equals(Aircraft.FLIGHT_CONTEXT.ARRIVALS))
            {
                // Look in app data directory first
                string fileName = Language.getNLSFileName(ARRIVAL_TRANSLATIONS_FILE, languageCode);
                file = fileHelper.GetStbAppDataFile(fileName);

                if (!File.Exists(file))
                {
                    // Take from base or installation data directory
                    file = Language.getNLSFileName(ARRIVAL_TRANSLATIONS_DEFAULT_PATH, languageCode);
                }                

                // Loaded with clearObject true, which empties a DataTable target; an array target
                // is only overwritten cell by cell.
                LoadStateTranslations(dataCollection, file, Aircraft.FLIGHT_CONTEXT.ARRIVALS, false, true);
            }
            else if (context.Equals(Aircraft.FLIGHT_CONTEXT.DEPARTURES))
            {
                // Look in app data directory first
                string fileName = Language.getNLSFileName(DEPARTURE_TRANSLATIONS_FILE, languageCode);
                file = fileHelper.GetStbAppDataFile(fileName);

                if (!File.Exists(file))
                {
                    // Take from base or installation data directory
                    file = Language.getNLSFileName(DEPARTURE_TRANSLATIONS_DEFAULT_PATH, languageCode);
                }

                LoadStateTranslations(dataCollection, file, Aircraft.FLIGHT_CONTEXT.DEPARTURES, false, true);
            }
        }

        /// <summary>
        /// Each data line is "flightType,state,translation", and the state is parsed against the
        /// arrival or departure state enum according to the context; the target is a DataTable or a
        /// three-dimensional string array indexed by context, flight type and state.
        /// </summary>
        public static void LoadStateTranslations(object anObject, string path,
                                            Aircraft.FLIGHT_CONTEXT context, bool confirmationMessage, bool clearObject)
        {

            FileInfo fi = new FileInfo(path);
            if (fi.Length == 0)
            {
                string[] parameters = new string[1];
                parameters[0] = path;
                Language.Dialogue(Language.STRING_KEYS.ZERO_LENGTH_TEXT_FILE, parameters);
                return;
            }

            DataTable dt = null;
            String[, ,] arr = null;

            // Do we have a hash table ?
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("LoadStateTranslations: Reading context {0} from {1} into object {2}.",
                                                context, path, anObject));
            // clearObject applies only to a DataTable; array cells not named in the file keep
            // their earlier values.
            if (anObject is DataTable)
            {
                dt = (DataTable)anObject;
                if (clearObject) dt.Rows.Clear();
            }
            else if (anObject is String[, ,])
                arr = (String[, ,])anObject;
                        
            StreamReader sr = new StreamReader(path, Encoding.UTF8);
            string input = null;
            UInt16 keycount = 0;
            UInt16 iLineCount = 0;

            while ((input = sr.ReadLine()) != null)
            {
                // Remove extraneous whitespace
                input = input.Trim();

                // Is this a comment line?
                if (input.Equals("") || (input[0] == '#'))
                    continue;

                iLineCount++;
                // Both counters grow on every data line, so the confirmation always reports equal
                // numbers.
                keycount++;
                string[] split = input.Split(new Char[] { ',' });
                // Enum.Parse ignores case but throws ArgumentException for an unknown or empty
                // name, and a line with fewer than three fields throws IndexOutOfRangeException;
                // neither is caught here, so one bad line ends the load with the reader still
                // open.
                Aircraft.FLIGHT_TYPE ftype = (Aircraft.FLIGHT_TYPE)Enum.Parse(typeof(Aircraft.FLIGHT_TYPE), split[0], true);

                if (context.Equals(Aircraft.FLIGHT_CONTEXT.DEPARTURES))
                {
                    Flights.NORMALISED_DEPARTURE_STATE state = (Flights.NORMALISED_DEPARTURE_STATE)Enum.Parse(typeof(Flights.NORMALISED_DEPARTURE_STATE), split[1], true);

                    if (anObject is String[,,])
                        arr[(UInt16)context, (UInt16)ftype, (UInt16)state] = split[2];
                    else if (anObject is DataTable)
                    {
                        DataRow drow = dt.NewRow();
                        drow[(int)AirlineDepartureStates.COLUMNS.FLIGHT_TYPE] = ftype;
                        drow[(int)AirlineDepartureStates.COLUMNS.STATE] = state;
                        // Only the third field is kept, so a translation containing a comma is cut
                        // at that comma.
                        drow[(int)AirlineDepartureStates.COLUMNS.TRANSLATION] = split[2];
                        dt.Rows.Add(drow);
                    }
                }
                else
                {
                    // This branch handles ARRIVALS and any context other than DEPARTURES.
                    Flights.NORMALISED_ARRIVAL_STATE state = (Flights.NORMALISED_ARRIVAL_STATE)Enum.Parse(typeof(Flights.NORMALISED_ARRIVAL_STATE), split[1], true);
                    if (anObject is string[, ,])
                    {
                        arr[(UInt16)context, (UInt16)ftype, (UInt16)state] = split[2];
                    }
                    else if (anObject is DataTable)
                    {
                        DataRow drow = dt.NewRow();

                        drow[(int)AirlineArrivalStates.COLUMNS.FLIGHT_TYPE] = ftype;
                        drow[(int)AirlineArrivalStates.COLUMNS.STATE] = state;
                        drow[(int)AirlineArrivalStates.COLUMNS.TRANSLATION] = split[2];
                        dt.Rows.Add(drow);
                    }
                }
            }
            sr.Close();

            if (confirmationMessage)
            {
                string[] param = new string[2];
                //The first keycount, the total number of keys
                param[0] = keycount.ToString();
                
                //The second found, the total number of lines in the file
                param[1] = iLineCount.ToString();

                Language.Dialogue(Language.STRING_KEYS.TEXT_LOADED, param);
            }
        }

        /// <summary>
        /// Each line is "airline,callsign,altChar,altInt,flightType"; the target, either a
        /// DataTable or a Dictionary keyed by airline, is always cleared first regardless of any
        /// flag.
        /// </summary>
        public static void LoadAirlineData(object airlineDatabase, string path, bool confirmationMessage)
        {
            FileInfo fi = new FileInfo(path);
            if (fi.Length == 0)
            {
                string[] param = new string[1];
                param[0] = path;
                Language.Dialogue(Language.STRING_KEYS.ZERO_LENGTH_TEXT_FILE, param);
                return;
            }

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("Reading airline data from {0}", path));

            // Do we have a hash table ?
            DataTable dt = null;
            Dictionary<string, Airline.CONFIGURATION_DATA> dict = null;
            if (airlineDatabase is DataTable)
            {
                dt = (DataTable)airlineDatabase;
                dt.Clear();
            }
            else if (airlineDatabase is Dictionary<string, Airline.CONFIGURATION_DATA>)
            {
                dict = (Dictionary<string, Airline.CONFIGURATION_DATA>)airlineDatabase;
                dict.Clear();
            }

            StreamReader sr = new StreamReader(path, Encoding.UTF8);
            string input = null;
            UInt16 inputCount = 0;
            UInt16 keyCount = 0;

            while ((input = sr.ReadLine()) != null)
            {
                // Remove extraneous whitespace
                input = input.Trim();

                // Is this a comment line?
                if (input.Equals("") || (input[0] == '#'))
                    continue;

                inputCount++;
              
                // The split fields are indexed by Airline.DATA_COLUMNS in the dictionary branch,
                // so that enum's order must match the field order in the file.
                string[] split = input.Split(new Char[] { ',' });

                try
                {
                    // Process data 
                    Aircraft.FLIGHT_TYPE flightType = (Aircraft.FLIGHT_TYPE)Enum.Parse(typeof(Aircraft.FLIGHT_TYPE), split[4], true);

                    if (airlineDatabase is DataTable)
                    {
                        split[4] = flightType.GetHashCode().ToString();

                        DataRow drow = dt.NewRow();
                        drow[(int)Airline.DATA_COLUMNS.AIRLINE] = split[0];
                        drow[(int)Airline.DATA_COLUMNS.CALLSIGN] = split[1];
                        drow[(int)Airline.DATA_COLUMNS.CALLSIGN_ALT_CHAR] = split[2];
                        drow[(int)Airline.DATA_COLUMNS.CALLSIGN_ALT_INT] = split[3];
                        drow[(int)Airline.DATA_COLUMNS.FLIGHT_TYPE] = flightType;

                        try
                        {
                            // A ConstraintException, for example a duplicate primary key, is only
                            // traced, so the row is skipped and the first row with that key stays.
                            dt.Rows.Add(drow);
                            keyCount++;
                        }
                        catch(ConstraintException ex)
                        {                            
                            if(TraceLog.isActive)
                                TraceLog.Write(String.Format("LoadAirlineData, input:{0}, exception:{1}", input, ex));
                        }
                    }
                    else if (airlineDatabase is Dictionary<string, Airline.CONFIGURATION_DATA>)
                    {
                        // A duplicate airline is skipped silently, so here the first occurrence
                        // wins, the opposite of LoadStringCollection, where the last occurrence
                        // replaces earlier ones.
                        if (!dict.ContainsKey(split[(int)Airline.DATA_COLUMNS.AIRLINE]))
                        {
                            dict.Add(split[(int)Airline.DATA_COLUMNS.AIRLINE],
                                     new Airline.CONFIGURATION_DATA(split[(int)Airline.DATA_COLUMNS.CALLSIGN],
                                                                    split[(int)Airline.DATA_COLUMNS.CALLSIGN_ALT_CHAR],
                                                                    split[(int)Airline.DATA_COLUMNS.CALLSIGN_ALT_INT],
                                                                    flightType));
                            keyCount++;
                        }
                    }
                }
                catch (Exception e) when (e is System.ArgumentException || e is IndexOutOfRangeException)
                {
                    // 119	"A flight type for ICAO ({0}) has not been described, not including this entry."
                    Language.Dialogue(Language.STRING_KEYS.BAD_AIRLINE_RECORD, split);
                }
            }
            sr.Close();

            if (confirmationMessage)
            {
                string[] param = new string[2];

                //The first keycount, the total number of keys
                param[0] = keyCount.ToString();

                //The second found, the total number of lines in the file
                param[1] = inputCount.ToString();

                Language.Dialogue(Language.STRING_KEYS.TEXT_LOADED, param);
            }
        }

        /// <summary>
        /// Same lookup order as the airline file and no language code; the overrides go through
        /// LoadStringCollection with clearObject true, so each line is a key, a comma and a value.
        /// </summary>
        public static void LoadCallsignOverridesData(object callsignOverridesData)
        {
            FileHelper fileHelper = FileHelper.Instance;
            string appDataPath = fileHelper.GetStbAppDataFile(CALLSIGN_OVERRIDES_FILE);

            if (File.Exists(appDataPath))
                LoadStringCollection(callsignOverridesData, appDataPath, false, true);
            else
                LoadStringCollection(callsignOverridesData, CALLSIGN_OVERRIDES_DEFAULT_PATH, false, true);
        }
    }    
}
