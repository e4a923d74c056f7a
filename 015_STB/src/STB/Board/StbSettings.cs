/*
 * Holds the board's user options in public fields and persists them as key=value lines in a
 * settings text file under the application data folder. A new instance only resolves the file path
 * and records whether the file exists. SetDefaults must run before the fields are used or Clone is
 * called, either directly or through ReadFromTextFile, which calls it before overlaying the keys
 * found in the file. Three lists of column properties, one per view context, carry column
 * visibility, width, name and display order between the file and DataGridView grids through
 * CopyViewToSettings and CopySettingsToView. WriteToTextFile saves the fields and clears
 * unSavedValues, BackupSettingsFile copies the file aside, and ConvertV2ToV3 copies selected lines
 * from a V2 settings file into a new one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using STB.DeployableObjects;
using STB.Messages;
using STB.Utilities;
using System.Collections.Generic;
using System.Text;


namespace STB.Board
{
	/// <summary>
	/// This class defines an individual object that can be persisted to the user's application data folder. 
	/// The constructor creates a file name where those values can be defined.
	/// </summary>
	[Serializable]
    public sealed class StbSettings
	{
		#region Declarations

        /// <summary>
        /// Column properties for the departures view, one AIColumnProperties entry per data-table
        /// column. SetDefaultColumnDefinitions fills an empty list with 38 entries, the entry at
        /// position n named after AI_DATA_TABLE_COLUMNS value n, and ChangeColumnProperties later
        /// addresses entries by that numeric value.
        /// </summary>
        public ArrayList depColProps = new ArrayList();
        /// <summary>
        /// Arrivals counterpart of depColProps, chosen whenever a view or context is ARRIVALS.
        /// </summary>
        public ArrayList arrColProps = new ArrayList();
        /// <summary>
        /// Column properties for the ALL view context, built and updated the same way as the
        /// arrivals and departures lists.
        /// </summary>
        public ArrayList allColProps = new ArrayList();

        /// <summary>
        /// The constructor resolves this name to a full path in the application data folder, and
        /// ConvertV2ToV3 looks for a file of the same name in the V2 data folder.
        /// </summary>
        public const string SETTINGS_TEXT_FILE = "settings.txt";

        private const string AIRCRAFT_PREFIX = "Aircraft_";
        private const string AIRLINES_PREFIX = "Airlines_";
        /// <summary>
        /// Folder names below Logos/Airline, one for each AI_PACKAGE value except NONE;
        /// GetLogoFolderPath picks among them.
        /// </summary>
        private const string MYTRAFFICX_LOGOS_FOLDER = "MY_TRAFFIC_X";
        private const string JF_TRAFFIC_X_360_LOGOS_FOLDER = "TRAFFIC_X";
        private const string JF_TRAFFIC_GLOBAL_LOGOS_FOLDER = "JF_TRAFFIC_GLOBAL";
        private const string ORBX_AUS_NZ_LOGOS_FOLDER = "ORBX_FTX";
        private const string F1_ULTIMATE_TRAFFIC_LOGOS_FOLDER = "UT2";
        private const string COMBINED_MTX_UT_LOGOS_FOLDER = "MTX_UT2";
        private const string WOAI_LOGOS_FOLDER = "WOAI";

        public const string SOURCE_FOLDER = "Samples"; // Relative to App folder
        /// <summary>
        /// LOGOS_FOLDER and AIRLINES_FOLDER_IN_LOGOS form the first two levels of every path
        /// GetLogoFolderPath returns.
        /// </summary>
        public const string LOGOS_FOLDER = "Logos";
        public const string AIRLINES_FOLDER_IN_LOGOS = "Airline";

        /// <summary>
        /// Full path of the settings file, fixed in the constructor and used by reading, writing,
        /// backup and V2 import alike.
        /// </summary>
        private string _settingsPath;
        /// <summary>
        /// Set once in the constructor from File.Exists and refreshed nowhere in this class, so
        /// after WriteToTextFile or ConvertV2ToV3 creates the file this instance still reports the
        /// value found at construction, and ReadFromTextFile and BackupSettingsFile act on that
        /// value.
        /// </summary>
        private bool _settingsPathExists;    // A computed flag to ease initialization logic

        /// <summary>
        /// Display names parallel by index to languageCodesSupported; SetDefaults uses index 0 as
        /// the fallback and the matching index when the installed UI culture is listed.
        /// </summary>
        public String[] languagesSupported = new string[] {"US English", "UK English", "Svensk"};
        public String[] languageCodesSupported = new string[] { "en-US", "en-GB", "sv-SE" };
        /// <summary>
        /// SetDefaults sets NONE, which GetLogoFolderPath rejects with an exception, so another
        /// package must be chosen before a logo folder is asked for.
        /// </summary>
        public AI_PACKAGE aiPackage;

        /// <summary>
        /// Should be set true when saved values are no longer in synch with the settings file. 
        /// </summary>
        public bool unSavedValues;

		//
		// User values from file are listed below
		//
        public String version;
        /// <summary>
        /// Written and read under the key enableScrollBarsValue rather than the field's own name.
        /// </summary>
        public bool areScrollBarsEnabled;
        public bool alwaysOnTopValue;
        public DISPLAY_MODE displayMode;
        public ALTERNATE_COLOUR_COLUMN alternateColourColumn;
        public bool hideDepartedDepartures;
        /// <summary>
        /// Persisted under the key disposeInterface.
        /// </summary>
        public bool disposeSimConnect;
        public bool defaultNonBglDepTime;
        public bool defaultNonBglArrTime;
        
        /// <summary>
        /// These periods are counted in seconds, as SetDefaults' comments show with 900 for 15
        /// minutes and 1800 for 30; as ushort they top out at 65535 seconds, about 18.2 hours.
        /// </summary>
        public ushort remainsInViewPeriod;
        /// <summary>
        /// Persisted under the key terminatedArrivalPeriod.
        /// </summary>
        public ushort terminatedFlightPeriod;
        public ushort baggageReclaimPeriod;
        public ushort finalCallExtendedPeriod;

        // ATC DELETE LOGIC
        public ushort closedFlightPeriod;

        public ushort distancePrecision;


        public ushort removeDeparturesPeriod;   // New to V3 SP4

        /// <summary>
        /// Arrival offset in seconds; arrivalOffsetMinutes holds the same span in whole minutes.
        /// ReadFromTextFile sets both from the one stored seconds value and WriteToTextFile stores
        /// only the seconds, so a change made only to arrivalOffsetMinutes is lost on the next save
        /// and reload.
        /// </summary>
        public int arrivalScheduleOffset;
        public ushort arrivalOffsetMinutes;

        public ushort airportMovementThreshold;
        /// <summary>
        /// Copied as read from the file in the current culture's number format; SetDefaults uses
        /// 0.1.
        /// </summary>
        public float chaseInitialDistance;
        public ushort chaseInitialBearing;
        public short chaseAltitudeOffset;
        /// <summary>
        /// Hot-key strings are stored verbatim. SetDefaults leaves them null, but a null key is
        /// written as an empty value and reads back as an empty string, not null.
        /// </summary>
        public String fsPreviousKey;
        public String fsNextKey;
        public String fsArrivalsKey;
        public String fsDeparturesKey;
        /// <summary>
        /// Fonts are rebuilt from bold, name, size and italic tokens when read, so any other style
        /// flag, such as underline, does not survive a save and reload.
        /// </summary>
        public Font rowTextFont;
        public Color rowTextColour;
        public Font columnHeadingFont;
        public Color columnHeadingColour;
        public Font boardHeadingFont;
        public Color boardHeadingColour;
        public Font rbiFont;
        public Font fsDateFont;
        public Font fsTimeFont;
        public Font airportSelectionFont;
        public Font msgBoxFont;
        /// <summary>
        /// Back colours of alternating rows. When the file has no flightHeadingBackColour key,
        /// ReadFromTextFile copies row1BackColour into flightHeadingBackColour.
        /// </summary>
        public Color row1BackColour;
        public Color row2BackColour;

        public Color alternateColumnColour;
        public bool enableContextColours;
        /// <summary>
        /// Foreground and fill colours for one flight state plus a flag for drawing no fill; it
        /// round-trips through a comma-separated text of two ARGB integers and a boolean.
        /// </summary>
        public struct TextColour
        {
            public Color fore;
            public Color fill;
            public bool transparentFill;
            /// <summary>
            /// Copy constructor; because TextColour is a struct, plain assignment would give the
            /// same field values.
            /// </summary>
            public TextColour(StbSettings.TextColour toClone)
            {
                fore = toClone.fore;
                fill = toClone.fill;
                transparentFill = toClone.transparentFill;
            }
            /// <summary>
            /// Parses the text ToString writes. For example "-1,-65536,False" gives white text on a
            /// red fill that is drawn. Fewer than three comma-separated parts throw
            /// IndexOutOfRangeException, and a non-numeric or non-boolean part makes Convert throw
            /// FormatException, which ReadFromTextFile does not catch.
            /// </summary>
            public TextColour(String fromString)
            {
                String[] val = fromString.Split(',');
                fore = Color.FromArgb(System.Convert.ToInt32(val[0]));
                fill = Color.FromArgb(System.Convert.ToInt32(val[1]));
                transparentFill = System.Convert.ToBoolean(val[2]);
            }
            /// <summary>
            /// Emits fore and fill as signed ARGB integers and the flag as True or False, the
            /// layout the string constructor reads.
            /// </summary>
            public override String ToString()
            {
                return String.Format("{0},{1},{2}", fore.ToArgb(), fill.ToArgb(), transparentFill);
            }
        }
        /// <summary>
        /// SetDefaults assigns the members of these struct fields one by one, while
        /// ReadFromTextFile replaces a whole struct from one line.
        /// </summary>
        public TextColour boardingTextColours;
        public TextColour departedTextColours;
        public TextColour arrivedTextColours;
        public TextColour delayedTextColours;
        public TextColour cancelledTextColours;
        public Color flightHeadingBackColour;
        public Color boardBackColour;
        public Color controlsBackColour;

        /// <summary>
        /// ReadFromTextFile and SetDefaults both end by passing languageCode to
        /// Language.setCulture, so the code, not the display name, drives the culture.
        /// </summary>
        public string language;
        public string languageCode;

        public bool showTodaysDataOnly;

        /// <summary>
        /// The grid's airline logo column is sized from airlineLogoWidth:
        /// SetDefaultColumnDefinitions seeds it with this width and CopySettingsToView applies it
        /// plus 5.
        /// </summary>
        public ushort airlineLogoWidth;
        public ushort airlineLogoHeight;
        public ushort airportLogoWidth;
        public ushort airportLogoHeight;
        /// <summary>
        /// Prediction window in seconds, default 28800 (8 hours), read with uint.TryParse.
        /// </summary>
        public uint predictionPeriod;
        public uint defaultFlapsHandle;

        /// <summary>
        /// AI traffic packages to which the logo folders are keyed; NONE has no folder.
        /// </summary>
        public enum AI_PACKAGE
        {
            MY_TRAFFIC_X,
            TRAFFIC_X,
            WOAI,
            ORBX_FTX,
            UT2,
            MTX_UT2,
            JF_TRAFFIC_GLOBAL,
            NONE
        }

        /// <summary>
        /// Saved by member name and restored with Enum.Parse, so a file holding a name no longer
        /// defined makes Enum.Parse throw ArgumentException.
        /// </summary>
        public enum DISPLAY_MODE : byte
        {
            NO_VALUE,
            SUMMARY,
            DETAIL,
            PREDICTIONS
        }

        /// <summary>
        /// Saved and restored by member name in the same way as DISPLAY_MODE; SetDefaults chooses
        /// AIRPORTS.
        /// </summary>
        public enum ALTERNATE_COLOUR_COLUMN : byte
        {
            OFF,
            AIRPORTS,
            STATES,
            FLIGHT_NUMBER,
            TIMES
        }

        public enum DEPARTURE_FLIGHT_NUMBER_MODE : byte
        {
            USE_SIM_VALUE,
            GENERATE_RANDOM_VALUE,
            USE_STB_SCHEDULE
        }

        /// <summary>
        /// Null by default; written as an empty value when null, so a reload yields an empty
        /// string.
        /// </summary>
        public string userLogoPath;

        public string airportSample;

        public bool hideDuplicates;

        public bool enforceApproachSeparation;

        /// <summary>
        /// Nautical miles per SetDefaults; saved and parsed in the current culture's number format.
        /// </summary>
        public float minimumSeparation;

        public float warpDecisionPoint;

        public bool listAirportsOutsideBubble;

        public bool autoLayout;

        /// <summary>
        /// Read, written back and copied by Clone under the legacy key autoSelectAirport.
        /// </summary>
        public bool autoSelectAirportDeprecated;

        public bool autoFollowAirport;

        public bool autoConnect;

        public bool foldToUpperCase;

        public bool recoverTaxiInKill;

        public bool recoverStuckAircraft;

        public bool switchViewForShadow;

        public bool useSTBServerForDeleteAI; // NEW to STB V3 SP3

        /// <summary>
        /// Persisted under the key followAIDistance; SetDefaults gives 10.
        /// </summary>
        public ushort followAiDistance;

        public bool hideNotInService;
        public bool hideUt2LateDeps;
        public bool hideIncomplete;
        

        /// <summary>
        /// Persisted under notInServicePeriod and, like delayedFlightPeriod, defaulted to 1800
        /// seconds.
        /// </summary>
        public ushort notInServicePeriod;

        /// <summary>
        /// Persisted under the key delayedDeparturePeriod and read through a short, which limits
        /// the values that load to 0 through 32767 seconds.
        /// </summary>
        public ushort delayedFlightPeriod;

        public bool ut2Enabled;
        public bool autoDock;
        public bool honourIfrSliders;
        public bool honourVfrSliders;
        // the board window's opacity (1 = opaque)
        public float transparency;
        public UserAircraft.FINAL_CALL_EVENT finalCallEvent;
		#endregion

		#region Constructors
		/// <summary>
		/// Resolves the settings path and records whether the file exists, leaving the option
		/// fields at their language defaults (false, zero or null); SetDefaults or ReadFromTextFile
		/// must follow before the settings are used.
		/// </summary>
		public StbSettings()
		{
			this._settingsPath = FileHelper.Instance.GetStbAppDataFile(SETTINGS_TEXT_FILE);

			if (File.Exists(this._settingsPath)) _settingsPathExists = true;

			//
			// Do not call SetDefaults because there's no storage
			// defined and the caller is not always ready to instantiate.
			//
		} 
		#endregion

        /// <summary>
        /// Returns the logo folder path for the given package, relative to the App folder.
        /// </summary>
        /// <param name="aiPackage"></param>
        /// <returns>Path of the folder containing the airline logos.</returns>
        public static string GetLogoFolderPath(AI_PACKAGE aiPackage)
        {
            // Joins Logos, Airline and the package folder with the platform separator and no
            // leading separator, so the result stays relative; on Windows WOAI gives
            // Logos\Airline\WOAI.
            StringBuilder logosFolderPath = new StringBuilder(LOGOS_FOLDER);
            logosFolderPath.Append(System.IO.Path.DirectorySeparatorChar);
            logosFolderPath.Append(AIRLINES_FOLDER_IN_LOGOS);
            logosFolderPath.Append(System.IO.Path.DirectorySeparatorChar);
            switch (aiPackage)
            {
                case AI_PACKAGE.JF_TRAFFIC_GLOBAL:
                    logosFolderPath.Append( JF_TRAFFIC_GLOBAL_LOGOS_FOLDER);
                    break;
                case AI_PACKAGE.MTX_UT2:
                    logosFolderPath.Append(COMBINED_MTX_UT_LOGOS_FOLDER);
                    break;
                case AI_PACKAGE.MY_TRAFFIC_X:
                    logosFolderPath.Append(MYTRAFFICX_LOGOS_FOLDER);
                    break;
                case AI_PACKAGE.ORBX_FTX:
                    logosFolderPath.Append(ORBX_AUS_NZ_LOGOS_FOLDER);
                    break;
                case AI_PACKAGE.TRAFFIC_X:
                    logosFolderPath.Append(JF_TRAFFIC_X_360_LOGOS_FOLDER);
                    break;
                case AI_PACKAGE.UT2:
                    logosFolderPath.Append( F1_ULTIMATE_TRAFFIC_LOGOS_FOLDER);
                    break;
                case AI_PACKAGE.WOAI:
                    logosFolderPath.Append( WOAI_LOGOS_FOLDER);
                    break;
                // NONE, or any value outside the enum, lands here and throws
                // InvalidOperationException instead of returning a path.
                default:
                    throw new InvalidOperationException("StbSettings.GetContentConfigFile Unexpected AI Package Type " + aiPackage.ToString());
            }

            return logosFolderPath.ToString();
        }

        #region Accessor Methods
        /// <summary>
        /// Returns the existence flag captured in the constructor, not a fresh File.Exists check.
        /// </summary>
        public bool SettingsPathExists
        {
            get { return _settingsPathExists; }
        }
		#endregion

		#region Public Methods
        private static string getVersionString(Version v)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(STB.Messages.Language.GetNLSText(Language.STRING_KEYS.VERSION));
            builder.Append(" ");
            builder.Append(v.Major);
            builder.Append(", ");
            builder.Append(STB.Messages.Language.GetNLSText(Language.STRING_KEYS.RELEASE));
            builder.Append(" ");
            builder.Append(v.Minor);
            builder.Append(", ");
            builder.Append(STB.Messages.Language.GetNLSText(Language.STRING_KEYS.BUILD));
            builder.Append(" ");
            builder.Append(v.Build);
            builder.Append(", ");
            builder.Append(STB.Messages.Language.GetNLSText(Language.STRING_KEYS.REVISION));
            builder.Append(" ");
            builder.Append(v.Revision);

            return builder.ToString();
        }

        /// <summary>
        /// Initialize to default values in preparation for new options being set.
        /// </summary>
        public void SetDefaults()
        {
            // The version field takes the running program's version. ReadFromTextFile skips the
            // file's first line, which WriteToTextFile fills with version, so a saved version
            // replaces this one only when its key appears on a later line.
            this.version = VRMF.getVersion().ToString();       // The version of settings will ALWAYS match the launched version!
            this.areScrollBarsEnabled = true; // Scroll bars are a user turn off value
            this.alwaysOnTopValue = false;
            this.displayMode = DISPLAY_MODE.PREDICTIONS; // Show all elements
            this.alternateColourColumn = ALTERNATE_COLOUR_COLUMN.AIRPORTS; // Default alternate column colours to display
            this.aiPackage = AI_PACKAGE.NONE;
            this.disposeSimConnect = false;
            this.defaultNonBglDepTime = true;
            this.defaultNonBglArrTime = true;
            this.hideDepartedDepartures = false;
            this.remainsInViewPeriod = 900;     // After departure aircraft remain in view default value = 15 minutes
            this.terminatedFlightPeriod = 1800; // After arrival aircraft remain in view default value = 30 minutes
            this.baggageReclaimPeriod = 1800;  // 30 mins
            this.removeDeparturesPeriod = 1800;  // 30 mins
            // arrivalScheduleOffset in seconds and arrivalOffsetMinutes in minutes describe the
            // same 15-minute offset and agree: 900 / 60 = 15.
            this.arrivalScheduleOffset = 900;  // 15 mins
            this.arrivalOffsetMinutes = 15;    // 15 mins
            this.airportMovementThreshold = 8;
            this.chaseInitialDistance = 0.1f;
            this.chaseInitialBearing = 180;
            this.chaseAltitudeOffset = 50;
            this.fsPreviousKey = null; // No default value for hot keys
            this.fsNextKey = null;
            this.fsArrivalsKey = null;
            this.fsDeparturesKey = null;
            // Fresh Font objects are created on every call, so calling SetDefaults again replaces
            // the previous font references instead of reusing them.
            this.rowTextFont = new Font("Arial", 10, System.Drawing.FontStyle.Regular);
            this.rowTextColour = System.Drawing.Color.Yellow;
            this.columnHeadingFont = new Font("Arial", 10, System.Drawing.FontStyle.Bold);
            this.columnHeadingColour = System.Drawing.Color.White;
            this.boardHeadingFont = new Font("Arial", 16, System.Drawing.FontStyle.Regular);
            this.boardHeadingColour = System.Drawing.Color.Yellow;
            this.rbiFont = new Font("Microsoft Sans Serif", 8, System.Drawing.FontStyle.Regular);
            this.fsDateFont = new Font("Arial", 8, System.Drawing.FontStyle.Regular);
            this.fsTimeFont = new Font("Arial", 18, System.Drawing.FontStyle.Regular);
            this.msgBoxFont = new Font("Microsoft Sans Serif", 8, System.Drawing.FontStyle.Regular);
            this.airportSelectionFont = new Font("Arial", 10, System.Drawing.FontStyle.Regular);
            this.alternateColumnColour = System.Drawing.Color.White;
            this.enableContextColours = true;
            // Each TextColour field is a struct held by value, so its members are assigned in
            // place without constructing it first.
            this.boardingTextColours.fore = System.Drawing.Color.White;
            this.boardingTextColours.fill = System.Drawing.Color.ForestGreen;
            this.boardingTextColours.transparentFill = false;
            this.departedTextColours.fore = System.Drawing.Color.Red;
            this.departedTextColours.fill = System.Drawing.Color.Black;
            this.departedTextColours.transparentFill = true;
            this.arrivedTextColours.fore = System.Drawing.Color.LawnGreen;
            this.arrivedTextColours.fill = System.Drawing.Color.Black;
            this.arrivedTextColours.transparentFill = true;
            this.delayedTextColours.fore = System.Drawing.Color.White;
            this.delayedTextColours.fill = System.Drawing.Color.Red;
            this.delayedTextColours.transparentFill = false;
            this.cancelledTextColours.fore = System.Drawing.Color.White;
            this.cancelledTextColours.fill = System.Drawing.Color.Red;
            this.cancelledTextColours.transparentFill = false;
            this.row1BackColour = System.Drawing.Color.Black;
            this.row2BackColour = Color.FromArgb(32, 32, 32); // Setting a dark grey value not black
            this.boardBackColour = System.Drawing.Color.Black;
            this.controlsBackColour = Color.FromArgb(32, 32, 32);
            // The flight heading takes row 1's colour by default, the same rule ReadFromTextFile
            // applies when a file lacks flightHeadingBackColour.
            this.flightHeadingBackColour = this.row1BackColour;

            // US English is the fallback; the installed-culture loop below may replace both name
            // and code.
            this.language = languagesSupported[0];
            this.languageCode = languageCodesSupported[0]; // Note that SetDefaults may be called after choice of language so this is necessary

            this.finalCallExtendedPeriod = 600;

            this.closedFlightPeriod = 900;

            this.distancePrecision = 3;
            this.showTodaysDataOnly = false;
            this.airlineLogoHeight = 25;
            // airlineLogoWidth has to be set before SetDefaultColumnDefinitions runs at the end of
            // this method, because that call seeds the AIRLINE_LOGO column width from it.
            this.airlineLogoWidth = 125;
            this.airportLogoHeight = 48;
            this.airportLogoWidth = 130;
            this.predictionPeriod = 8 * 60 * 60;  // 8hrs, 480mins or 28800s
            this.defaultFlapsHandle = 3;

            this.autoDock = true;
            this.hideIncomplete = false;
            this.hideNotInService = false;
            this.userLogoPath = null;
            // Asks the deployer, so a fresh settings set reflects whether UT2 is installed at the
            // time SetDefaults runs.
            this.ut2Enabled = Ut2Deployer.IsInstalled();

            this.honourIfrSliders = true;
            this.honourVfrSliders = true;
            this.transparency = 1.0f;
            this.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;

            this.airportSample = "Seattle Boeing Field-King Co (A:00, D:00)";

            this.enforceApproachSeparation = true;

            this.minimumSeparation = 3; // in nautical miles

            this.warpDecisionPoint = 5;

            this.listAirportsOutsideBubble = false;

            this.autoLayout = true;

            this.autoSelectAirportDeprecated = false;

            this.autoConnect = false;

            this.autoFollowAirport = false;

            this.foldToUpperCase = false;
            
            this.hideDuplicates = true;
            this.recoverTaxiInKill = true;
            this.recoverStuckAircraft = true;
            this.switchViewForShadow = true;
            this.followAiDistance = 10; // publically known to STB users as ETA AI Follow meters 
            this.notInServicePeriod = 1800; // publically known to STB users as Cold and Dark Pause
            this.delayedFlightPeriod = 1800; // publically known to STB users as Late Departure Break
           

            this.useSTBServerForDeleteAI = true;

			//
			// Set new values to local country settings if available
			//
			string lang = CultureInfo.InstalledUICulture.Name;
			// Compares the installed UI culture name exactly against the supported codes: sv-SE
			// selects Svensk, while sv-FI or en-AU matches nothing and the US English defaults
			// stay.
			for (int i=0;i<this.languageCodesSupported.Length;i++)
			{
				if (lang == this.languageCodesSupported[i])
				{
                    if (TraceLog.isActive) TraceLog.Write(String.Format("Defaulting NLS to windows default {0}", lang));
					this.language = this.languagesSupported[i];
					this.languageCode = this.languageCodesSupported[i];
				}
			}

			// Applies the chosen culture so that NLS text produced later uses it; ReadFromTextFile
			// calls this again once the file's language has overridden these defaults.
			Language.setCulture(this.languageCode);

            // Column lists are handled last. Each call creates 38 entries only when its list is
            // empty; otherwise it resets the listed columns' visibility, order and width in place,
            // keeping names and list order.
            this.SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.ARRIVALS);
            this.SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.DEPARTURES);
            this.SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.ALL);

        }

        /// <summary>
        /// Returns a new instance holding copies of the option fields and the three column lists;
        /// the new instance resolves its own path and existence flag in its constructor. The source
        /// must already have had SetDefaults or ReadFromTextFile run, since version and the fonts
        /// are dereferenced here without a null check.
        /// </summary>
        public StbSettings Clone()
        {
            StbSettings clone = new StbSettings();

            // string.Clone returns the same instance, which is harmless because strings are
            // immutable; the call still needs version to be non-null.
            clone.version = (string)this.version.Clone();
            clone.areScrollBarsEnabled = this.areScrollBarsEnabled;
            clone.displayMode = this.displayMode;
            clone.aiPackage = this.aiPackage;
            clone.alternateColourColumn = this.alternateColourColumn;
            clone.remainsInViewPeriod = this.remainsInViewPeriod;
            clone.terminatedFlightPeriod = this.terminatedFlightPeriod;
            // Each column property entry is copied, so the two settings objects share no entries.
            clone.arrColProps = CloneColumnProps(this.arrColProps);
            clone.depColProps = CloneColumnProps(this.depColProps);
            clone.allColProps = CloneColumnProps(this.allColProps);
            clone.alwaysOnTopValue = this.alwaysOnTopValue;
            clone.hideDepartedDepartures = this.hideDepartedDepartures;
            clone.baggageReclaimPeriod = this.baggageReclaimPeriod;
            clone.chaseInitialDistance = this.chaseInitialDistance;
            clone.chaseInitialBearing = this.chaseInitialBearing;
            clone.chaseAltitudeOffset = this.chaseAltitudeOffset;
            clone.arrivalScheduleOffset = this.arrivalScheduleOffset;
            clone.arrivalOffsetMinutes = this.arrivalOffsetMinutes;
            clone.removeDeparturesPeriod = this.removeDeparturesPeriod;
            clone.airportMovementThreshold = this.airportMovementThreshold;
            clone.disposeSimConnect = this.disposeSimConnect;
            clone.defaultNonBglDepTime = this.defaultNonBglDepTime;
            clone.defaultNonBglArrTime = this.defaultNonBglArrTime;
            // The optional strings are guarded because null is a valid value for them; null stays
            // null in the clone.
            if (this.fsArrivalsKey != null)
                clone.fsArrivalsKey = (string)this.fsArrivalsKey.Clone();
            else clone.fsArrivalsKey = null;
            if (this.fsDeparturesKey != null)
                clone.fsDeparturesKey = (string)this.fsDeparturesKey.Clone();
            else clone.fsDeparturesKey = null;
            if (this.fsNextKey != null)
                clone.fsNextKey = (string)this.fsNextKey.Clone();
            else clone.fsNextKey = null;
            if (this.fsPreviousKey != null)
                clone.fsPreviousKey = (string)this.fsPreviousKey.Clone();
            else clone.fsPreviousKey = null;
            clone.alternateColumnColour = this.alternateColumnColour;
            clone.enableContextColours = this.enableContextColours;
            clone.boardingTextColours = new StbSettings.TextColour(this.boardingTextColours);
            clone.departedTextColours = new StbSettings.TextColour(this.departedTextColours);
            clone.arrivedTextColours = new StbSettings.TextColour(this.arrivedTextColours);
            clone.delayedTextColours = new StbSettings.TextColour(this.delayedTextColours);
            clone.cancelledTextColours = new StbSettings.TextColour(this.cancelledTextColours);
            clone.rowTextColour = this.rowTextColour;
            // Font.Clone gives the clone its own Font object, so disposing the source's fonts
            // leaves the clone's usable.
            clone.rowTextFont = (Font)this.rowTextFont.Clone();
            clone.columnHeadingColour = this.columnHeadingColour;
            clone.columnHeadingFont = (Font)this.columnHeadingFont.Clone();
            clone.boardHeadingColour = this.boardHeadingColour;
            clone.boardHeadingFont = (Font)this.boardHeadingFont.Clone();
            clone.flightHeadingBackColour = this.flightHeadingBackColour;
            clone.row1BackColour = this.row1BackColour;
            clone.row2BackColour = this.row2BackColour;
            clone.boardBackColour = this.boardBackColour;
            clone.controlsBackColour = this.controlsBackColour;
            clone.rbiFont = (Font)this.rbiFont.Clone();
            clone.fsDateFont = (Font)this.fsDateFont.Clone();
            clone.fsTimeFont = (Font)this.fsTimeFont.Clone();
            clone.msgBoxFont = (Font)this.msgBoxFont.Clone();
            clone.airportSelectionFont = (Font)this.airportSelectionFont.Clone();
            if (this.language != null)
                clone.language = (string)this.language.Clone();
            else clone.language = null;
            if (this.languageCode != null)
                clone.languageCode = (string)this.languageCode.Clone();
            else clone.languageCode = null;
            clone.finalCallExtendedPeriod = this.finalCallExtendedPeriod;
            clone.closedFlightPeriod = this.closedFlightPeriod;
            clone.distancePrecision = this.distancePrecision;
            clone.showTodaysDataOnly = this.showTodaysDataOnly;
            clone.airlineLogoHeight = this.airlineLogoHeight;
            clone.airlineLogoWidth = this.airlineLogoWidth;
            clone.airportLogoHeight = this.airportLogoHeight;
            clone.airportLogoWidth = this.airportLogoWidth;
            clone.predictionPeriod = this.predictionPeriod;
            clone.defaultFlapsHandle = this.defaultFlapsHandle;
            
            clone.hideNotInService = this.hideNotInService;
            clone.hideIncomplete = this.hideIncomplete;
            clone.ut2Enabled = this.ut2Enabled;
            clone.autoDock = this.autoDock;
            clone.honourIfrSliders = this.honourIfrSliders;
            clone.honourVfrSliders = this.honourVfrSliders;
            clone.transparency = this.transparency;
            clone.finalCallEvent = this.finalCallEvent;
            if (this.userLogoPath != null)
                clone.userLogoPath = (string)this.userLogoPath.Clone();
            else clone.userLogoPath = null;
            if (this.airportSample != null)
                clone.airportSample = (string)this.airportSample.Clone();
            else clone.airportSample = null;
            clone.hideDuplicates = this.hideDuplicates;
            // unSavedValues travels with the clone, and saving either object later clears only
            // that object's flag.
            clone.unSavedValues = this.unSavedValues;
            clone.enforceApproachSeparation = this.enforceApproachSeparation;
            clone.minimumSeparation = this.minimumSeparation;
            clone.warpDecisionPoint = this.warpDecisionPoint;
            clone.listAirportsOutsideBubble = this.listAirportsOutsideBubble;
            clone.autoLayout = this.autoLayout;
            clone.autoSelectAirportDeprecated = this.autoSelectAirportDeprecated;
            clone.autoFollowAirport = this.autoFollowAirport;
            clone.autoConnect = this.autoConnect;
            clone.useSTBServerForDeleteAI = this.useSTBServerForDeleteAI;
            clone.foldToUpperCase = this.foldToUpperCase;
            clone.recoverTaxiInKill = this.recoverTaxiInKill;
            clone.recoverStuckAircraft = this.recoverStuckAircraft;
            clone.switchViewForShadow = this.switchViewForShadow;
            clone.delayedFlightPeriod = this.delayedFlightPeriod;
            clone.notInServicePeriod = this.notInServicePeriod;
            clone.followAiDistance = this.followAiDistance;
            
            return clone;
        }

        /// <summary>
        /// Builds a new list of new AIColumnProperties, copying name, visible, width and
        /// displayIndex from each source entry in order; any other member AIColumnProperties may
        /// have keeps its constructor default. An element of another type makes the foreach cast
        /// throw InvalidCastException.
        /// </summary>
        private static ArrayList CloneColumnProps(ArrayList source)
        {
            ArrayList copy = new ArrayList(source.Count);
            foreach (AIColumnProperties p in source)
            {
                AIColumnProperties c = new AIColumnProperties();
                c.name = p.name;
                c.visible = p.visible;
                c.width = p.width;
                c.displayIndex = p.displayIndex;
                copy.Add(c);
            }
            return copy;
        }

        // Return Font object from a settings file that holds font point style and size
        private static Font CreateFontObject(string values, string objectName)
        {
            // Expects exactly four comma-separated tokens in the order bold,name,size,italic, as
            // WriteToTextFile produces; "True,Arial,16,False" gives a 16-point bold Arial without
            // italic. Any other token count, or an unparsable flag or size, shows a dialogue and
            // returns null, and callers then keep the font they already had.
            String[] tokens = values.Split(',');

            if (tokens.Length == 4)
            {
                bool isBold;
                // bool.TryParse accepts True or False in any letter case; anything else stops here
                // with a dialogue.
                if (!bool.TryParse(tokens[0], out isBold))
                {
                    Language.Dialogue(String.Format("LoadSettings: Bad Bold Value {0} for the {1} object.", tokens[0], objectName));
                    return null;
                }

                float size;
                // Size is parsed with the invariant culture so that "8.25" reads the same on a
                // machine whose decimal separator is a comma, matching how the writer formats it.
                if (!float.TryParse(tokens[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out size))
                {
                    Language.Dialogue(String.Format("LoadSettings: Bad Size Value {0} for the {1} object.", tokens[2], objectName));
                    return null;
                }

                bool isItalic;
                if (!bool.TryParse(tokens[3], out isItalic))
                {
                    Language.Dialogue(String.Format("LoadSettings: Bad Italic Value {0} for the {1} object.", tokens[3], objectName));
                    return null;
                }

                // Style flags are built up from Regular, so with neither flag set the font is
                // regular.
                FontStyle style = FontStyle.Regular;
                if (isBold) style |= FontStyle.Bold;
                if (isItalic) style |= FontStyle.Italic;

                return new Font(tokens[1], size, style);
            }
            else
            {
                Language.Dialogue(String.Format("Load Settings: Bad value collection {0} for the {1} object.", values, objectName));
                return null;
            }
        }

        /// <summary>
		/// Read values from the settings text file.
		///
		/// NLS does not apply to the message themselves but to the receiving dialog
		/// that displays the message.
		/// </summary>
		public void ReadFromTextFile()
		{
			// Records whether the file contains a flightHeadingBackColour key; when it does not,
			// the heading colour is copied from row 1 after the loop.
			bool loadBackColoursDeprecatedFormat = false;

            // When the file was absent at construction, a not-found dialogue is shown and every
            // field is left as it was, without SetDefaults being called.
            if (!this.SettingsPathExists)
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_NOT_FOUND );
                return;
            }

            if (TraceLog.isActive) TraceLog.Write(String.Format("ReadFromTextFile: Loading settings from file {0}", this._settingsPath));
			
			//
			// Set any omitted values to default values first
			//
			this.SetDefaults();

			//
			// Read user defined values from supplied user settings text file
			//
			StreamReader aReader = new StreamReader(this._settingsPath, false);
			// The first line is consumed before the loop and never matched against the keys; files
			// written by WriteToTextFile start with version, so the saved version is not applied.
			// An empty file leaves aLine null and the Split call throws NullReferenceException.
			string aLine = aReader.ReadLine();
			String[] tokens = aLine.Split('=');
			// One counter per context holds the next list slot InterpretColumnProp will overwrite,
			// so column lines fill slots in the order they appear in the file.
			int customArrColumnsLoaded=0, customDepColumnsLoaded=0, customAllColumnsLoaded = 0;
            // Parse targets are shared by all the switch cases; each case writes its field only
            // after a successful parse.
            uint uintValue;
            ushort uShortValue;
            short sValue;
			bool bValue;
            float floatValue;
            int intValue;
            Font fontValue;

            aLine = aReader.ReadLine();
            while (aLine != null)
			{
                // Whitespace is trimmed from the whole line but not around the '=', so
                // "alwaysOnTopValue = True" yields the key "alwaysOnTopValue " with a trailing
                // space, which matches no case and is ignored.
                aLine = aLine.Trim();

				// Only tokens[0] and tokens[1] are used, so a value containing '=' is cut at that
				// character, and a line without '=' whose text matches a key throws
				// IndexOutOfRangeException when tokens[1] is read.
				tokens = aLine.Split('=');

                // Keys are case-sensitive and a key with no case is skipped silently. A failed
                // TryParse shows a dialogue and keeps the value SetDefaults gave, and reading
                // carries on with the next line.
                switch (tokens[0])
                {
                    case "defaultFlapsHandle":
                        if (uint.TryParse(tokens[1], out uintValue))
                            defaultFlapsHandle = uintValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the defaultFlapsHandle object.", tokens[1]));
                        break;
                    case "predictionPeriod":
                        if (uint.TryParse(tokens[1], out uintValue))
                            predictionPeriod = uintValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the predictionPeriod object.", tokens[1]));
                        break;

                    case "airlineLogoHeight":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.airlineLogoHeight = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airlineLogoHeight object.", tokens[1]));
                        break;

                    case "airlineLogoWidth":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.airlineLogoWidth = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airlineLogoWidth object.", tokens[1]));
                        break;

                    case "airportLogoHeight":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.airportLogoHeight = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airportLogoHeight object.", tokens[1]));
                        break;

                    case "airportLogoWidth":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.airportLogoWidth = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airportLogoWidth object.", tokens[1]));
                        break;
                    case "airportMovementThreshold":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.airportMovementThreshold = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airportMovementThreshold object.", tokens[1]));
                        break;
                    case "alwaysOnTopValue":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.alwaysOnTopValue = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the alwaysOnTopValue object.", tokens[1]));
                        break;
                    case "autoSelectAirport": // Deprecated - trapped for legacy settings.
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.autoSelectAirportDeprecated = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoSelectAirport object.", tokens[1]));
                        break;
                    case "autoFollowAirport":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.autoFollowAirport = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoFollowAirport object.", tokens[1]));
                        break;
                    case "autoConnect":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.autoConnect = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoConnect object.", tokens[1]));
                        break;
                    case "arrivalScheduleOffset":
                        // Example: 900 stores arrivalScheduleOffset 900 and arrivalOffsetMinutes
                        // 15; 90 gives 1 minute, because the integer division drops the remaining
                        // 30 seconds.
                        if (uint.TryParse(tokens[1], out uintValue))
                        {
                            this.arrivalScheduleOffset = (int)uintValue;
                            this.arrivalOffsetMinutes = (ushort)(uintValue/60);       // In settings this value is stored in seconds; it is kept locally as minutes.
                        }
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the arrivalScheduleOffset object.", tokens[1]));
                        break;
                    case "baggageReclaimPeriod":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.baggageReclaimPeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the baggageReclaimPeriod object.", tokens[1]));
                        break;
                        // This is a new value from Version 3 SP2 - provide a sensible default if the settings file does not contain this value.
                    case "removeDeparturesPeriod":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.removeDeparturesPeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the removeDeparturesPeriod object.", tokens[1]));
                        break;
                    case "flightHeadingBackColour":
                        // The key's presence marks the file as carrying its own heading colour, so
                        // the copy from row1BackColour after the loop is skipped; the flag is set
                        // even when the value fails to parse.
                        loadBackColoursDeprecatedFormat = true;
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.flightHeadingBackColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the flightHeadingBackColour object.", tokens[1]));
                        break;
                    case "boardBackColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.boardBackColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the boardBackColour object.", tokens[1]));
                        break;
                    case "boardHeadingColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.boardHeadingColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the boardHeadingColour object.", tokens[1]));
                        break;
                    case "boardHeadingFont":
                        // Font cases go through CreateFontObject, which reports a bad value
                        // itself; a null result leaves the default font in place.
                        fontValue = CreateFontObject(tokens[1], "boardHeadingFont");
                        if (fontValue != null) this.boardHeadingFont = fontValue;
                        break;
                    case "closedFlightPeriod":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.closedFlightPeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the closedFlightPeriod object.", tokens[1]));
                        break;
                    case "finalCallExtendedPeriod":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.finalCallExtendedPeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the finalCallExtendedPeriod object.", tokens[1]));
                        break;
                    case "distancePrecision":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.distancePrecision = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the distancePrecision object.", tokens[1]));
                        break;
                    case "honourIfrSliders":
                        if (bool.TryParse(tokens[1], out bValue))
                            this.honourIfrSliders = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the honourIfrSliders object.", tokens[1]));
                        break;
                    case "honourVfrSliders":
                        if (bool.TryParse(tokens[1], out bValue))
                            this.honourVfrSliders = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the honourVfrSliders object.", tokens[1]));
                        break;
                    // transparency, chaseInitialDistance, minimumSeparation and warpDecisionPoint
                    // are written with String.Format and parsed with float.TryParse, both in the
                    // current culture, unlike font sizes, which use the invariant culture; a file
                    // moved between machines with different decimal separators may fail to parse.
                    case "transparency":
                        float fValue;
                        if (float.TryParse(tokens[1], out fValue))
                            this.transparency = fValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the transparency object.", tokens[1]));
                        break;
                    case "finalCallEvent":
                        // Enum.Parse throws ArgumentException for an unknown name, and nothing
                        // here catches it, so a bad finalCallEvent, displayMode, aiPackage or
                        // alternateColourColumn value ends the read at that line and later keys
                        // keep their defaults.
                        this.finalCallEvent = (UserAircraft.FINAL_CALL_EVENT)Enum.Parse(typeof(UserAircraft.FINAL_CALL_EVENT), tokens[1]);
                        break;
                    case "ut2Enabled":
                        if (bool.TryParse(tokens[1], out bValue))
                            this.ut2Enabled = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the ut2Enabled object.", tokens[1]));
                        break;
                    case "hideIncomplete":
                        if (bool.TryParse(tokens[1], out bValue))
                            this.hideIncomplete = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the hideIncomplete object.", tokens[1]));
                        break;
                    case "hideNotInService":
                        if (bool.TryParse(tokens[1], out bValue))
                            this.hideNotInService = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the NotInService object.", tokens[1]));
                        break;
                    case "autoDock":
                        if (bool.TryParse(tokens[1], out bValue))
                            this.autoDock = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoDock object.", tokens[1]));
                        break;
                    case "chaseAltitudeOffset":
                        if (short.TryParse(tokens[1], out sValue))
                            this.chaseAltitudeOffset = sValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the chaseAltitudeOffset object.", tokens[1]));
                        break;
                    case "chaseInitialDistance":
                        if (float.TryParse(tokens[1], out floatValue))
                            this.chaseInitialDistance = floatValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the chaseInitialDistance object.", tokens[0]));
                        break;
                    case "chaseInitialBearing":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.chaseInitialBearing = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the chaseInitialBearing object.", tokens[1]));
                        break;
                    case "columnHeadingColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.columnHeadingColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the columnHeadingColour object.", tokens[1]));
                        break;
                    case "controlsBackColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.controlsBackColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the controlsBackColour object.", tokens[1]));
                        break;
                    case "delayedDeparturePeriod":  // Note use of short rather than ushort to accept negative data in the settings file.
                        // Math.Abs turns "-1800" into 1800; a value above 32767 does not fit a
                        // short and raises the bad-value dialogue even though the field is a
                        // ushort.
                        if (short.TryParse(tokens[1], out sValue))
                            this.delayedFlightPeriod = (ushort)Math.Abs(sValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the delayedDeparturePeriod object.", tokens[1]));
                        break;
                    case "enableScrollBarsValue":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.areScrollBarsEnabled = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the enableScrollBarsValue object.", tokens[1]));
                        break;
                    case "enforceApproachSeparation":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.enforceApproachSeparation = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the enforceApproachSeparation object.", tokens[1]));
                        break;
                    case "fsArrivalsKey":
                        // Hot-key values are taken as written, including the empty string that a
                        // key saved as null comes back as.
                        this.fsArrivalsKey = tokens[1];
                        break;
                    case "fsDeparturesKey":
                        this.fsDeparturesKey = tokens[1];
                        break;
                    case "fsNextKey":
                        this.fsNextKey = tokens[1];
                        break;
                    case "fsPreviousKey":
                        this.fsPreviousKey = tokens[1];
                        break;
                    case "version":
                        // Reached only when version appears after the first line, for example in a
                        // file built by ConvertV2ToV3 whose first copied line was a different key.
                        this.version = tokens[1];
                        break;
                    case "useSTBServerForDeleteAI":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.useSTBServerForDeleteAI = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the useSTBServerForDeleteAI object.", tokens[1]));
                        break;
                    case "hideDepartedDepartures":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.hideDepartedDepartures = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the hideDepartedDepartures object.", tokens[1]));
                        break;
                    case "disposeInterface":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.disposeSimConnect = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the disposeInterface object.", tokens[1]));
                        break;
                    case "defaultNonBglArrTime":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.defaultNonBglArrTime = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the defaultNonBglArrTime object.", tokens[1]));
                        break;
                    case "defaultNonBglDepTime":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.defaultNonBglDepTime = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the defaultNonBglDepTime object.", tokens[1]));
                        break;
                    case "recoverTaxiInKill":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.recoverTaxiInKill = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the recoverTaxiInKill object.", tokens[1]));
                        break;
                    case "recoverStuckAircraft":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.recoverStuckAircraft = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the recoverStuckAircraft object.", tokens[1]));
                        break;
                    case "switchViewForShadow":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.switchViewForShadow = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the switchViewForShadow object.", tokens[1]));
                        break;
                    case "listAirportsOutsideBubble":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.listAirportsOutsideBubble = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the listAirportsOutsideBubble object.", tokens[1]));
                        break;
                    case "autoLayout":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.autoLayout = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoLayout object.", tokens[1]));
                        break;
                    case "showTodaysDataOnly":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.showTodaysDataOnly = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the showTodaysDataOnly object.", tokens[1]));
                        break;
                    case "displayMode":
                        this.displayMode = (DISPLAY_MODE)Enum.Parse(typeof(DISPLAY_MODE), tokens[1]);
                        break;
                    case "aiPackage":
                        this.aiPackage = (AI_PACKAGE)Enum.Parse(typeof(AI_PACKAGE), tokens[1]);
                        break;
                    case "alternateColourColumn":
                        this.alternateColourColumn = (ALTERNATE_COLOUR_COLUMN)Enum.Parse(typeof(ALTERNATE_COLOUR_COLUMN), tokens[1]);
                        break;
                    case "hideDuplicates":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.hideDuplicates = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the hideDuplicates object.", tokens[1]));
                        break;
                    case "foldToUpperCase":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.foldToUpperCase = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the foldToUpperCase object.", tokens[1]));
                        break;
                    case "userLogoPath":
                        this.userLogoPath = tokens[1];
                        break;
                    case "airportSample":
                        this.airportSample = tokens[1];
                        break;
                    case "language":
                        this.language = tokens[1];
                        break;
                    case "languageCode":
                        this.languageCode = tokens[1];
                        break;
                    case "remainsInViewPeriod":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.remainsInViewPeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the remainsInViewPeriod object.", tokens[1]));
                        break;
                    case "terminatedArrivalPeriod":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.terminatedFlightPeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the terminatedArrivalPeriod object.", tokens[1]));
                        break;
                    case "alternateColumnColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.alternateColumnColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the alternateColumnColour object.", tokens[1]));
                        break;
                    case "enableContextColours":
                        if (Boolean.TryParse(tokens[1], out bValue))
                            this.enableContextColours = bValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the enableContextColours object.", tokens[1]));
                        break;
                    case "boardingTextColours":
                        // TextColour parsing is not wrapped in a TryParse; a malformed value
                        // throws out of this method instead of showing a dialogue.
                        this.boardingTextColours = new StbSettings.TextColour(tokens[1]);
                        break;
                    case "departedTextColours":
                        this.departedTextColours = new StbSettings.TextColour(tokens[1]);
                        break;
                    case "arrivedTextColours":
                        this.arrivedTextColours = new StbSettings.TextColour(tokens[1]);
                        break;
                    case "delayedTextColours":
                        this.delayedTextColours = new StbSettings.TextColour(tokens[1]);
                        break;
                    case "cancelledTextColours":
                        this.cancelledTextColours = new StbSettings.TextColour(tokens[1]);
                        break;
                    case "row1BackColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.row1BackColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the row1BackColour object.", tokens[1]));
                        break;
                    case "row2BackColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.row2BackColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the row2BackColour object.", tokens[1]));
                        break;
                    case "rowTextColour":
                        if (Int32.TryParse(tokens[1], out intValue))
                            this.rowTextColour = Color.FromArgb(intValue);
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the rowTextColour object.", tokens[1]));
                        break;
                    case "rowTextFont":
                        fontValue = CreateFontObject(tokens[1], "rowTextFont");
                        if (fontValue != null) this.rowTextFont = fontValue;
                        break;
                    case "columnHeadingFont":
                        fontValue = CreateFontObject(tokens[1], "columnHeadingFont");
                        if (fontValue != null) this.columnHeadingFont = fontValue;
                        break;
                    case "rbiFont":
                        fontValue = CreateFontObject(tokens[1], "rbiFont");
                        if (fontValue != null) this.rbiFont = fontValue;
                        break;
                    case "fsDateFont":
                        fontValue = CreateFontObject(tokens[1], "fsDateFont");
                        if (fontValue != null) this.fsDateFont = fontValue;
                        break;
                    case "fsTimeFont":
                        fontValue = CreateFontObject(tokens[1], "fsTimeFont");
                        if (fontValue != null) this.fsTimeFont = fontValue;
                        break;
                    case "msgBoxFont":
                        fontValue = CreateFontObject(tokens[1], "msgBoxFont");
                        if (fontValue != null) this.msgBoxFont = fontValue;
                        break;
                    case "airportSelectionFont":
                        fontValue = CreateFontObject(tokens[1], "airportSelectionFont");
                        if (fontValue != null) this.airportSelectionFont = fontValue;
                        break;
                    case "minimumSeparation":
                        if (float.TryParse(tokens[1], out floatValue))
                            this.minimumSeparation = floatValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the minimumSeparation object.", tokens[1]));
                        break;
                    case "warpDecisionPoint":
                        if (float.TryParse(tokens[1], out floatValue))
                            this.warpDecisionPoint = floatValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the warpDecisionPoint object.", tokens[1]));
                        break;
                    case "followAIDistance":
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.followAiDistance = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the followAIDistance object.", tokens[1]));
                        break;
                    case "notInServicePeriod":  // V3 SP3 changed the termimology to avoid potential conflict with weather tools that push FS into cold and dark
                        if (ushort.TryParse(tokens[1], out uShortValue))
                            this.notInServicePeriod = uShortValue;
                        else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the notInservicePeriod object.", tokens[1]));
                        break;
                    case "DepColumnProperties":
                        // Each column line passes its list and that list's counter by reference;
                        // InterpretColumnProp advances the counter only when the line is accepted.
                        InterpretColumnProp(this.depColProps, tokens, ref customDepColumnsLoaded);
                        break;
                    case "ArrColumnProperties":
                        InterpretColumnProp(this.arrColProps, tokens, ref customArrColumnsLoaded);
                        break;
                    case "AllColumnProperties":
                        InterpretColumnProp(this.allColProps, tokens, ref customAllColumnsLoaded);
                        break;
                }
                aLine = aReader.ReadLine();
            } 

			aReader.Close();

			//
			// When values are read from file treat as the NLS setting as the first estimate
			// at what language and culture settings to set tool to.
			//
			if (loadBackColoursDeprecatedFormat==false)
			{
				// Files without the key get row 1's back colour as the flight heading colour, the
				// same pairing SetDefaults makes.
				this.flightHeadingBackColour = this.row1BackColour;
			}

			// The language code from the file, or the default when the file had none, sets the
			// culture used from here on; the code is handed to Language.setCulture as read.
			Language.setCulture(this.languageCode);
		}

        // This supports both regular and subplatform Column Properties directives in the settings file
        private void InterpretColumnProp(ArrayList colProps, String[] tokens, ref int colPropCounter)
        {
            // Expects NAME,visible,width,displayIndex, for example "TB_FLIGHT_NUMBER,True,70,6".
            // The name must be a member of AI_DATA_TABLE_COLUMNS; otherwise the line is logged and
            // skipped without advancing the counter, so the next accepted line takes that slot.
            String[] tok2 = tokens[1].Split(',');

            // A line with other than four comma-separated parts shows the bad-value dialogue and
            // leaves the counter unchanged.
            if (tok2.Length == 4)
            {
                // User may have edited the file to include bogus names. If so then just silently ignore them.
                if (!(Enum.IsDefined(typeof(TrafficBoard.AI_DATA_TABLE_COLUMNS), tok2[0])))
                {
                    if (TraceLog.isActive) TraceLog.Write(String.Format("LoadSettings: Invalid column {0} read from saved settings file, ignoring.", tok2[0]));
                    return;
                }

                // The slot is chosen by the counter, not by the name: the nth accepted line of a
                // context overwrites entry n whatever column it held, so a context with more
                // accepted lines than list entries throws ArgumentOutOfRangeException.
                AIColumnProperties colProp = (AIColumnProperties)colProps[colPropCounter];

                // The name is assigned before the numbers are checked, so it sticks even when the
                // rest of the line fails to parse.
                colProp.name = tok2[0];

                // The TryParse calls write straight into the entry and stop at the first failure,
                // and a failing TryParse sets its target to the default, so "X,True,abc,3" leaves
                // visible true, width 0 and displayIndex unchanged; the counter still advances.
                if (!Boolean.TryParse(tok2[1], out colProp.visible) || !Int32.TryParse(tok2[2], out colProp.width) || !Int32.TryParse(tok2[3], out colProp.displayIndex))
                    Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the ColumnProperties object.", tokens[1]));
                colPropCounter++;
            }
            else Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the ColumnProperties object.", tokens[1]));
        }


        /// <summary>
        /// Copies the settings file beside itself with the suffix appended after a dot, so suffix
        /// "bak" gives settings.txt.bak, replacing any earlier copy. Nothing is copied when the
        /// file was absent at construction, even if it has been written since.
        /// </summary>
        public void BackupSettingsFile(string suffix)
        {
            if (this._settingsPathExists)
            {
                string copyToPath = String.Format("{0}.{1}", this._settingsPath, suffix);
                if (TraceLog.isActive) TraceLog.Write(String.Format("BackupSettingsFile: Copied {0} to {1}", this._settingsPath, copyToPath));
                File.Copy(this._settingsPath, copyToPath, true);
            }
        }

        /// <summary>
		/// Saves the user settings to the settings text file.
		/// </summary>
		public void WriteToTextFile()
		{
			// Opening with append false replaces the whole file on each save, so a line this
			// method does not write is gone afterwards.
			StreamWriter aWriter = new StreamWriter(this._settingsPath, false);

            if (TraceLog.isActive) TraceLog.Write(String.Format("WriteToTextFile: Saving settings to {0}", this._settingsPath));

			// version has to stay the first line: ReadFromTextFile discards the first line unread,
			// so any other key placed first would be lost on reading.
			aWriter.WriteLine(String.Format("version={0}", this.version));
			aWriter.WriteLine(String.Format("airlineLogoHeight={0}", this.airlineLogoHeight));
			aWriter.WriteLine(String.Format("airlineLogoWidth={0}", this.airlineLogoWidth));
			aWriter.WriteLine(String.Format("airportLogoHeight={0}", this.airportLogoHeight));
			aWriter.WriteLine(String.Format("airportLogoWidth={0}", this.airportLogoWidth));
            aWriter.WriteLine(String.Format("predictionPeriod={0}", this.predictionPeriod));
            aWriter.WriteLine(String.Format("defaultFlapsHandle={0}", this.defaultFlapsHandle));
			aWriter.WriteLine(String.Format("airportMovementThreshold={0}", this.airportMovementThreshold));
            aWriter.WriteLine(String.Format("alwaysOnTopValue={0}", this.alwaysOnTopValue));
			// Only the seconds form of the arrival offset is written; the reader derives the
			// minutes form again.
			aWriter.WriteLine(String.Format("arrivalScheduleOffset={0}", this.arrivalScheduleOffset));
			aWriter.WriteLine(String.Format("baggageReclaimPeriod={0}", this.baggageReclaimPeriod));
			aWriter.WriteLine(String.Format("removeDeparturesPeriod={0}", this.removeDeparturesPeriod));
			aWriter.WriteLine(String.Format("boardBackColour={0}", this.boardBackColour.ToArgb()));
			// Always written, so a file saved here never triggers the reader's copy of
			// row1BackColour into flightHeadingBackColour.
			aWriter.WriteLine(String.Format("flightHeadingBackColour={0}", this.flightHeadingBackColour.ToArgb()));
            aWriter.WriteLine(String.Format("boardHeadingColour={0}", this.boardHeadingColour.ToArgb()));
			// Fonts are written as bold,name,size,italic to match the four tokens CreateFontObject
			// expects, the size in the invariant culture so that a decimal comma adds no token. A
			// font name containing a comma would produce more than four tokens on reading.
			aWriter.WriteLine(String.Format("boardHeadingFont={0},{1},{2},{3}", this.boardHeadingFont.Bold, this.boardHeadingFont.Name, this.boardHeadingFont.Size.ToString(CultureInfo.InvariantCulture), this.boardHeadingFont.Italic));
			aWriter.WriteLine(String.Format("closedFlightPeriod={0}", this.closedFlightPeriod));
			aWriter.WriteLine(String.Format("finalCallExtendedPeriod={0}", this.finalCallExtendedPeriod));
            aWriter.WriteLine(String.Format("distancePrecision={0}", this.distancePrecision));
			aWriter.WriteLine(String.Format("chaseAltitudeOffset={0}", this.chaseAltitudeOffset));
			aWriter.WriteLine(String.Format("chaseInitialDistance={0}", this.chaseInitialDistance));
			aWriter.WriteLine(String.Format("chaseInitialBearing={0}", this.chaseInitialBearing));
			aWriter.WriteLine(String.Format("columnHeadingColour={0}", this.columnHeadingColour.ToArgb()));
			aWriter.WriteLine(String.Format("columnHeadingFont={0},{1},{2},{3}", this.columnHeadingFont.Bold, this.columnHeadingFont.Name, this.columnHeadingFont.Size.ToString(CultureInfo.InvariantCulture), this.columnHeadingFont.Italic));
			aWriter.WriteLine(String.Format("rbiFont={0},{1},{2},{3}", this.rbiFont.Bold, this.rbiFont.Name, this.rbiFont.Size.ToString(CultureInfo.InvariantCulture), this.rbiFont.Italic));
			aWriter.WriteLine(String.Format("fsDateFont={0},{1},{2},{3}", this.fsDateFont.Bold, this.fsDateFont.Name, this.fsDateFont.Size.ToString(CultureInfo.InvariantCulture), this.fsDateFont.Italic));
			aWriter.WriteLine(String.Format("fsTimeFont={0},{1},{2},{3}", this.fsTimeFont.Bold, this.fsTimeFont.Name, this.fsTimeFont.Size.ToString(CultureInfo.InvariantCulture), this.fsTimeFont.Italic));
			aWriter.WriteLine(String.Format("msgBoxFont={0},{1},{2},{3}", this.msgBoxFont.Bold, this.msgBoxFont.Name, this.msgBoxFont.Size.ToString(CultureInfo.InvariantCulture), this.msgBoxFont.Italic));
			aWriter.WriteLine(String.Format("airportSelectionFont={0},{1},{2},{3}", this.airportSelectionFont.Bold, this.airportSelectionFont.Name, this.airportSelectionFont.Size.ToString(CultureInfo.InvariantCulture), this.airportSelectionFont.Italic));

			// Column entries are written in list order, which matters because InterpretColumnProp
			// fills slots by position; each context's lines come from AIColumnProperties.ToCDL
			// with that context's prefix.
			foreach( AIColumnProperties colProp in this.arrColProps )
				aWriter.WriteLine(colProp.ToCDL("Arr"));

			foreach( AIColumnProperties colProp in this.depColProps )
				aWriter.WriteLine(colProp.ToCDL("Dep"));

			foreach( AIColumnProperties colProp in this.allColProps )
				aWriter.WriteLine(colProp.ToCDL("All"));

            // Several fields are saved under keys that differ from their names, such as
            // disposeInterface, enableScrollBarsValue, autoSelectAirport, terminatedArrivalPeriod,
            // delayedDeparturePeriod and followAIDistance, and the reader switches on the same
            // keys.
            aWriter.WriteLine(String.Format("disposeInterface={0}", this.disposeSimConnect));
            aWriter.WriteLine(String.Format("defaultNonBglArrTime={0}", this.defaultNonBglArrTime));
            aWriter.WriteLine(String.Format("defaultNonBglDepTime={0}", this.defaultNonBglDepTime));
			aWriter.WriteLine(String.Format("controlsBackColour={0}", this.controlsBackColour.ToArgb()));
			aWriter.WriteLine(String.Format("enableScrollBarsValue={0}", this.areScrollBarsEnabled));
			aWriter.WriteLine(String.Format("enforceApproachSeparation={0}", this.enforceApproachSeparation));
            aWriter.WriteLine(String.Format("autoLayout={0}", this.autoLayout));
            // A null hot key formats as nothing, giving a line such as "fsArrivalsKey=" that reads
            // back as an empty string.
            aWriter.WriteLine(String.Format("fsArrivalsKey={0}", this.fsArrivalsKey));
			aWriter.WriteLine(String.Format("fsDeparturesKey={0}", this.fsDeparturesKey));
			aWriter.WriteLine(String.Format("fsNextKey={0}", this.fsNextKey));
			aWriter.WriteLine(String.Format("fsPreviousKey={0}", this.fsPreviousKey));
			aWriter.WriteLine(String.Format("hideDepartedDepartures={0}", this.hideDepartedDepartures));
			aWriter.WriteLine(String.Format("listAirportsOutsideBubble={0}", this.listAirportsOutsideBubble));
            aWriter.WriteLine(String.Format("minimumSeparation={0}", this.minimumSeparation));            
            aWriter.WriteLine(String.Format("remainsInViewPeriod={0}", this.remainsInViewPeriod));
			aWriter.WriteLine(String.Format("hideNotInService={0}", this.hideNotInService));
            aWriter.WriteLine(String.Format("hideIncomplete={0}", this.hideIncomplete));
			aWriter.WriteLine(String.Format("ut2Enabled={0}", this.ut2Enabled));
			aWriter.WriteLine(String.Format("autoDock={0}", this.autoDock));
            aWriter.WriteLine(String.Format("airportSample={0}", this.airportSample));
            // Enum values are written by member name, the form Enum.Parse expects when reading.
            aWriter.WriteLine(String.Format("aiPackage={0}", this.aiPackage));
            aWriter.WriteLine(String.Format("displayMode={0}", this.displayMode));
            aWriter.WriteLine(String.Format("alternateColourColumn={0}", this.alternateColourColumn));
			aWriter.WriteLine(String.Format("foldToUpperCase={0}", this.foldToUpperCase));
			aWriter.WriteLine(String.Format("alternateColumnColour={0}", this.alternateColumnColour.ToArgb()));
			aWriter.WriteLine(String.Format("enableContextColours={0}", this.enableContextColours));
			// TextColour.ToString writes fore,fill,flag, the layout its string constructor parses.
			aWriter.WriteLine(String.Format("boardingTextColours={0}", this.boardingTextColours.ToString()));
			aWriter.WriteLine(String.Format("departedTextColours={0}", this.departedTextColours.ToString()));
			aWriter.WriteLine(String.Format("arrivedTextColours={0}", this.arrivedTextColours.ToString()));
			aWriter.WriteLine(String.Format("delayedTextColours={0}", this.delayedTextColours.ToString()));
			aWriter.WriteLine(String.Format("cancelledTextColours={0}", this.cancelledTextColours.ToString()));
			aWriter.WriteLine(String.Format("row1BackColour={0}", this.row1BackColour.ToArgb()));
			aWriter.WriteLine(String.Format("row2BackColour={0}", this.row2BackColour.ToArgb()));
			aWriter.WriteLine(String.Format("rowTextColour={0}", this.rowTextColour.ToArgb()));
			aWriter.WriteLine(String.Format("rowTextFont={0},{1},{2},{3}", this.rowTextFont.Bold, this.rowTextFont.Name, this.rowTextFont.Size.ToString(CultureInfo.InvariantCulture), this.rowTextFont.Italic));
            aWriter.WriteLine(String.Format("showTodaysDataOnly={0}", this.showTodaysDataOnly));
			aWriter.WriteLine(String.Format("autoSelectAirport={0}", this.autoSelectAirportDeprecated));
			aWriter.WriteLine(String.Format("autoConnect={0}", this.autoConnect));
			aWriter.WriteLine(String.Format("autoFollowAirport={0}", this.autoFollowAirport));
			aWriter.WriteLine(String.Format("terminatedArrivalPeriod={0}", this.terminatedFlightPeriod));
            aWriter.WriteLine(String.Format("hideDuplicates={0}", this.hideDuplicates));
            aWriter.WriteLine(String.Format("userLogoPath={0}", this.userLogoPath));
			aWriter.WriteLine(String.Format("warpDecisionPoint={0}", this.warpDecisionPoint));
            aWriter.WriteLine(String.Format("delayedDeparturePeriod={0}", this.delayedFlightPeriod));
            aWriter.WriteLine(String.Format("language={0}", this.language));
            aWriter.WriteLine(String.Format("languageCode={0}", this.languageCode));
            aWriter.WriteLine(String.Format("notInServicePeriod={0}", this.notInServicePeriod)); // V3 SP3 changed the termimology to avoid potential conflict with weather tools that push FS into cold and dark
            aWriter.WriteLine(String.Format("recoverTaxiInKill={0}", this.recoverTaxiInKill));
			aWriter.WriteLine(String.Format("recoverStuckAircraft={0}", this.recoverStuckAircraft));
			aWriter.WriteLine(String.Format("switchViewForShadow={0}", this.switchViewForShadow));
            aWriter.WriteLine(String.Format("useSTBServerForDeleteAI={0}", this.useSTBServerForDeleteAI));
            aWriter.WriteLine(String.Format("followAIDistance={0}", this.followAiDistance));
            aWriter.WriteLine(String.Format("hideIncomplete={0}", this.hideIncomplete));
            aWriter.WriteLine(String.Format("hideNotInservice={0}", this.hideNotInService));
            aWriter.WriteLine(String.Format("honourIfrSliders={0}", this.honourIfrSliders));
            aWriter.WriteLine(String.Format("honourVfrSliders={0}", this.honourVfrSliders));
            aWriter.WriteLine(String.Format("transparency={0}", this.transparency));
            aWriter.WriteLine(String.Format("finalCallEvent={0}", this.finalCallEvent));
			aWriter.Close();

			// The unsaved flag is cleared only once every line has been written and the writer has
			// closed.
			this.unSavedValues = false;
		}

        /// <summary>
        /// Move the AIColumnProperties values from the capture DataGridView to the object being manipulated for this form.
        /// </summary>
        public void CopyViewToSettings(TrafficBoard.FlightView view)
        {
            if (TraceLog.isActive) TraceLog.Write("> StbSettings.CopyViewToSettings() view:" + view.ToString());

            if (view.listType == TrafficBoard.VIEW_CONTEXT.NO_VALUE) // Recall defaults can be cloned without having a Board yet being initialized.
            {
                if (TraceLog.isActive) TraceLog.Write("< StbSettings.CopyViewToSettings() View Context no value.");
                return;
            }

            // Grid column i is paired with list entry i, so the grid's column order must match the
            // list order and the grid must have no more columns than the list has entries.
            DataGridView dgView = view.grid;

            for (int i = 0; i < dgView.Columns.Count; i++)
            {
                AIColumnProperties props = null;

                // Only ARRIVALS, DEPARTURES and ALL pick a list; NO_VALUE has already returned
                // above, and any other context leaves props null, so props.width below throws
                // NullReferenceException.
                if (view.listType == TrafficBoard.VIEW_CONTEXT.ARRIVALS)
                    props = (AIColumnProperties)this.arrColProps[i];
                else if (view.listType == TrafficBoard.VIEW_CONTEXT.DEPARTURES)
                    props = (AIColumnProperties)this.depColProps[i];
                else if (view.listType == TrafficBoard.VIEW_CONTEXT.ALL)
                    props = (AIColumnProperties)this.allColProps[i];

                // A change in width, name or display index marks the settings unsaved; a change in
                // visibility alone is copied but does not set the flag.
                if (props.width != dgView.Columns[i].Width ||
                    props.name != dgView.Columns[i].Name ||
                    props.displayIndex != dgView.Columns[i].DisplayIndex)
                {
                    if (TraceLog.isActive) TraceLog.Write("> StbSettings.CopyViewToSettings() UnsavedChanges = true");
                    this.unSavedValues = true;
                }

                // All four values are copied whether or not they changed, so the first
                // Columns.Count entries end up matching the grid.
                props.visible = dgView.Columns[i].Visible;
                props.width = dgView.Columns[i].Width;
                props.name = dgView.Columns[i].Name;
                props.displayIndex = dgView.Columns[i].DisplayIndex;
            }

            if (TraceLog.isActive) TraceLog.Write("< StbSettings.CopyViewToSettings()");
        }


        /// <summary>
		/// Move the AIColumnProperties values from this object to the display (target for this function)
		/// Settings whose display index or column name do not match the loaded columns are skipped.
        /// </summary>
        public void CopySettingsToView(TrafficBoard.FlightView view)
        {
            if (TraceLog.isActive) TraceLog.Write("> StbSettings.CopySettingsToView() View:" + view.ToString());

            ArrayList settings = null;

            if (view.listType == TrafficBoard.VIEW_CONTEXT.ARRIVALS)
                settings = this.arrColProps;
            else if (view.listType == TrafficBoard.VIEW_CONTEXT.DEPARTURES)
                settings = this.depColProps;
            else if (view.listType == TrafficBoard.VIEW_CONTEXT.ALL)
                settings = this.allColProps;
            else
            {
                if (TraceLog.isActive) TraceLog.Write("< StbSettings.CopySettingsToView() View Context No Value.");
                return;
            }

            //
            // Hide the table columns and set the column widths.
            // The selection visible is set later.
            //
            foreach (DataGridViewColumn col in view.grid.Columns)
            {
                // Every column starts hidden, so a column that no usable settings entry names
                // stays hidden.
                col.Visible = false;
            }

            // Entries are placed in an array indexed by displayIndex so they can be applied in
            // display order; when two entries share a displayIndex only the later one stays in the
            // array, and the other's column stays hidden.
            AIColumnProperties[] colProps = new AIColumnProperties[settings.Count];

            for (int i = 0; i < settings.Count; i++)
            {
                AIColumnProperties props = (AIColumnProperties)settings[i];
                // A display index past the end, such as 40 for a 38-entry list, is logged and that
                // entry is dropped.
                if (props.displayIndex < colProps.Length)
                    colProps[props.displayIndex] = props;
                else
                    if (TraceLog.isActive) TraceLog.Write(String.Format( "CopySettingsToView: Invalid column from user settings {0}", props.ToString()));
            }

            // Walking the array from display index 0 upward sets each column's DisplayIndex after
            // those before it are placed; DataGridView shifts other columns on each assignment,
            // and the ascending order keeps later assignments from moving the ones already placed.
            for (int i = 0; i < colProps.Length; i++)
            {
                if (colProps[i] != null)
                {
                    DataGridViewColumn col = view.grid.Columns[colProps[i].name]; // Use name alias for the collection

                    // The name lookup gives null for a name the grid lacks, so such an entry is
                    // only logged and its column stays as it was.
                    if (col == null)
                    {
                        if (TraceLog.isActive) TraceLog.Write(String.Format("CopySettingsToView: Attempted to process a non-existant column {0} read from the saved settings file.", colProps[i].name));
                    }
                    else
                    {
                        col.Visible = colProps[i].visible;
                        col.DisplayIndex = colProps[i].displayIndex;

                        // The logo column's width is recomputed from airlineLogoWidth plus the
                        // margin and the saved width is ignored; with the default 125 it becomes
                        // 130.
                        if (colProps[i].name == TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO.ToString())
                            col.Width = this.GetAirlineLogoWidthWithMargin();
                        else
                            // .NET raises a width below MinimumWidth to it; Mono throws, so the
                            // hidden columns' default width 0 is raised here (no change on Windows).
                            col.Width = Math.Max(colProps[i].width, col.MinimumWidth);
                    }

                    if (TraceLog.isActive) TraceLog.Write(colProps[i].ToString());
                }
            }

            if (TraceLog.isActive) TraceLog.Write("< StbSettings.CopySettingsToView()");
        }

        /// <summary>
        /// Adds a fixed 5 to airlineLogoWidth; the sum is computed as int, so the maximum ushort
        /// width 65535 gives 65540 without wrapping.
        /// </summary>
        public int GetAirlineLogoWidthWithMargin()
        {
            return this.airlineLogoWidth + 5;
        }

       

        /// <summary>
        /// Sets one column's entry for a context, using the enum's numeric value as the list index,
        /// so it addresses the entry at that position whatever name is stored there. A width of 0
        /// leaves the stored width unchanged.
        /// </summary>
        private void ChangeColumnProperties(TrafficBoard.VIEW_CONTEXT context, TrafficBoard.AI_DATA_TABLE_COLUMNS columnIndex, bool visible, ushort displayIndex, ushort width)
        {
            if (TraceLog.isActive) TraceLog.Write("> StbSettings.ChangeColumnProperties() context:" + context.ToString());

            AIColumnProperties props = null;

            // A context other than ARRIVALS, DEPARTURES or ALL leaves props null, and the
            // assignment below then throws NullReferenceException.
            if (context == TrafficBoard.VIEW_CONTEXT.ARRIVALS)
                props = (AIColumnProperties)this.arrColProps[(int)columnIndex];
            else if (context == TrafficBoard.VIEW_CONTEXT.DEPARTURES)
                props = (AIColumnProperties)this.depColProps[(int)columnIndex];
            else if (context == TrafficBoard.VIEW_CONTEXT.ALL)
                props = (AIColumnProperties)this.allColProps[(int)columnIndex];

            props.visible = visible;
            props.displayIndex = displayIndex;
            if (width > 0)
            {
                props.width = width;
            }

            if (TraceLog.isActive) TraceLog.Write("< StbSettings.ChangeColumnProperties()");
        }

        /// <summary>
        /// Gives one context's list its default layout: builds 38 named entries when the list is
        /// empty, then sets visibility, display order and width column by column. On a list that is
        /// already filled it resets those values in place without changing names or order.
        /// </summary>
        public void SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT context)
        {
            if (TraceLog.isActive) TraceLog.Write("> StbSettings.SetDefaultColumnDefinitions() context:" + context.ToString());

            ArrayList colProps = null;
            if (context == TrafficBoard.VIEW_CONTEXT.ARRIVALS)
                colProps = this.arrColProps;
            else if (context == TrafficBoard.VIEW_CONTEXT.DEPARTURES)
                colProps = this.depColProps;
            else if (context == TrafficBoard.VIEW_CONTEXT.ALL)
                colProps = this.allColProps;

            // Build the defaults list if it is not already built.
            // This has the same effect as if the user loaded a settings file
            // that had not defined any settings.
            if ((colProps.Count) == 0)
            {
                // Entry i is named with Enum.GetName for value i, so the list follows
                // AI_DATA_TABLE_COLUMNS values 0 to 37; a value with no member gets a null name.
                int value = 38;
                for (int i = 0; i < value; i++)
                {
                    AIColumnProperties aColProp = new AIColumnProperties();
                    aColProp.name = Enum.GetName(typeof(TrafficBoard.AI_DATA_TABLE_COLUMNS), i);
                    colProps.Add(aColProp);
                }
            }

            // Display indices are handed out from 1 in call order, so the 37 calls below assign 1
            // to 37, with SCHEDULED_DEPARTURE_LOCAL_TIME at 1 and FLIGHT_TYPE at 37; any entry no
            // call addresses keeps its current values.
            ushort indexer = 1;
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME, true, indexer++, 90);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME, true, indexer++, 85);

            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME, false, indexer++, 150);
            // The logo column's default width comes from airlineLogoWidth, which SetDefaults sets
            // to 125 before calling here.
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO, true, indexer++, this.airlineLogoWidth);

            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME, false, indexer++, 125);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER, true, indexer++, 70);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION, true, indexer++, 200);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO, false, indexer++, 55);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION, true, indexer++, 200);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO, false, indexer++, 55);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION, true, indexer++, 150);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION, true, indexer++, 150);

            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING, true, indexer++, 90);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING, true, indexer++, 90);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY, true, indexer++, 70);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY, true, indexer++, 70);

            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE, true, indexer++, 125);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE, false, indexer++, 175);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID, true, indexer++, 105);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE, false, indexer++, 100);

            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE, true, indexer++, 80);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE, true, indexer++, 80);

            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE, true, indexer++, 70);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED, true, indexer++, 60);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING, true, indexer++, 65);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE, false, indexer++, 100);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, false, indexer++, 60);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID, false, indexer++, 60);

            // Width 0 leaves these hidden columns' stored widths as they were; CopySettingsToView
            // raises any width under MinimumWidth when applying it.
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY, false, indexer++, 0);
            this.ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE, false, indexer++, 0);

            if (TraceLog.isActive) TraceLog.Write("< StbSettings.SetDefaultColumnDefinitions()");
        }

        /// <summary>
        /// Copies the recognised lines of a V2 settings file verbatim to this instance's settings
        /// path. It does nothing when a V3 file existed at construction and overwrite is false, or
        /// when no V2 file exists, and it updates neither the fields nor SettingsPathExists.
        /// </summary>
        public void ConvertV2ToV3(bool overwrite)
        {
			if (TraceLog.isActive) TraceLog.Write("> StbSettings.ImportFromV2");

            if (this.SettingsPathExists && !overwrite)
			{
				if (TraceLog.isActive) TraceLog.Write("< StbSettings.ImportFromV2: V3 Settings already exist, import will not be perfomed.");
                return;
			}

			// Set settings path
            String v2FolderSettingsPath = String.Format("{0}\\{1}", FileHelper.GetV2AppDataFolder(), SETTINGS_TEXT_FILE);

            // The V2 path is joined with a backslash, following the Windows path convention.
            if (!File.Exists(v2FolderSettingsPath))
			{
                if (TraceLog.isActive) TraceLog.Write("< StbSettings.ImportFromV2: V2 Settings do not exist, import will not be perfomed.");
                return;
			}

            List<String> goodSettings = new List<string>();

			// The reader is opened before the try block, so a failure to open the V2 file
			// propagates to the caller; failures while reading are logged, and the lines gathered
			// so far are still written.
			StreamReader aReader = new StreamReader(v2FolderSettingsPath, false);

            // Import only selected sections from V2 settings file
			try
			{
				String aLine = aReader.ReadLine();
				while (aLine != null)
				{
                    // Kept lines stay in their V2 order. Because ReadFromTextFile skips a file's
                    // first line, the first kept line is not applied when the new file is read
                    // later.
                    if (this.IsaV2SettingForV3(aLine))
                        goodSettings.Add(aLine);

					// Read next line
					aLine = aReader.ReadLine();
				}
			}
			catch(Exception ex)
			{
				if (TraceLog.isActive) TraceLog.Write("StbSettings.ImportFromV2: Exception " + ex);
			}
			finally
			{
				// Close reader
				if(aReader != null)	aReader.Close();
			}

            // Save any good values from v2 in a v3 settings file
            if (goodSettings.Count > 0)
            {
                // When no line qualifies nothing is written, and a V3 file that already exists,
                // reached only with overwrite true, is left as it was.
                StreamWriter aWriter = new StreamWriter(_settingsPath, false);
                try
                {
                    foreach (String aLine in goodSettings)
                        aWriter.WriteLine(aLine);
                }
                catch (Exception ex)
                {
                    if (TraceLog.isActive) TraceLog.Write("StbSettings.ImportFromV2: Exception " + ex);
                }
                finally
                {
                    if (aWriter != null)aWriter.Close();
                }
            }

			if (TraceLog.isActive) TraceLog.Write("< StbSettings.ImportFromV2");
        }

        // Returns true if the passed in v2 settings entry is also needed (and therefore compatible) with V3
        private bool IsaV2SettingForV3(String line)
        {
            // Each prefix includes the '=', so a key is not matched by a longer key that shares
            // its start: "version=" does not accept "versionX=". Column entries are tested by
            // their V2 key ColumnProperties= followed by a column name.
            if (line.StartsWith("airlineLogoHeight=")) return true;
            if (line.StartsWith("airlineLogoWidth=")) return true;
            if (line.StartsWith("version=")) return true;
            if (line.StartsWith("airportMovementThreshold=")) return true;
            if (line.StartsWith("alwaysOnTopValue=")) return true;
            if (line.StartsWith("version=")) return true;
            if (line.StartsWith("autoFollowAirport=")) return true;
            if (line.StartsWith("arrivalScheduleOffset=")) return true;
            if (line.StartsWith("baggageReclaimPeriod=")) return true;
            if (line.StartsWith("removeDeparturesPeriod=")) return true;
            if (line.StartsWith("boardBackColour=")) return true;
            if (line.StartsWith("boardHeadingColour=")) return true;
            if (line.StartsWith("chaseAltitudeOffset=")) return true;
            if (line.StartsWith("chaseInitialDistance=")) return true;
            if (line.StartsWith("chaseInitialBearing=")) return true;
            if (line.StartsWith("boardHeadingFont=")) return true;
            if (line.StartsWith("delayedDeparturePeriod=")) return true;
            if (line.StartsWith("enableScrollBarsValue=")) return true;
            if (line.StartsWith("enforceApproachSeparation=")) return true;
            if (line.StartsWith("fsArrivalsKey=")) return true;
            if (line.StartsWith("fsDeparturesKey=")) return true;
            if (line.StartsWith("fsNextKey=")) return true;
            if (line.StartsWith("fsPreviousKey=")) return true;
            if (line.StartsWith("hideDepartedDepartures=")) return true;
            if (line.StartsWith("listAirportsOutsideBubble=")) return true;
            if (line.StartsWith("minimumSeparation=")) return true;
            if (line.StartsWith("remainsInViewPeriod=")) return true;
            if (line.StartsWith("foldToUpperCase=")) return true;
            if (line.StartsWith("row1BackColour=")) return true;
            if (line.StartsWith("row2BackColour=")) return true;
            if (line.StartsWith("rowTextColour=")) return true;
            if (line.StartsWith("rowTextFont=")) return true;
            if (line.StartsWith("runwayVisible=")) return true;
            if (line.StartsWith("showTodaysDataOnly=")) return true;
            if (line.StartsWith("autoSelectAirport=")) return true;
            if (line.StartsWith("autoConnect=")) return true;
            if (line.StartsWith("hideDuplicates=")) return true;
            if (line.StartsWith("userLogoPath=")) return true;
            if (line.StartsWith("warpDecisionPoint=")) return true;
            if (line.StartsWith("FSMyDocuments=")) return true;
            if (line.StartsWith("recoverTaxiInKill=")) return true;
            if (line.StartsWith("recoverStuckAircraft=")) return true;
            if (line.StartsWith("switchViewForShadow=")) return true;
            if (line.StartsWith("followAIDistance=")) return true;
            if (line.StartsWith("hideIncomplete=")) return true;
            if (line.StartsWith("hideNotInService=")) return true;
            // Column lines are accepted only for the listed names; because the prefix stops before
            // the comma, a name that merely begins with a listed one, such as anything starting
            // with SPEED, is accepted as well.
            if (line.StartsWith("ColumnProperties=SCHEDULED_DEPARTURE_LOCAL_TIME")) return true;
            if (line.StartsWith("ColumnProperties=SCHEDULED_ARRIVAL_LOCAL_TIME")) return true;
            if (line.StartsWith("ColumnProperties=ATC_AIRLINE_NAME")) return true;
            if (line.StartsWith("ColumnProperties=PUBLIC_AIRLINE_NAME")) return true;
            if (line.StartsWith("ColumnProperties=AIRLINE_LOGO")) return true;
            if (line.StartsWith("ColumnProperties=TB_FLIGHT_NUMBER")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_AIRPORT_DESCRIPTION")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_AIRPORT_DESCRIPTION")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_STATE_DESCRIPTION")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_STATE_DESCRIPTION")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_PARKING")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_PARKING")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_RUNWAY")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_RUNWAY")) return true;
            if (line.StartsWith("ColumnProperties=AIRCRAFT_TYPE")) return true;
            if (line.StartsWith("ColumnProperties=ATC_ID")) return true;
            if (line.StartsWith("ColumnProperties=FS_OBJECT_ID")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_AIRPORT_ICAO")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_AIRPORT_ICAO")) return true;
            if (line.StartsWith("ColumnProperties=SCHEDULED_ARRIVAL_ABSOLUTE_TIME")) return true;
            if (line.StartsWith("ColumnProperties=SCHEDULED_DEPARTURE_ABSOLUTE_TIME")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_DAY_OF_THE_WEEK")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_DAY_OF_THE_WEEK")) return true;
            if (line.StartsWith("ColumnProperties=NLS_FS_STATE")) return true;
            if (line.StartsWith("ColumnProperties=NLS_FLIGHT_TYPE")) return true;
            if (line.StartsWith("ColumnProperties=AIRCRAFT_TITLE")) return true;
            if (line.StartsWith("ColumnProperties=ARRIVAL_DISTANCE")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTURE_DISTANCE")) return true;
            if (line.StartsWith("ColumnProperties=SPEED")) return true;
            if (line.StartsWith("ColumnProperties=ALTITUDE")) return true;
            if (line.StartsWith("ColumnProperties=HEADING")) return true;
            if (line.StartsWith("ColumnProperties=DEPARTED_FROM_VIEW")) return true;
            if (line.StartsWith("ColumnProperties=IS_A_DUPLICATE")) return true;
            if (line.StartsWith("ColumnProperties=INTERNAL_FLIGHT_DETAILS")) return true;
            if (line.StartsWith("ColumnProperties=COM1_FREQUENCY")) return true;
            if (line.StartsWith("ColumnProperties=FLIGHT_TYPE")) return true;
            if (line.StartsWith("ColumnProperties=UT2_DB_ID")) return true;
            if (line.StartsWith("ColumnProperties=UT2_ORPHAN")) return true;

            // Any other line, blank lines included, is left out of the import.
            return false;
        }

		#endregion
    }
}
