/*
 * Holds every user preference for the traffic board and moves it between memory, a key=value text
 * file in the application data folder, and the arrivals, departures and combined DataGridView
 * layouts. SetDefaults fills every field, and ReadFromTextFile calls it before laying the file's
 * lines over the defaults, so keys may come in any order and absent keys keep their defaults.
 * WriteToTextFile writes the values back, version line first, and clears the unsaved flag. Column
 * layouts live in three lists of AIColumnProperties indexed by column ordinal. CopyViewToSettings
 * and CopySettingsToView move those lists to and from a grid. Clone gives an independent copy, and
 * ConvertV2ToV3 seeds the file from filtered legacy lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FileHelper = STB.SharedComponents.FileHelper;
using Language = STB.SharedComponents.Language;
using MessageSubsystem = STB.SharedComponents.MessageSubsystem;
using TraceLog = STB.SharedComponents.TraceLog;
using VRMF = STB.SharedComponents.VRMF;

namespace Traffic_Board {
    /// <summary>
    /// Class encapsulates all settings. V3 supports changing these settings through the UI etc, whereas V2
    /// any changes were made to the underlying fields and settings were persisted/restored directly.
    /// 
    /// This also provides the AISoftware enumeration (of which package the user wants to work with) that is interrogated for FS library selection.
    /// 
    /// There are really five stages.
    /// (i) Create the object in V3. Legacy V2 settings may be imported.
    /// (ii) Default the object.
    /// (iii) Read the values from a text file.
    /// (iv) Default any missing values, we do not assume order in the text file.
    /// (v) Write the values to a text file.
    /// </summary>
    [Serializable] public sealed class StbSettings {
        /// <summary>
        /// Determines which artificial Intelligence library we interface with.
        ///  MTX is subordinate to UT2
        /// </summary>
        public enum AI_PACKAGE : int {
            /// <summary>
            /// Stored in the file by member name through aiPackage=..., and read back with
            /// Enum.Parse, so renaming a member makes existing files throw on load. The int values
            /// follow declaration order, which puts NONE, the value SetDefaults chooses, last.
            /// </summary>
            MY_TRAFFIC_X, TRAFFIC_X, WOAI, ORBX_FTX, UT2, MTX_UT2, NONE,
        };

        /// <summary>
        /// Serialized by name like the other enums. NO_VALUE is the zero member, so a freshly
        /// constructed object reports NO_VALUE until SetDefaults assigns PREDICTIONS.
        /// </summary>
        public enum DISPLAY_MODE : byte { NO_VALUE, SUMMARY, DETAIL, PREDICTIONS };
        /// <summary>
        /// Written and parsed by name under the alternateColourColumn key. SetDefaults picks
        /// AIRPORTS, so alternate highlighting is on unless the file says OFF.
        /// </summary>
        public enum ALTERNATE_COLOUR_COLUMN : byte { OFF, AIRPORTS, STATES, FLIGHT_NUMBER, TIMES };
        public enum DEPARTURE_FLIGHT_NUMBER_MODE : byte { USE_SIM_VALUE, GENERATE_RANDOM_VALUE, USE_STB_SCHEDULE };

        /// <summary>
        /// Represents a pair of colours with a transparency setting.
        /// </summary>
        public struct TextColour {
            /// <summary>
            /// Both colours travel through the settings file as the signed integer from
            /// Color.ToArgb, which packs alpha into the high byte. Opaque colours therefore come
            /// out negative.
            /// </summary>
            public Color fore;
            public Color fill;
            /// <summary>
            /// Written by Boolean.ToString as True or False. The string constructor reads it back
            /// with Convert.ToBoolean, which accepts either case.
            /// </summary>
            public Boolean transparentFill;

            /// <summary>
            /// Color and Boolean are value types, so copying the three fields yields a fully
            /// independent value. Clone uses this constructor for each of the five status colour
            /// pairs.
            /// </summary>
            public TextColour(TextColour toClone) {
                this.fore = toClone.fore;
                this.fill = toClone.fill;
                this.transparentFill = toClone.transparentFill;
            }
            /// <summary>
            /// For use with serialized values.
            /// </summary>
            /// <param name="fromString">Comma delimited values representing the colours and transparency</param>
            public TextColour(string fromString) {
                // Expects fore, fill and transparency as the first three comma tokens, and any
                // later tokens are ignored. For example, "-65536,-16777216,True" gives red text on
                // black with a transparent fill. A non-numeric colour or a missing token throws
                // here rather than showing the dialogue the other settings use.
                string[] tokens = fromString.Split(',');
                this.fore = Color.FromArgb(Convert.ToInt32(tokens[0]));
                this.fill = Color.FromArgb(Convert.ToInt32(tokens[1]));
                this.transparentFill = Convert.ToBoolean(tokens[2]);
            }

            /// <summary>
            /// Uses the value of the properties as the serialized format for this structure.
            /// </summary>
            /// <returns></returns>
            public override string ToString() {
                // Produces exactly the layout the string constructor parses. The default departed
                // colours, red on black and transparent, give "-65536,-16777216,True".
                return String.Format("{0},{1},{2}", this.fore.ToArgb(), this.fill.ToArgb(), this.transparentFill);
            }
        }
        /// <summary>
        /// SetDefaults fills this from VRMF. It changes afterwards only through a later "version="
        /// line, because ReadFromTextFile consumes the first line separately. WriteToTextFile
        /// writes this value as the first line.
        /// </summary>
        public string version;

        /// <summary>
        /// One AIColumnProperties per AI_DATA_TABLE_COLUMNS member, with list position equal to the
        /// column's enum ordinal. SetDefaultColumnDefinitions fills them, InterpretColumnProp
        /// overwrites them by position in file order, and the Copy methods exchange them with a
        /// grid.
        /// </summary>
        public ArrayList
            depColProps = new ArrayList(),
            arrColProps = new ArrayList(),
            allColProps = new ArrayList();
        /// <summary>
        /// Resolved by the constructor into the STB application data folder. ConvertV2ToV3 looks
        /// for the same name inside the V2 folder.
        /// </summary>
        public const String SETTINGS_TEXT_FILE = "settings.txt";
        /// <summary>
        /// This array and languageCodesSupported are parallel, so index i in each describes the
        /// same language. SetDefaults depends on that pairing to turn a culture code such as
        /// "sv-SE" into the display name "Svensk".
        /// </summary>
        public String[] languagesSupported = { "US English", "UK English", "Svensk" };
        public String[] languageCodesSupported = { "en-US", "en-GB", "sv-SE" };

        /// <summary>
        /// Whether scroll bars are enabled in the user interface.
        /// </summary>
        public bool areScrollBarsEnabled;

        /// <summary>
        /// Which AI package the user wants to use.
        /// </summary>
        public AI_PACKAGE aiPackage;

        /// <summary>
        /// Whether always on top is switched on.
        /// </summary>
        public bool alwaysOnTopValue;

        /// <summary>
        /// What the dominant user display mode is.
        /// </summary>
        public DISPLAY_MODE displayMode;

        /// <summary>
        /// Which column has the alternate highlighting applied to it.
        /// </summary>
        public ALTERNATE_COLOUR_COLUMN alternateColourColumn;

        /// <summary>
        /// Set to true by CopyViewToSettings when a grid column's width, name or position differs
        /// from the stored entry. Cleared only after WriteToTextFile closes the file. Clone carries
        /// it across.
        /// </summary>
        public bool unSavedValues;

        /// <summary>
        /// Whether the given software library is installed and shadows are supported.
        /// </summary>
        public bool isShadowSupported;

        public bool hideDepartedDepartures;
        public bool disposeSimConnect;
        /// <summary>
        /// These periods are unsigned 16-bit values, so each holds at most 65535. A file value
        /// outside that range, negative or non-numeric fails UInt16.TryParse, shows a dialogue, and
        /// leaves the default in place.
        /// </summary>
        public ushort remainsInViewPeriod;
        public ushort terminatedFlightPeriod;
        public ushort baggageReclaimPeriod;
        public ushort finalCallExtendedPeriod;
        public ushort closedFlightPeriod;
        public ushort distancePrecision;
        public ushort removeDeparturesPeriod;
        /// <summary>
        /// Kept in step with arrivalOffsetMinutes. ReadFromTextFile sets both from one file value,
        /// with the minutes being the offset divided by 60, and only the offset is written back.
        /// </summary>
        public Int32 arrivalScheduleOffset;
        public ushort arrivalOffsetMinutes;
        public ushort airportMovementThreshold;
        /// <summary>
        /// Read with float.TryParse under the current culture, and written with String.Format under
        /// the current culture, unlike font sizes, which use the invariant culture.
        /// </summary>
        public float chaseInitialDistance;
        public ushort chaseInitialBearing;
        public Int16 chaseAltitudeOffset;

        /// <summary>
        /// These four keys default to null. String.Format writes null as nothing, so a null key
        /// saves as "fsNextKey=" and reloads as an empty string, not as null.
        /// </summary>
        public string fsPreviousKey;
        public string fsNextKey;
        public string fsArrivalsKey;
        public string fsDeparturesKey;

        /// <summary>
        /// Each font is saved as Bold,Name,Size,Italic, so only the bold and italic style flags
        /// survive a save and reload. Every one of these must be non-null before Clone or
        /// WriteToTextFile runs.
        /// </summary>
        public Font rowTextFont;
        public Color rowTextColour;
        public Font columnHeadingFont;
        public Color columnHeadingColour;
        public Font boardHeadingFont;
        public Color boardHeadingColour;
        public Font rbiFont;
        public Font fsDateFont, fsTimeFont, airportSelectionFont;
        public Font msgBoxFont;

        public Color row1BackColour;
        public Color row2BackColour;
        public Color alternateColumnColour;
        public bool enableContextColours;
        /// <summary>
        /// TextColour is a struct, so assigning one of these fields copies the value. Changing a
        /// field of the copy leaves the settings object unchanged.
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
        /// The pair always travels together. languageCode is what SetDefaults and ReadFromTextFile
        /// pass to Language.setCulture, while language is the display name from languagesSupported.
        /// </summary>
        public string language;
        public string languageCode;

        /// <summary>
        /// Whether the user has requested that only data for the current day is considered when updating the traffic board.
        /// </summary>
        public bool showTodaysDataOnly;

        /// <summary>
        /// UInt16 sizes, defaulted in SetDefaults to 100x20 for airline logos and 130x48 for
        /// airport logos. Each can be overridden by its own key.
        /// </summary>
        public UInt16 airlineLogoWidth;
        public UInt16 airlineLogoHeight;
        public UInt16 airportLogoWidth;
        public UInt16 airportLogoHeight;

        /// <summary>
        /// The amount of time we add to the users selected period of time to establish the period of time for which we make predictions.
        /// </summary>
        public UInt32 predictionPeriod;

        /// <summary>
        /// The flaps handle we manage through the general purpose STB_UAC.
        /// </summary>
        public UInt32 defaultFlapsHandle;

        public string userLogoPath;

        /// <summary>
        /// Stored and written verbatim. ReadFromTextFile keeps only the text between the first and
        /// second '=' of a line, so a value containing '=' loses its tail on reload.
        /// </summary>
        public string airportSample;
        public bool hideDuplicates;

        public bool enforceApproachSeparation;
        public float minimumSeparation;
        public float warpDecisionPoint;
        /// <summary>
        /// autoSelectAirportDeprecated is persisted under the key autoSelectAirport. The key
        /// string, not the field name, is what must stay stable for existing files.
        /// </summary>
        public bool listAirportsOutsideBubble, autoLayout, autoSelectAirportDeprecated;
        public bool autoFollowAirport, autoConnect, foldToUpperCase, recoverTaxiInKill, recoverStuckAircraft, switchViewForShadow, useSTBServerForDeleteAI;
        public UInt16 followAiDistance;

        /// <summary>
        /// Fixed once by the constructor. Every read, write, backup and import targets this one
        /// path.
        /// </summary>
        private string _settingsPath;
        /// <summary>
        /// Cached existence of the settings file, checked in the constructor and refreshed only at
        /// the end of ConvertV2ToV3. It is not refreshed by WriteToTextFile, and it gates both
        /// ReadFromTextFile and BackupSettingsFile.
        /// </summary>
        private bool _settingsPathExists;

        public bool hideNotInService;
        public bool hideIncomplete;
        /// <summary>
        /// delayedFlightPeriod is persisted under the key delayedDeparturePeriod. On load it is
        /// parsed as a signed 16-bit number and its absolute value is stored.
        /// </summary>
        public UInt16 notInServicePeriod;
        public UInt16 delayedFlightPeriod;

        /// <summary>
        /// SetDefaults sets this by asking Ut2Deployer whether UT2 is installed. A ut2Enabled line
        /// in the file then overrides that probe.
        /// </summary>
        public bool ut2Enabled;

        public bool autoDock;

        public bool honourIfrSliders;
        public bool honourVfrSliders;

        /// <summary>
        /// Persisted by enum member name. Enum.Parse on load throws for a name the enumeration does
        /// not define.
        /// </summary>
        public UserAircraft.FINAL_CALL_EVENT finalCallEvent;

        /// <summary>
        /// Defaults to 1.0. It is written and read with the current culture's decimal separator.
        /// </summary>
        public float transparency;

        public StbSettings() {
            // Only the path and its existence are established here. Every other field stays zero
            // or null until SetDefaults or ReadFromTextFile runs, and Clone and WriteToTextFile
            // dereference version and the fonts, so one of those must be called first.
            _settingsPath = FileHelper.Instance.GetStbAppDataFile(StbSettings.SETTINGS_TEXT_FILE);
            _settingsPathExists = File.Exists(_settingsPath);
        }
        public bool SettingsPathExists {
            // Reports the cached flag, not a fresh disk check. A file created after construction
            // by WriteToTextFile is not seen here until ConvertV2ToV3 refreshes the flag or a new
            // object is built.
            get { return _settingsPathExists; }
        }
        private static string getVersionString(Version v) {
            StringBuilder sb = new StringBuilder();
            sb.Append(Language.GetNLSText(Language.STRING_KEYS.MAJOR));
            sb.Append(" ");
            sb.Append(v.Major);
            sb.Append(", ");
            sb.Append(Language.GetNLSText(Language.STRING_KEYS.MINOR));
            sb.Append(" ");
            sb.Append(v.Minor);
            sb.Append(", ");
            sb.Append(Language.GetNLSText(Language.STRING_KEYS.BUILD));
            sb.Append(" ");
            sb.Append(v.Build);
            sb.Append(", ");
            sb.Append(Language.GetNLSText(Language.STRING_KEYS.REVISION));
            sb.Append(" ");
            sb.Append(v.Revision);
            return sb.ToString();
        }

        /// <summary>
        /// Centralizes all defaults to simplify the code.
        /// </summary>
        public void SetDefaults() {
            // Taken from the running build through VRMF. A settings file only overrides this with
            // a repeated version= line after the first line.
            this.version = VRMF.getVersion().ToString();

            this.areScrollBarsEnabled = true;
            this.alwaysOnTopValue = false;
            this.displayMode = DISPLAY_MODE.PREDICTIONS;
            this.alternateColourColumn = ALTERNATE_COLOUR_COLUMN.AIRPORTS;
            this.aiPackage = AI_PACKAGE.NONE;
            this.isShadowSupported = false;
            this.disposeSimConnect = false;
            this.hideDepartedDepartures = false;
            this.remainsInViewPeriod = 900; // Flag as RIV if the scheduled time is more than 15 minutes in the future.
            this.terminatedFlightPeriod = 1800; // Remove Terminated (Arrived) flights after 30 minutes passed scheduled arrival.
            this.baggageReclaimPeriod = 1800; // Remove Arrived flights after 30 minutes passed scheduled arrival.
            this.removeDeparturesPeriod = 1800; // Remove Departed flights after 30 minutes passed scheduled departure.
            // The offset and the minutes field are kept consistent: 900 / 60 = 15, the same
            // relation ReadFromTextFile applies when it loads arrivalScheduleOffset.
            this.arrivalScheduleOffset = 900;
            this.arrivalOffsetMinutes = 15;
            this.airportMovementThreshold = 8;
            this.chaseInitialDistance = 0.1f;
            this.chaseInitialBearing = 180;
            this.chaseAltitudeOffset = 50;
            this.fsPreviousKey = null;
            this.fsNextKey = null;
            this.fsArrivalsKey = null;
            this.fsDeparturesKey = null;
            // Each call creates new Font objects. Calling SetDefaults again, as ReadFromTextFile
            // does, replaces every font reference with fresh instances.
            this.rowTextFont = new Font("Arial", 10, FontStyle.Regular);
            this.rowTextColour = Color.Yellow;
            this.columnHeadingFont = new Font("Arial", 10, FontStyle.Bold);
            this.columnHeadingColour = Color.White;
            this.boardHeadingFont = new Font("Arial", 16, FontStyle.Regular);
            this.boardHeadingColour = Color.Yellow;
            this.rbiFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
            this.fsDateFont = new Font("Arial", 8, FontStyle.Regular);
            this.fsTimeFont = new Font("Arial", 18, FontStyle.Regular);
            this.msgBoxFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
            this.airportSelectionFont = new Font("Arial", 10, FontStyle.Regular);
            this.alternateColumnColour = Color.White;
            this.enableContextColours = true;
            // A TextColour field starts with empty colours and false. Each of its three members is
            // therefore assigned explicitly, so every status pair is complete before any file
            // value replaces it.
            this.boardingTextColours.fore = Color.White;
            this.boardingTextColours.fill = Color.ForestGreen;
            this.boardingTextColours.transparentFill = false;
            this.departedTextColours.fore = Color.Red;
            this.departedTextColours.fill = Color.Black;
            this.departedTextColours.transparentFill = true;
            this.arrivedTextColours.fore = Color.LawnGreen;
            this.arrivedTextColours.fill = Color.Black;
            this.arrivedTextColours.transparentFill = true;
            this.delayedTextColours.fore = Color.White;
            this.delayedTextColours.fill = Color.Red;
            this.delayedTextColours.transparentFill = false;
            this.cancelledTextColours.fore = Color.White;
            this.cancelledTextColours.fill = Color.Red;
            this.cancelledTextColours.transparentFill = false;
            this.row1BackColour = Color.Black;
            // FromArgb(32, 32, 32) gives an opaque dark grey. Its ToArgb value, and so the number
            // written to the file, is -14671840.
            this.row2BackColour = Color.FromArgb(32, 32, 32);
            this.boardBackColour = Color.Black;
            this.controlsBackColour = Color.FromArgb(32, 32, 32); // Background to most of the dialogues.
            // The heading background follows row 1 by default. ReadFromTextFile repeats this copy
            // after the loop when the file has no flightHeadingBackColour line, so a loaded
            // row1BackColour carries over too.
            this.flightHeadingBackColour = this.row1BackColour;
            // US English is chosen first and kept whenever the installed UI culture matches none
            // of the supported codes.
            this.language = this.languagesSupported[0];
            this.languageCode = this.languageCodesSupported[0];
            this.finalCallExtendedPeriod = 600;
            this.closedFlightPeriod = 900;
            this.distancePrecision = 3;
            this.showTodaysDataOnly = false;

            // Sizing of the logos
            this.airlineLogoHeight = 20;
            // Width and height pairs for the airline and airport logos. The file keys use these
            // field names unchanged.
            this.airlineLogoWidth = 100;
            this.airportLogoHeight = 48;
            this.airportLogoWidth = 130;
            // 8 * 60 * 60 = 28800.
            this.predictionPeriod = 8 * 60 * 60;
            this.defaultFlapsHandle = 3;
            this.autoDock = true;
            this.hideIncomplete = false;
            this.hideNotInService = false;
            this.userLogoPath = null;

            // Probed again on every SetDefaults call, so a missing ut2Enabled line in a loaded
            // file falls back to whatever the installation check reports at that moment.
            this.ut2Enabled = STB.SharedComponents.Ut2Deployer.IsInstalled();
            this.honourIfrSliders = true;
            this.honourVfrSliders = true;

            this.transparency = 1.0f;
            this.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;

            this.airportSample = "Seattle Boeing Field-King Co (A:00, D:00)";
            this.enforceApproachSeparation = true;
            this.minimumSeparation = 3.0f;
            this.warpDecisionPoint = 5.0f;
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
            this.followAiDistance = 10;
            this.notInServicePeriod = 1800; // By default we allow a 1/2 hour of certain flight status changes being allowed.
            this.delayedFlightPeriod = 1800; // By default we allow a 1/2 hour of certain flight status changes being allowed.

            this.useSTBServerForDeleteAI = true;

            // Compares the installed UI culture name exactly against each supported code. "sv-SE"
            // selects Svensk, while "en-AU" or "sv-FI" match nothing and leave US English. The
            // codes are distinct, so at most one iteration assigns, even though the loop does not
            // break.
            String ourCulture = CultureInfo.InstalledUICulture.Name;
            for (int i = 0; i < this.languageCodesSupported.Length; i++) {
                if (ourCulture == this.languageCodesSupported[i]) {
                    if (TraceLog.isActive)
                        TraceLog.Write(String.Format("Defaulting NLS to windows default {0}", ourCulture));
                    this.language = this.languagesSupported[i];
                    this.languageCode = this.languageCodesSupported[i];
                }
            }
            // Applied immediately so that NLS text reflects the chosen language. ReadFromTextFile
            // calls setCulture again after reading, and that second call wins.
            Language.setCulture(this.languageCode);

            // Assume the arrivals and departures list continue to have 38 columns.            
            SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.ARRIVALS);
            // On the first call each list is empty and gets its 38 entries. On later calls,
            // including the one inside ReadFromTextFile, the existing entries are reused and only
            // their visibility, position and non-zero widths are reset.
            SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.DEPARTURES);
            SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT.ALL);
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        /// <returns>Cloned copy of the StbSettings object.</returns>
        public StbSettings Clone() {
            // The clone's own constructor recomputes the settings path and checks the disk again,
            // so its existence flag reflects the current file rather than this object's cached
            // value.
            StbSettings cloneSettings = new StbSettings();

            // String.Clone returns the same instance. Strings are immutable, so sharing it cannot
            // let either object alter the other's value. version must be non-null here, which
            // SetDefaults or ReadFromTextFile guarantees.
            cloneSettings.version = (string)this.version.Clone();
            cloneSettings.areScrollBarsEnabled = this.areScrollBarsEnabled;
            cloneSettings.displayMode = this.displayMode;
            cloneSettings.aiPackage = this.aiPackage;
            cloneSettings.alternateColourColumn = this.alternateColourColumn;
            cloneSettings.isShadowSupported = this.isShadowSupported;
            cloneSettings.remainsInViewPeriod = this.remainsInViewPeriod;
            cloneSettings.terminatedFlightPeriod = this.terminatedFlightPeriod;
            // Each column property entry is copied, so the two settings objects share no entries.
            cloneSettings.arrColProps = CloneColumnProps(this.arrColProps);
            cloneSettings.depColProps = CloneColumnProps(this.depColProps);
            cloneSettings.allColProps = CloneColumnProps(this.allColProps);
            cloneSettings.alwaysOnTopValue = this.alwaysOnTopValue;
            cloneSettings.hideDepartedDepartures = this.hideDepartedDepartures;
            cloneSettings.baggageReclaimPeriod = this.baggageReclaimPeriod;
            cloneSettings.chaseInitialDistance = this.chaseInitialDistance;
            cloneSettings.chaseInitialBearing = this.chaseInitialBearing;
            cloneSettings.chaseAltitudeOffset = this.chaseAltitudeOffset;
            cloneSettings.arrivalScheduleOffset = this.arrivalScheduleOffset;
            cloneSettings.arrivalOffsetMinutes = this.arrivalOffsetMinutes;
            cloneSettings.removeDeparturesPeriod = this.removeDeparturesPeriod;
            cloneSettings.airportMovementThreshold = this.airportMovementThreshold;
            cloneSettings.disposeSimConnect = this.disposeSimConnect;

            // The null checks matter because Clone is an instance call: calling it on a null key
            // would throw. A null key therefore stays null in the copy.
            if (this.fsArrivalsKey != null) {
                cloneSettings.fsArrivalsKey = (string)this.fsArrivalsKey.Clone();
            } else {
                cloneSettings.fsArrivalsKey = null;
            }

            if (this.fsDeparturesKey != null) {
                cloneSettings.fsDeparturesKey = (string)this.fsDeparturesKey.Clone();
            } else {
                cloneSettings.fsDeparturesKey = null;
            }

            if (this.fsNextKey != null) {
                cloneSettings.fsNextKey = (string)this.fsNextKey.Clone();
            } else {
                cloneSettings.fsNextKey = null;
            }

            if (this.fsPreviousKey != null) {
                cloneSettings.fsPreviousKey = (string)this.fsPreviousKey.Clone();
            } else {
                cloneSettings.fsPreviousKey = null;
            }

            cloneSettings.alternateColumnColour = this.alternateColumnColour;
            cloneSettings.enableContextColours = this.enableContextColours;
            // The copy constructor copies the struct field by field. Plain struct assignment would
            // give the same independent value.
            cloneSettings.boardingTextColours = new TextColour(this.boardingTextColours);
            cloneSettings.departedTextColours = new TextColour(this.departedTextColours);
            cloneSettings.arrivedTextColours = new TextColour(this.arrivedTextColours);
            cloneSettings.delayedTextColours = new TextColour(this.delayedTextColours);
            cloneSettings.cancelledTextColours = new TextColour(this.cancelledTextColours);
            cloneSettings.rowTextColour = this.rowTextColour;
            // Font.Clone creates a separate Font object, so disposing the fonts of one settings
            // object leaves the other's fonts usable.
            cloneSettings.rowTextFont = (Font)this.rowTextFont.Clone();
            cloneSettings.columnHeadingColour = this.columnHeadingColour;
            cloneSettings.columnHeadingFont = (Font)this.columnHeadingFont.Clone();
            cloneSettings.boardHeadingColour = this.boardHeadingColour;
            cloneSettings.boardHeadingFont = (Font)this.boardHeadingFont.Clone();
            cloneSettings.flightHeadingBackColour = this.flightHeadingBackColour;
            cloneSettings.row1BackColour = this.row1BackColour;
            cloneSettings.row2BackColour = this.row2BackColour;
            cloneSettings.boardBackColour = this.boardBackColour;
            cloneSettings.controlsBackColour = this.controlsBackColour;
            cloneSettings.rbiFont = (Font)this.rbiFont.Clone();
            cloneSettings.fsDateFont = (Font)this.fsDateFont.Clone();
            cloneSettings.fsTimeFont = (Font)this.fsTimeFont.Clone();
            cloneSettings.msgBoxFont = (Font)this.msgBoxFont.Clone();
            cloneSettings.airportSelectionFont = (Font)this.airportSelectionFont.Clone();

            if (this.language != null) {
                cloneSettings.language = (string)this.language.Clone();
            } else {
                cloneSettings.language = null;
            }

            if (this.languageCode != null) {
                cloneSettings.languageCode = (string)this.languageCode.Clone();
            } else {
                cloneSettings.languageCode = null;
            }
            cloneSettings.finalCallExtendedPeriod = this.finalCallExtendedPeriod;
            cloneSettings.closedFlightPeriod = this.closedFlightPeriod;
            cloneSettings.distancePrecision = this.distancePrecision;
            cloneSettings.showTodaysDataOnly = this.showTodaysDataOnly;
            cloneSettings.airlineLogoHeight = this.airlineLogoHeight;
            cloneSettings.airlineLogoWidth = this.airlineLogoWidth;
            cloneSettings.airportLogoHeight = this.airportLogoHeight;
            cloneSettings.airportLogoWidth = this.airportLogoWidth;

            cloneSettings.predictionPeriod = this.predictionPeriod;
            cloneSettings.defaultFlapsHandle = this.defaultFlapsHandle;
            cloneSettings.hideNotInService = this.hideNotInService;
            cloneSettings.hideIncomplete = this.hideIncomplete;
            cloneSettings.ut2Enabled = this.ut2Enabled;

            cloneSettings.autoDock = this.autoDock;

            cloneSettings.honourIfrSliders = this.honourIfrSliders;
            cloneSettings.honourVfrSliders = this.honourVfrSliders;

            cloneSettings.transparency = this.transparency;
            cloneSettings.finalCallEvent = this.finalCallEvent;

            if (this.userLogoPath != null) {
                cloneSettings.userLogoPath = (string)this.userLogoPath.Clone();
            } else {
                cloneSettings.userLogoPath = null;
            }

            if (this.airportSample != null) {
                cloneSettings.airportSample = (string)this.airportSample.Clone();
            } else {
                cloneSettings.airportSample = null;
            }

            cloneSettings.hideDuplicates = this.hideDuplicates;
            // Copying the flag lets an edited clone still report that column changes are waiting
            // to be saved.
            cloneSettings.unSavedValues = this.unSavedValues;

            cloneSettings.enforceApproachSeparation = this.enforceApproachSeparation;
            cloneSettings.minimumSeparation = this.minimumSeparation;
            cloneSettings.warpDecisionPoint = this.warpDecisionPoint;
            cloneSettings.listAirportsOutsideBubble = this.listAirportsOutsideBubble;
            cloneSettings.autoLayout = this.autoLayout;
            cloneSettings.autoSelectAirportDeprecated = this.autoSelectAirportDeprecated;
            cloneSettings.autoFollowAirport = this.autoFollowAirport;
            cloneSettings.autoConnect = this.autoConnect;
            cloneSettings.useSTBServerForDeleteAI = this.useSTBServerForDeleteAI;
            cloneSettings.foldToUpperCase = this.foldToUpperCase;
            cloneSettings.recoverTaxiInKill = this.recoverTaxiInKill;
            cloneSettings.recoverStuckAircraft = this.recoverStuckAircraft;
            cloneSettings.switchViewForShadow = this.switchViewForShadow;
            cloneSettings.delayedFlightPeriod = this.delayedFlightPeriod;
            cloneSettings.notInServicePeriod = this.notInServicePeriod;
            cloneSettings.followAiDistance = this.followAiDistance;
            return cloneSettings;
        }

        /// <summary>
        /// Builds a new list of the same length with a new AIColumnProperties per entry, copying
        /// name, visibility, width and display index. Order is preserved, which matters because
        /// every other method addresses entries by position.
        /// </summary>
        private static ArrayList CloneColumnProps(ArrayList source) {
            ArrayList copy = new ArrayList(source.Count);
            foreach (AIColumnProperties p in source) {
                AIColumnProperties c = new AIColumnProperties();
                c.name = p.name;
                c.visible = p.visible;
                c.width = p.width;
                c.displayIndex = p.displayIndex;
                copy.Add(c);
            }
            return copy;
        }

        /// <summary>
        /// Simplifies the deserialization process to create a font object with specified attributes.
        /// </summary>
        /// <param name="values">Comma deliminted values: Bold, Font Name, Size, Italics.</param>
        /// <param name="objectName">The name of the panel we are reading values from.</param>
        /// <returns></returns>
        private static Font CreateFontObject(string values, String objectName) {
            // Expects exactly four comma tokens: Bold, Name, Size, Italic. For example,
            // "True,Arial,10,False" gives Arial 10 bold. A font name containing a comma splits
            // into five tokens and is rejected. Every failure shows a dialogue and returns null,
            // and the callers then keep the font they already had.
            string[] tokens = values.Split(',');
            Font f;
            if (tokens.Length == 4) {
                bool IsBold;
                bool IsItalic;

                if (!Boolean.TryParse(tokens[0], out IsBold)) {
                    Language.Dialogue(String.Format("LoadSettings: Bad Bold Value {0} for the {1} object.", tokens[0], objectName));
                    return null;
                }

                float size;
                // Parsed with the invariant culture to match the writer's
                // Size.ToString(InvariantCulture). A size such as 8.25 therefore round-trips as
                // "8.25" even under a locale that uses a decimal comma.
                if (!float.TryParse(tokens[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out size)) {
                    Language.Dialogue(String.Format("LoadSettings: Bad Size Value {0} for the {1} object.", tokens[2], objectName));
                    return null;
                }

                if (!Boolean.TryParse(tokens[3], out IsItalic)) {
                    Language.Dialogue(String.Format("LoadSettings: Bad Italic Value {0} for the {1} object.", tokens[3], objectName));
                    return null;
                }
                // The style starts at Regular and has Bold and Italic OR-ed in. Both flags true
                // give Bold | Italic, and both false leave Regular.
                FontStyle fs = FontStyle.Regular;
                if (IsBold) {
                    fs = fs | FontStyle.Bold;
                }
                if (IsItalic) {
                    fs = fs | FontStyle.Italic;
                }
                f = new Font(tokens[1], size, fs);
                return f;
            } else {
                Language.Dialogue(String.Format("Load Settings: Bad value collection {0} for the {1} object.", values, objectName));
                return null;
            }
        }

        /// <summary>
        /// Read settings from the settings file.
        /// </summary>
        public void ReadFromTextFile() {
            // Relies on the flag cached at construction or refreshed by ConvertV2ToV3. When the
            // file is absent the user sees a dialogue and every field stays as it was, with no
            // defaults applied.
            if (!this.SettingsPathExists) {
                Language.Dialogue(Language.STRING_KEYS.CANT_FIND_SETTINGS_FILE);
                return;
            }

            if (TraceLog.isActive)
                TraceLog.Write(String.Format("ReadFromTextFile: Loading settings from file {0}", _settingsPath));

            // Defaults are applied before any line is read, so keys absent from the file keep
            // their defaults and the order of lines in the file does not matter.
            SetDefaults();

            // The second argument turns off byte order mark detection, so the reader uses its
            // default UTF-8 decoding. That matches the StreamWriter used in WriteToTextFile and
            // ConvertV2ToV3.
            StreamReader tr = new StreamReader(_settingsPath, false);
            String line = tr.ReadLine();

            // The first line is consumed here and never reaches the switch. Its text must contain
            // '=' followed by the version, and that value goes to VRMF.AccumulateLevel, while
            // this.version keeps the SetDefaults value unless a later line repeats the key.
            String[] tokens = line.Split('=');
            VRMF.AccumulateLevel(tokens[1]);

            // Records whether the file supplied its own heading colour, so the row 1 fallback
            // after the loop runs only when no such line existed.
            bool isFlightHeadingBackColourRead = false;

            // One cursor per column list, each holding the position of the next entry
            // InterpretColumnProp will overwrite. They advance independently, so Arr, Dep and All
            // lines may be interleaved.
            int arrivalPropRead = 0, departurePropRead = 0, allPropRead = 0;

            line = tr.ReadLine();
            while (line != null) {
                // Trim removes only outer whitespace. A line written as "key = value" splits into
                // "key " and " value", and the key then falls through to the ignored default case.
                line = line.Trim();
                tokens = line.Split('=');
                // Keys are matched case-sensitively, and tokens[1] is the text between the first
                // and second '='. Empty or unknown lines reach the default case and are skipped.
                switch (tokens[0]) {
                    case "defaultFlapsHandle": {
                            UInt32 val;
                            // This shape repeats for every numeric and Boolean key: TryParse into
                            // a local and assign only on success. On failure a dialogue names the
                            // key and the value set by SetDefaults survives.
                            if (UInt32.TryParse(tokens[1], out val)) {
                                this.defaultFlapsHandle = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the defaultFlapsHandle object.", tokens[1]));
                            }
                        }
                        break;
                    case "predictionPeriod": {
                            UInt32 val;
                            if (UInt32.TryParse(tokens[1], out val)) {
                                this.predictionPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the predictionPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "airlineLogoHeight": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.airlineLogoHeight = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airlineLogoHeight object.", tokens[1]));
                            }
                        }
                        break;
                    case "airlineLogoWidth": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.airlineLogoWidth = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airlineLogoWidth object.", tokens[1]));
                            }
                        }
                        break;
                    case "airportLogoHeight": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.airportLogoHeight = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airportLogoHeight object.", tokens[1]));
                            }
                        }
                        break;
                    case "airportLogoWidth": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.airportLogoWidth = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airportLogoWidth object.", tokens[1]));
                            }
                        }
                        break;
                    case "airportMovementThreshold": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.airportMovementThreshold = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the airportMovementThreshold object.", tokens[1]));
                            }
                        }
                        break;
                    case "alwaysOnTopValue": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.alwaysOnTopValue = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the alwaysOnTopValue object.", tokens[1]));
                            }
                        }
                        break;
                    case "autoSelectAirport": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.autoSelectAirportDeprecated = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoSelectAirport object.", tokens[1]));
                            }
                        }
                        break;
                    case "autoFollowAirport": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.autoFollowAirport = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoFollowAirport object.", tokens[1]));
                            }
                        }
                        break;
                    case "autoConnect": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.autoConnect = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoConnect object.", tokens[1]));
                            }
                        }
                        break;
                    case "arrivalScheduleOffset": {
                            UInt32 val;
                            if (UInt32.TryParse(tokens[1], out val)) {
                                // The signed field is filled from an unsigned parse, so a negative
                                // stored value fails to parse and keeps the default of 900.
                                this.arrivalScheduleOffset = (int)val;
                                // The minutes are derived by integer division: 900 gives 15, and
                                // 1000 gives 16 because the remainder is dropped.
                                this.arrivalOffsetMinutes = (ushort)(val / 60);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the arrivalScheduleOffset object.", tokens[1]));
                            }
                        }
                        break;
                    case "baggageReclaimPeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.baggageReclaimPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the baggageReclaimPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "removeDeparturesPeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.removeDeparturesPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the removeDeparturesPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "flightHeadingBackColour": {
                            // The flag is set before the value is parsed. A malformed value still
                            // suppresses the row 1 fallback, and the heading colour then stays at
                            // the value SetDefaults assigned.
                            isFlightHeadingBackColourRead = true;
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                // FromArgb(int) reverses ToArgb, including alpha. For example,
                                // -16777216 restores opaque black.
                                this.flightHeadingBackColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the flightHeadingBackColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "boardBackColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.boardBackColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the boardBackColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "boardHeadingColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.boardHeadingColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the boardHeadingColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "boardHeadingFont": {
                            // Every font key delegates to CreateFontObject. A null result, which
                            // follows a malformed value, leaves the previous font in place.
                            Font f = CreateFontObject(tokens[1], "boardHeadingFont");
                            if (f != null) {
                                this.boardHeadingFont = f;
                            }
                        }
                        break;
                    case "closedFlightPeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.closedFlightPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the closedFlightPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "finalCallExtendedPeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.finalCallExtendedPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the finalCallExtendedPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "distancePrecision": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.distancePrecision = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the distancePrecision object.", tokens[1]));
                            }
                        }
                        break;
                    case "honourIfrSliders": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.honourIfrSliders = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the honourIfrSliders object.", tokens[1]));
                            }
                        }
                        break;
                    case "honourVfrSliders": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.honourVfrSliders = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the honourVfrSliders object.", tokens[1]));
                            }
                        }
                        break;
                    case "transparency": {
                            float val;
                            // Parsed with the current culture, matching how WriteToTextFile
                            // formats the value, so the separator in the file follows the
                            // machine's regional settings.
                            if (float.TryParse(tokens[1], out val)) {
                                this.transparency = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the transparency object.", tokens[1]));
                            }
                        }
                        break;
                    case "finalCallEvent": {
                            // Enum.Parse is case-sensitive as called and throws on an unknown
                            // name. Unlike the TryParse cases, a bad value here ends the read with
                            // an exception instead of a dialogue.
                            this.finalCallEvent = (UserAircraft.FINAL_CALL_EVENT)Enum.Parse(typeof(UserAircraft.FINAL_CALL_EVENT), tokens[1]);
                        }
                        break;
                    case "ut2Enabled": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.ut2Enabled = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the ut2Enabled object.", tokens[1]));
                            }
                        }
                        break;
                    case "hideIncomplete": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.hideIncomplete = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the hideIncomplete object.", tokens[1]));
                            }
                        }
                        break;
                    case "hideNotInService": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.hideNotInService = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the NotInService object.", tokens[1]));
                            }
                        }
                        break;
                    case "autoDock": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.autoDock = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoDock object.", tokens[1]));
                            }
                        }
                        break;
                    case "chaseAltitudeOffset": {
                            Int16 val;
                            if (Int16.TryParse(tokens[1], out val)) {
                                this.chaseAltitudeOffset = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the chaseAltitudeOffset object.", tokens[1]));
                            }
                        }
                        break;
                    case "chaseInitialDistance": {
                            float val;
                            if (float.TryParse(tokens[1], out val)) {
                                this.chaseInitialDistance = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the chaseInitialDistance object.", tokens[1]));
                            }
                        }
                        break;
                    case "chaseInitialBearing": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.chaseInitialBearing = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the chaseInitialBearing object.", tokens[1]));
                            }
                        }
                        break;
                    case "columnHeadingColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.columnHeadingColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the columnHeadingColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "controlsBackColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.controlsBackColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the controlsBackColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "delayedDeparturePeriod": {
                            Int16 val;
                            if (Int16.TryParse(tokens[1], out val)) {
                                // The value is parsed as a signed 16-bit number and its magnitude
                                // is stored, so "-600" and "600" both load as 600. Text above
                                // 32767 fails to parse and the default of 1800 stays.
                                this.delayedFlightPeriod = (UInt16)Math.Abs(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the delayedDeparturePeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "enableScrollBarsValue": {
                            bool val;
                            if (bool.TryParse(tokens[1], out val)) {
                                this.areScrollBarsEnabled = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the enableScrollBarsValue object.", tokens[1]));
                            }
                        }
                        break;
                    case "isShadowSupported": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.isShadowSupported = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the isShadowSupported object.", tokens[1]));
                            }
                        }
                        break;
                    case "enforceApproachSeparation":
                        bool enforce;
                        if (bool.TryParse(tokens[1], out enforce)) {
                            this.enforceApproachSeparation = enforce;
                        } else {
                            Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the enforceApproachSeparation object.", tokens[1]));
                        }
                        break;
                    case "fsArrivalsKey": {
                            // Key bindings are taken verbatim, with no parsing. A key written from
                            // null reloads as an empty string.
                            this.fsArrivalsKey = tokens[1];
                        }
                        break;
                    case "fsDeparturesKey": {
                            this.fsDeparturesKey = tokens[1];
                        }
                        break;
                    case "fsNextKey": {
                            this.fsNextKey = tokens[1];
                        }
                        break;
                    case "fsPreviousKey": {
                            this.fsPreviousKey = tokens[1];
                        }
                        break;
                    case "version": {
                            // Only a second version= line, after the first one consumed above the
                            // loop, reaches this case and overwrites the default version string.
                            this.version = tokens[1];
                        }
                        break;
                    case "useSTBServerForDeleteAI": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.useSTBServerForDeleteAI = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the useSTBServerForDeleteAI object.", tokens[1]));
                            }
                        }
                        break;
                    case "hideDepartedDepartures": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.hideDepartedDepartures = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the hideDepartedDepartures object.", tokens[1]));
                            }
                        }
                        break;
                    case "disposeInterface": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.disposeSimConnect = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the disposeInterface object.", tokens[1]));
                            }
                        }
                        break;
                    case "recoverTaxiInKill": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.recoverTaxiInKill = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the recoverTaxiInKill object.", tokens[1]));
                            }
                        }
                        break;
                    case "recoverStuckAircraft": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.recoverStuckAircraft = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the recoverStuckAircraft object.", tokens[1]));
                            }
                        }
                        break;
                    case "switchViewForShadow": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.switchViewForShadow = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the switchViewForShadow object.", tokens[1]));
                            }
                        }
                        break;
                    case "listAirportsOutsideBubble": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.listAirportsOutsideBubble = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the listAirportsOutsideBubble object.", tokens[1]));
                            }
                        }
                        break;
                    case "autoLayout": {
                            bool auto;
                            if (Boolean.TryParse(tokens[1], out auto)) {
                                this.autoLayout = auto;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the autoLayout object.", tokens[1]));
                            }
                        }
                        break;
                    case "showTodaysDataOnly": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.showTodaysDataOnly = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the showTodaysDataOnly object.", tokens[1]));
                            }
                        }
                        break;

                    case "displayMode": {
                            // Enum.Parse also accepts a numeric string, so "3" loads as
                            // PREDICTIONS, the fourth member.
                            this.displayMode = (DISPLAY_MODE)Enum.Parse(typeof(DISPLAY_MODE), tokens[1]);
                        }
                        break;

                    case "aiPackage":
                        // A file value naming a package absent from AI_PACKAGE throws here, for
                        // the same reason as the other enum keys.
                        this.aiPackage = (AI_PACKAGE)Enum.Parse(typeof(AI_PACKAGE), tokens[1]);
                        break;
                    case "alternateColourColumn":
                        this.alternateColourColumn = (ALTERNATE_COLOUR_COLUMN)Enum.Parse(typeof(ALTERNATE_COLOUR_COLUMN), tokens[1]);
                        break;
                    case "hideDuplicates": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.hideDuplicates = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the hideDuplicates object.", tokens[1]));
                            }
                        }
                        break;

                    case "foldToUpperCase": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.foldToUpperCase = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the foldToUpperCase object.", tokens[1]));
                            }
                        }
                        break;
                    case "userLogoPath":
                        // Taken verbatim, including an empty value. A path containing '=' keeps
                        // only the part before it.
                        this.userLogoPath = tokens[1];
                        break;
                    case "airportSample":
                        this.airportSample = tokens[1];
                        break;
                    case "language":
                        // The language name and code are not checked against the supported arrays.
                        // Whatever the file holds is what setCulture receives after the loop.
                        this.language = tokens[1];
                        break;
                    case "languageCode":
                        this.languageCode = tokens[1];
                        break;
                    case "remainsInViewPeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.remainsInViewPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the remainsInViewPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "terminatedArrivalPeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.terminatedFlightPeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the terminatedArrivalPeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "alternateColumnColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.alternateColumnColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the alternateColumnColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "enableContextColours": {
                            bool val;
                            if (Boolean.TryParse(tokens[1], out val)) {
                                this.enableContextColours = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the enableContextColours object.", tokens[1]));
                            }
                        }
                        break;
                    case "boardingTextColours": {
                            // The TextColour string constructor does the parsing. A malformed
                            // value throws from there rather than reporting through a dialogue.
                            this.boardingTextColours = new StbSettings.TextColour(tokens[1]);
                        }
                        break;
                    case "departedTextColours": {
                            this.departedTextColours = new StbSettings.TextColour(tokens[1]);
                        }
                        break;
                    case "arrivedTextColours": {
                            this.arrivedTextColours = new StbSettings.TextColour(tokens[1]);
                        }
                        break;
                    case "delayedTextColours": {
                            this.delayedTextColours = new StbSettings.TextColour(tokens[1]);
                        }
                        break;
                    case "cancelledTextColours": {
                            this.cancelledTextColours = new StbSettings.TextColour(tokens[1]);
                        }
                        break;
                    case "row1BackColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.row1BackColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the row1BackColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "row2BackColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.row2BackColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the row2BackColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "rowTextColour": {
                            int val;
                            if (int.TryParse(tokens[1], out val)) {
                                this.rowTextColour = Color.FromArgb(val);
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the rowTextColour object.", tokens[1]));
                            }
                        }
                        break;
                    case "rowTextFont": {
                            Font f = CreateFontObject(tokens[1], "rowTextFont");
                            if (f != null) {
                                this.rowTextFont = f;
                            }
                        }
                        break;
                    case "columnHeadingFont": {
                            Font f = CreateFontObject(tokens[1], "columnHeadingFont");
                            if (f != null) {
                                this.columnHeadingFont = f;
                            }
                        }
                        break;
                    case "rbiFont": {
                            Font f = CreateFontObject(tokens[1], "rbiFont");
                            if (f != null) {
                                this.rbiFont = f;
                            }
                        }
                        break;
                    case "fsDateFont": {
                            Font f = CreateFontObject(tokens[1], "fsDateFont");
                            if (f != null) {
                                this.fsDateFont = f;
                            }
                        }
                        break;
                    case "fsTimeFont": {
                            Font f = CreateFontObject(tokens[1], "fsTimeFont");
                            if (f != null) {
                                this.fsTimeFont = f;
                            }
                        }
                        break;
                    case "msgBoxFont": {
                            Font f = CreateFontObject(tokens[1], "msgBoxFont");
                            if (f != null) {
                                this.msgBoxFont = f;
                            }
                        }
                        break;
                    case "airportSelectionFont": {
                            Font f = CreateFontObject(tokens[1], "airportSelectionFont");
                            if (f != null) {
                                this.airportSelectionFont = f;
                            }
                        }
                        break;
                    case "minimumSeparation": {
                            float sep;
                            if (float.TryParse(tokens[1], out sep)) {
                                this.minimumSeparation = sep;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the minimumSeparation object.", tokens[1]));
                            }
                        }
                        break;
                    case "warpDecisionPoint": {
                            float warp;
                            if (float.TryParse(tokens[1], out warp)) {
                                this.warpDecisionPoint = warp;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the warpDecisionPoint object.", tokens[1]));
                            }
                        }
                        break;
                    case "followAIDistance": {
                            UInt16 dist;
                            if (UInt16.TryParse(tokens[1], out dist)) {
                                this.followAiDistance = dist;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the followAIDistance object.", tokens[1]));
                            }
                        }
                        break;
                    case "notInServicePeriod": {
                            UInt16 val;
                            if (UInt16.TryParse(tokens[1], out val)) {
                                this.notInServicePeriod = val;
                            } else {
                                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the notInServicePeriod object.", tokens[1]));
                            }
                        }
                        break;
                    case "DepColumnProperties":
                        // Each list has its own counter, passed by reference, so consecutive lines
                        // for the same list fill consecutive entries.
                        InterpretColumnProp(depColProps, tokens, ref departurePropRead);
                        break;
                    case "ArrColumnProperties":
                        InterpretColumnProp(arrColProps, tokens, ref arrivalPropRead);
                        break;
                    case "AllColumnProperties":
                        InterpretColumnProp(allColProps, tokens, ref allPropRead);
                        break;
                    // Unknown keys, blank lines and keys differing only in letter case are dropped
                    // silently, which lets newer or older files load without errors.
                    default:
                        // Ignore.
                        break;
                }

                line = tr.ReadLine();
            }
            // Closing here releases the file before the fallback and culture steps. An exception
            // thrown inside the loop skips this call.
            tr.Close();

            // Gives the heading background the row 1 colour actually loaded, whichever order the
            // two keys appeared in.
            if (!isFlightHeadingBackColourRead) {
                this.flightHeadingBackColour = this.row1BackColour;
            }

            // Applies the file's language code, replacing the culture SetDefaults set from the
            // installed UI culture.
            Language.setCulture(this.languageCode);
        }

        /// <summary>
        /// Simplifies the process of interpreting column properties from a serialized form.
        /// </summary>
        /// <param name="colProps">The arrival, departure or all view collection.</param>
        /// <param name="tokens">The individual components of the serialized value.</param>
        /// <param name="colPropCounter">Ordinal position in list to poke in the value.</param>
        private void InterpretColumnProp(ArrayList colProps, string[] tokens, ref int colPropCounter) {
            // Expects name, visibility, width and display index. For example, "ATC_ID,True,105,19"
            // makes the entry at the counter position visible, 105 wide and shown at position 19.
            string[] props = tokens[1].Split(',');
            if (props.Length == 4) {
                // Enum.IsDefined with a string checks member names case-sensitively. An unknown
                // name is only traced and does not advance the counter, so the next valid line
                // takes that same slot.
                if (System.Enum.IsDefined(typeof(TrafficBoard.AI_DATA_TABLE_COLUMNS), props[0])) {
                    // The entry is chosen by position, not by name. The nth accepted line
                    // overwrites the nth entry and renames it to props[0], so lines must keep the
                    // order WriteToTextFile produced.
                    AIColumnProperties thisProp = (AIColumnProperties)colProps[colPropCounter];
                    thisProp.name = props[0];
                    // The short-circuit stops at the first failure. A failed TryParse writes false
                    // or 0 into that field, and fields after it keep their previous values.
                    if (!Boolean.TryParse(props[1], out thisProp.visible) ||
                        !Int32.TryParse(props[2], out thisProp.width) ||
                        !Int32.TryParse(props[3], out thisProp.displayIndex)) {
                        Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the ColumnProperties object.", tokens[1]));
                    }
                    // The counter advances even after bad numeric values, so a damaged line does
                    // not shift later lines onto the wrong entries.
                    colPropCounter++;  // Defensive programming not by dictionary.
                } else {
                    if (TraceLog.isActive)
                        TraceLog.Write(String.Format("LoadSettings: Invalid column {0} read from saved settings file, ignoring.", props[0]));
                }
            } else {
                // A value without exactly four parts is reported, and the counter stays where it
                // was.
                Language.Dialogue(String.Format("LoadSettings: Bad value {0} for the ColumnProperties object.", tokens[1]));
            }
        }

        public void BackupSettingsFile(string suffix) {
            if (_settingsPathExists) {
                // The backup sits beside the settings file with the suffix appended, so suffix
                // "bak" gives settings.txt.bak.
                String bkup = String.Format("{0}.{1}", _settingsPath, suffix);
                if (TraceLog.isActive)
                    TraceLog.Write(String.Format("BackupSettingsFile: Copied {0} to {1}", _settingsPath, bkup));
                // The third argument overwrites any earlier backup with the same suffix. When the
                // cached flag is false nothing is copied.
                File.Copy(_settingsPath, bkup, true);
            }
        }

        public void WriteToTextFile() {
            // The second argument false truncates rather than appends. The version line must stay
            // first, because ReadFromTextFile treats whatever is on the first line as the version.
            StreamWriter tw = new StreamWriter(_settingsPath, false);
            if (TraceLog.isActive)
                TraceLog.Write(String.Format("WriteToTextFile: Saving settings to {0}", _settingsPath));

            // Write in the same order as for V2.
            tw.WriteLine(String.Format("version={0}", this.version));

            // Each value is written as key=value with no padding, because ReadFromTextFile splits
            // on '=' and matches the key text exactly.
            tw.WriteLine(String.Format("airlineLogoHeight={0}", this.airlineLogoHeight));
            tw.WriteLine(String.Format("airlineLogoWidth={0}", this.airlineLogoWidth));
            tw.WriteLine(String.Format("airportLogoHeight={0}", this.airportLogoHeight));
            tw.WriteLine(String.Format("airportLogoWidth={0}", this.airportLogoWidth));

            tw.WriteLine(String.Format("predictionPeriod={0}", this.predictionPeriod));
            tw.WriteLine(String.Format("defaultFlapsHandle={0}", this.defaultFlapsHandle));

            tw.WriteLine(String.Format("airportMovementThreshold={0}", this.airportMovementThreshold));
            tw.WriteLine(String.Format("alwaysOnTopValue={0}", this.alwaysOnTopValue));
            tw.WriteLine(String.Format("arrivalScheduleOffset={0}", this.arrivalScheduleOffset));
            tw.WriteLine(String.Format("baggageReclaimPeriod={0}", this.baggageReclaimPeriod));
            tw.WriteLine(String.Format("removeDeparturesPeriod={0}", this.removeDeparturesPeriod));
            tw.WriteLine(String.Format("boardBackColour={0}", this.boardBackColour.ToArgb()));
            tw.WriteLine(String.Format("flightHeadingBackColour={0}", this.flightHeadingBackColour.ToArgb()));
            tw.WriteLine(String.Format("boardHeadingColour={0}", this.boardHeadingColour.ToArgb()));
            // Bold, name, invariant-culture size and italic, in the order CreateFontObject reads
            // them. The default board heading writes "boardHeadingFont=False,Arial,16,False".
            tw.WriteLine(String.Format("boardHeadingFont={0},{1},{2},{3}",
                this.boardHeadingFont.Bold,
                this.boardHeadingFont.Name,
                this.boardHeadingFont.Size.ToString(CultureInfo.InvariantCulture),
                this.boardHeadingFont.Italic));
            tw.WriteLine(String.Format("closedFlightPeriod={0}", this.closedFlightPeriod));
            tw.WriteLine(String.Format("finalCallExtendedPeriod={0}", this.finalCallExtendedPeriod));
            tw.WriteLine(String.Format("distancePrecision={0}", this.distancePrecision));
            tw.WriteLine(String.Format("chaseAltitudeOffset={0}", this.chaseAltitudeOffset));
            tw.WriteLine(String.Format("chaseInitialDistance={0}", this.chaseInitialDistance));
            tw.WriteLine(String.Format("chaseInitialBearing={0}", this.chaseInitialBearing));
            tw.WriteLine(String.Format("columnHeadingColour={0}", this.columnHeadingColour.ToArgb()));
            tw.WriteLine(String.Format("columnHeadingFont={0},{1},{2},{3}",
                this.columnHeadingFont.Bold,
                this.columnHeadingFont.Name,
                this.columnHeadingFont.Size.ToString(CultureInfo.InvariantCulture),
                this.columnHeadingFont.Italic));

            tw.WriteLine(String.Format("rbiFont={0},{1},{2},{3}",
                this.rbiFont.Bold,
                this.rbiFont.Name,
                this.rbiFont.Size.ToString(CultureInfo.InvariantCulture),
                this.rbiFont.Italic));
            tw.WriteLine(String.Format("fsDateFont={0},{1},{2},{3}",
                this.fsDateFont.Bold,
                this.fsDateFont.Name,
                this.fsDateFont.Size.ToString(CultureInfo.InvariantCulture),
                this.fsDateFont.Italic));
            tw.WriteLine(String.Format("fsTimeFont={0},{1},{2},{3}",
                this.fsTimeFont.Bold,
                this.fsTimeFont.Name,
                this.fsTimeFont.Size.ToString(CultureInfo.InvariantCulture),
                this.fsTimeFont.Italic));
            tw.WriteLine(String.Format("msgBoxFont={0},{1},{2},{3}",
                this.msgBoxFont.Bold,
                this.msgBoxFont.Name,
                this.msgBoxFont.Size.ToString(CultureInfo.InvariantCulture),
                this.msgBoxFont.Italic));
            tw.WriteLine(String.Format("airportSelectionFont={0},{1},{2},{3}",
                this.airportSelectionFont.Bold,
                this.airportSelectionFont.Name,
                this.airportSelectionFont.Size.ToString(CultureInfo.InvariantCulture),
                this.airportSelectionFont.Italic));

            // Entries are written in list order, which is the order InterpretColumnProp relies on
            // when it restores them by position. The "Arr", "Dep" and "All" prefixes keep the
            // three lists apart.
            foreach (AIColumnProperties p in this.arrColProps) {
                tw.WriteLine(p.ToCDL("Arr"));
            }
            foreach (AIColumnProperties p in this.depColProps) {
                tw.WriteLine(p.ToCDL("Dep"));
            }
            foreach (AIColumnProperties p in this.allColProps) {
                tw.WriteLine(p.ToCDL("All"));
            }

            // The key names disposeInterface, enableScrollBarsValue, terminatedArrivalPeriod and
            // delayedDeparturePeriod differ from their field names. Only the key text has to match
            // the reader's case labels.
            tw.WriteLine(String.Format("disposeInterface={0}", this.disposeSimConnect));
            tw.WriteLine(String.Format("controlsBackColour={0}", this.controlsBackColour.ToArgb()));
            tw.WriteLine(String.Format("enableScrollBarsValue={0}", this.areScrollBarsEnabled));
            tw.WriteLine(String.Format("isShadowSupported={0}", this.isShadowSupported));
            tw.WriteLine(String.Format("enforceApproachSeparation={0}", this.enforceApproachSeparation));
            tw.WriteLine(String.Format("autoLayout={0}", this.autoLayout));
            // A null binding prints as nothing after '=', which is why reloaded keys come back as
            // empty strings.
            tw.WriteLine(String.Format("fsArrivalsKey={0}", this.fsArrivalsKey));
            tw.WriteLine(String.Format("fsDeparturesKey={0}", this.fsDeparturesKey));
            tw.WriteLine(String.Format("fsNextKey={0}", this.fsNextKey));
            tw.WriteLine(String.Format("fsPreviousKey={0}", this.fsPreviousKey));
            tw.WriteLine(String.Format("hideDepartedDepartures={0}", this.hideDepartedDepartures));
            tw.WriteLine(String.Format("listAirportsOutsideBubble={0}", this.listAirportsOutsideBubble));
            // Floats use the current culture here, matching the culture-dependent float.TryParse
            // calls in the reader.
            tw.WriteLine(String.Format("minimumSeparation={0}", this.minimumSeparation));
            tw.WriteLine(String.Format("remainsInViewPeriod={0}", this.remainsInViewPeriod));
            tw.WriteLine(String.Format("hideNotInService={0}", this.hideNotInService));
            tw.WriteLine(String.Format("hideIncomplete={0}", this.hideIncomplete));

            tw.WriteLine(String.Format("ut2Enabled={0}", this.ut2Enabled));
            tw.WriteLine(String.Format("autoDock={0}", this.autoDock));

            tw.WriteLine(String.Format("airportSample={0}", this.airportSample));

            // Enum.ToString gives the member name, which the reader turns back with Enum.Parse.
            tw.WriteLine(String.Format("aiPackage={0}", this.aiPackage));
            tw.WriteLine(String.Format("displayMode={0}", this.displayMode));
            tw.WriteLine(String.Format("alternateColourColumn={0}", this.alternateColourColumn));
            tw.WriteLine(String.Format("foldToUpperCase={0}", this.foldToUpperCase));
            tw.WriteLine(String.Format("alternateColumnColour={0}", this.alternateColumnColour.ToArgb()));
            tw.WriteLine(String.Format("enableContextColours={0}", this.enableContextColours));
            // TextColour.ToString supplies the three comma-separated values its string constructor
            // expects.
            tw.WriteLine(String.Format("boardingTextColours={0}", this.boardingTextColours.ToString()));
            tw.WriteLine(String.Format("departedTextColours={0}", this.departedTextColours.ToString()));
            tw.WriteLine(String.Format("arrivedTextColours={0}", this.arrivedTextColours.ToString()));
            tw.WriteLine(String.Format("delayedTextColours={0}", this.delayedTextColours.ToString()));
            tw.WriteLine(String.Format("cancelledTextColours={0}", this.cancelledTextColours.ToString()));
            tw.WriteLine(String.Format("row1BackColour={0}", this.row1BackColour.ToArgb()));
            tw.WriteLine(String.Format("row2BackColour={0}", this.row2BackColour.ToArgb()));
            tw.WriteLine(String.Format("rowTextColour={0}", this.rowTextColour.ToArgb()));
            tw.WriteLine(String.Format("rowTextFont={0},{1},{2},{3}",
                this.rowTextFont.Bold,
                this.rowTextFont.Name,
                this.rowTextFont.Size.ToString(CultureInfo.InvariantCulture),
                this.rowTextFont.Italic));
            tw.WriteLine(String.Format("showTodaysDataOnly={0}", this.showTodaysDataOnly));
            tw.WriteLine(String.Format("autoSelectAirport={0}", this.autoSelectAirportDeprecated));
            tw.WriteLine(String.Format("autoConnect={0}", this.autoConnect));
            tw.WriteLine(String.Format("autoFollowAirport={0}", this.autoFollowAirport));
            // terminatedFlightPeriod is saved under terminatedArrivalPeriod, the key the reader
            // matches.
            tw.WriteLine(String.Format("terminatedArrivalPeriod={0}", this.terminatedFlightPeriod));
            tw.WriteLine(String.Format("hideDuplicates={0}", this.hideDuplicates));
            tw.WriteLine(String.Format("userLogoPath={0}", this.userLogoPath));
            tw.WriteLine(String.Format("warpDecisionPoint={0}", this.warpDecisionPoint));
            tw.WriteLine(String.Format("delayedDeparturePeriod={0}", this.delayedFlightPeriod));
            tw.WriteLine(String.Format("language={0}", this.language));
            tw.WriteLine(String.Format("languageCode={0}", this.languageCode));
            tw.WriteLine(String.Format("notInServicePeriod={0}", this.notInServicePeriod));
            tw.WriteLine(String.Format("recoverTaxiInKill={0}", this.recoverTaxiInKill));
            tw.WriteLine(String.Format("recoverStuckAircraft={0}", this.recoverStuckAircraft));
            tw.WriteLine(String.Format("switchViewForShadow={0}", this.switchViewForShadow));
            tw.WriteLine(String.Format("useSTBServerForDeleteAI={0}", this.useSTBServerForDeleteAI));
            tw.WriteLine(String.Format("followAIDistance={0}", this.followAiDistance));

            tw.WriteLine(String.Format("hideIncomplete={0}", this.hideIncomplete));
            tw.WriteLine(String.Format("hideNotInservice={0}", this.hideNotInService));

            tw.WriteLine(String.Format("honourIfrSliders={0}", this.honourIfrSliders));
            tw.WriteLine(String.Format("honourVfrSliders={0}", this.honourVfrSliders));

            // Written with the current culture and read back the same way by the transparency
            // case.
            tw.WriteLine(String.Format("transparency={0}", this.transparency));
            tw.WriteLine(String.Format("finalCallEvent={0}", this.finalCallEvent));

            tw.Close();
            // Cleared only after a successful close. An exception while writing leaves the flag
            // set, so the changes still count as unsaved.
            this.unSavedValues = false;
        }

        /// <summary>
        /// Simplifies the process of poking in new user column properties from the DataGridView.
        /// </summary>
        /// <param name="view">Field grid.</param>
        public void CopyViewToSettings(TrafficBoard.FlightView view) {
            if (TraceLog.isActive) {
                TraceLog.Write("> StbSettings.CopyViewToSettings() view:" + view.ToString());
            }

            // A view with no list type has no matching column list, so nothing is copied and the
            // unsaved flag is left alone.
            if (view.listType == TrafficBoard.VIEW_CONTEXT.NO_VALUE) {
                // This is the initial user view, we havent set a type yet.
                if (TraceLog.isActive) {
                    TraceLog.Write("< StbSettings.CopyViewToSettings() View Context no value.");
                }
                return;
            }

            DataGridView grid = view.grid;

            // Grid column i is paired with list entry i. The grid's columns must follow the
            // AI_DATA_TABLE_COLUMNS order and must not outnumber the list entries.
            for (int i = 0; i < grid.Columns.Count; i++) {
                AIColumnProperties prop = null;
                if (view.listType == TrafficBoard.VIEW_CONTEXT.ARRIVALS) {
                    prop = (AIColumnProperties)this.arrColProps[i];
                } else if (view.listType == TrafficBoard.VIEW_CONTEXT.DEPARTURES) {
                    prop = (AIColumnProperties)this.depColProps[i];
                } else if (view.listType == TrafficBoard.VIEW_CONTEXT.ALL) {
                    prop = (AIColumnProperties)this.allColProps[i];
                }
                // A difference in width, name or display position marks the settings as unsaved.
                // For example, dragging a column from position 6 to 2 changes its DisplayIndex and
                // trips this test.
                if (prop.width != grid.Columns[i].Width ||
                    prop.name != grid.Columns[i].Name ||
                    prop.displayIndex != grid.Columns[i].DisplayIndex) {
                    if (TraceLog.isActive) {
                        TraceLog.Write("> StbSettings.CopyViewToSettings() UnsavedChanges = true");
                    }
                    this.unSavedValues = true;
                }
                // All four properties are copied every time, so after the loop the list mirrors
                // the grid exactly.
                prop.visible = grid.Columns[i].Visible;
                prop.width = grid.Columns[i].Width;
                prop.name = grid.Columns[i].Name;
                prop.displayIndex = grid.Columns[i].DisplayIndex;
            }
            if (TraceLog.isActive) {
                TraceLog.Write("< StbSettings.CopyViewToSettings()");
            }
        }

        /// <summary>
        /// Simplifies the process of copying over user preferences for the user column from their serialization
        /// within the class to the runtime representation.
        /// </summary>
        /// <param name="view">Grid object to update.</param>
        public void CopySettingsToView(TrafficBoard.FlightView view) {
            if (TraceLog.isActive) {
                TraceLog.Write("> StbSettings.CopySettingsToView() View:" + view.ToString());
            }

            ArrayList colProps = null;

            // Only the three real contexts have a list. Any other value logs and returns without
            // touching the grid.
            if (view.listType == TrafficBoard.VIEW_CONTEXT.ARRIVALS) {
                colProps = this.arrColProps;
            } else if (view.listType == TrafficBoard.VIEW_CONTEXT.DEPARTURES) {
                colProps = this.depColProps;
            } else if (view.listType == TrafficBoard.VIEW_CONTEXT.ALL) {
                colProps = this.allColProps;
            } else {
                if (TraceLog.isActive) {
                    TraceLog.Write("> StbSettings.CopySettingsToView() View Context No Value.");
                }
                return;
            }

            // Hiding every column first means a column with no placed settings entry ends up
            // hidden.
            foreach (DataGridViewColumn c in view.grid.Columns) {
                c.Visible = false;
            }
            // Slots are indexed by display position, so that columns can be placed in display
            // order below.
            AIColumnProperties[] sortedCols = new AIColumnProperties[colProps.Count];

            for (int i = 0; i < colProps.Count; i++) {
                AIColumnProperties prop = (AIColumnProperties)colProps[i];
                // A position at or beyond the list length is skipped with a trace. Two entries
                // claiming the same position leave only the later one in the slot, and the earlier
                // stays hidden.
                if (prop.displayIndex < sortedCols.Length) {
                    sortedCols[prop.displayIndex] = prop;
                } else {
                    // This is not a failure, we may add new columns or adjust the context so there can be a mis-match after
                    // upgrading of the database version or user definitions.
                    if (TraceLog.isActive) {
                        TraceLog.Write(String.Format("CopySettingsToView: Invalid column from user settings {0}", prop.ToString()));
                    }
                }
            }

            // Walking the slots from position 0 upward assigns DisplayIndex values lowest first.
            // Empty slots are skipped.
            for (int i = 0; i < sortedCols.Length; i++) {
                if (sortedCols[i] != null /*Null indicates we havent processed the settings corresponding to the column*/) {
                    // The grid's column lookup by name returns null when no such column exists. A
                    // saved entry for a column this grid lacks is then only logged.
                    DataGridViewColumn c = view.grid.Columns[sortedCols[i].name];
                    if (c == null) {
                        // If adding newly defined columns we find the user has an older version of the settings file in their application data folder;
                        // which lacks definitions for these columns, default to what we have.
                        if (TraceLog.isActive) {
                            TraceLog.Write(String.Format("CopySettingsToView: Attempted to process a non-existant column {0} read from the saved settings file.",
                               sortedCols[i].name));
                        }
                    } else {
                        // Visibility, position and width are applied together, from the entry
                        // chosen for this display position.
                        c.Visible = sortedCols[i].visible;
                        c.DisplayIndex = sortedCols[i].displayIndex;
                        c.Width = sortedCols[i].width;
                    }
                    if (TraceLog.isActive) {
                        TraceLog.Write(sortedCols[i].ToString());
                    }
                }
            }

            if (TraceLog.isActive) {
                TraceLog.Write("< StbSettings.CopySettingsToView()");
            }
        }

        /// <summary>
        /// Convenience method, sets the changes to the global settings, for backup purposes until the 
        /// user can save them in a view.
        /// </summary>
        /// <param name="columnIndex">Column to change.</param>
        /// <param name="visible">Whether to display the column.</param>
        /// <param name="displayIndex">The display order of the column.</param>
        /// <param name="width">The width of the column.</param>
        private void ChangeColumnProperties(TrafficBoard.VIEW_CONTEXT context, TrafficBoard.AI_DATA_TABLE_COLUMNS columnIndex, bool visible, ushort displayIndex, ushort width) {
            // Addresses the entry by the column's enum ordinal, so ARRIVAL_RUNWAY updates the list
            // element at that member's integer value whatever name the element currently holds.
            if (TraceLog.isActive) {
                TraceLog.Write("> StbSettings.ChangeColumnProperties() context:" + context);
            }

            // Stays null for any context other than the three lists. The assignments below require
            // one of those three.
            AIColumnProperties prop = null;

            if (context == TrafficBoard.VIEW_CONTEXT.ARRIVALS) {
                prop = (AIColumnProperties)this.arrColProps[(int)columnIndex];
            } else if (context == TrafficBoard.VIEW_CONTEXT.DEPARTURES) {
                prop = (AIColumnProperties)this.depColProps[(int)columnIndex];
            } else if (context == TrafficBoard.VIEW_CONTEXT.ALL) {
                prop = (AIColumnProperties)this.allColProps[(int)columnIndex];
            }

            prop.visible = visible;
            prop.displayIndex = displayIndex;
            // A width of 0 means keep the current width. The hidden internal columns pass 0 so
            // their stored width survives a reset.
            if (width > 0) {
                prop.width = width;
            }

            if (TraceLog.isActive) {
                TraceLog.Write("< StbSettings.ChangeColumnProperties()");
            }
        }

        public void SetDefaultColumnDefinitions(TrafficBoard.VIEW_CONTEXT context) {
            // Order of these columns corresponds to the order of the columns in the AI_DATA_TABLE_COLUMNS enumeration.
            // We use this with its default value to default a new instance of the setting column class.
            if (TraceLog.isActive) {
                TraceLog.Write("> StbSettings.SetDefaultColumnDefinitions() context:" + context);
            }

            // Only ARRIVALS, DEPARTURES and ALL map to a list. The Count check below needs one of
            // them.
            ArrayList colProps = null;
            if (context == TrafficBoard.VIEW_CONTEXT.ARRIVALS) {
                colProps = this.arrColProps;
            } else if (context == TrafficBoard.VIEW_CONTEXT.DEPARTURES) {
                colProps = this.depColProps;
            } else if (context == TrafficBoard.VIEW_CONTEXT.ALL) {
                colProps = this.allColProps;
            }

            // Entries are created only when the list is empty: 38 of them, named from the enum by
            // ordinal. Enum.GetName returns null for an ordinal with no member. A non-empty list
            // keeps its current names.
            if (colProps.Count == 0) {
                System.Int32 count = 38;
                for (int i = 0; i < count; i++) {
                    AIColumnProperties p = new AIColumnProperties();
                    p.name = Enum.GetName(typeof(TrafficBoard.AI_DATA_TABLE_COLUMNS), i);
                    colProps.Add(p);
                }
            }

            // Positions start at 1 and rise by one per call. The 37 calls below assign positions 1
            // to 37, leaving the 38th entry with the position it already had.
            ushort displayIndex = 1;

            // Columns are set up in the default display order, not in enum order. Each call fixes
            // visibility, position and width for one column in the current context.
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME, true, displayIndex, 90);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME, true, displayIndex, 85);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME, false, displayIndex, 150);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO, true, displayIndex, 100);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME, false, displayIndex, 125);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER, true, displayIndex, 70);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION, true, displayIndex, 200);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO, false, displayIndex, 55);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION, true, displayIndex, 200);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO, false, displayIndex, 55);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION, true, displayIndex, 150);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION, true, displayIndex, 150);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING, true, displayIndex, 90);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING, true, displayIndex, 90);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY, true, displayIndex, 70);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY, true, displayIndex, 70);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE, true, displayIndex, 125);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE, false, displayIndex, 175);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ATC_ID, true, displayIndex, 105);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE, false, displayIndex, 100);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE, true, displayIndex, 80);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE, true, displayIndex, 80);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ALTITUDE, true, displayIndex, 70);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SPEED, true, displayIndex, 60);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.HEADING, true, displayIndex, 65);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE, false, displayIndex, 100);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, false, displayIndex, 60);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.UT2_DB_ID, false, displayIndex, 60);
            displayIndex++;
            // This and the following internal columns are hidden and pass width 0, so they keep
            // whatever width they already held.
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY, false, displayIndex, 0);
            displayIndex++;
            ChangeColumnProperties(context, TrafficBoard.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE, false, displayIndex, 0);
            displayIndex++;

            if (TraceLog.isActive) {
                TraceLog.Write("< StbSettings.SetDefaultColumnDefinitions()");
            }
        }

        /// <summary>
        /// Convert existing STB v2 Settings to STB 3 compatible settings.
        /// </summary>
        /// <param name="overwrite">Override existing settings.</param>
        public void ConvertV2ToV3(bool overwrite) {
            if (TraceLog.isActive) {
                TraceLog.Write("> StbSettings.ImportFromV2");
            }

            // An existing V3 file is kept unless the caller asks to overwrite it.
            if (this.SettingsPathExists && !overwrite) {
                if (TraceLog.isActive) {
                    TraceLog.Write("< StbSettings.ImportFromV2: V3 Settings already exist, import will not be perfomed.");
                }
                return;
            }

            // The V2 file has the same name, settings.txt, inside the V2 application data folder.
            string v2SettingsPath = String.Format("{0}\\{1}", FileHelper.GetV2AppDataFolder(), StbSettings.SETTINGS_TEXT_FILE);
            if (!File.Exists(v2SettingsPath)) {
                if (TraceLog.isActive) {
                    TraceLog.Write("< StbSettings.ImportFromV2: V2 Settings do not exist, import will not be perfomed.");
                }
                return;
            }
            List<String> linesToSave = new List<String>();

            // The reader is opened outside the try, so a failure to open the V2 file propagates to
            // the caller.
            StreamReader tr = new StreamReader(v2SettingsPath, false);

            try {
                String line = tr.ReadLine();
                while (line != null) {
                    // Only lines IsaV2SettingForV3 accepts are kept, in their original order and
                    // unchanged.
                    if (IsaV2SettingForV3(line)) {
                        linesToSave.Add(line);
                    }
                    line = tr.ReadLine();
                }

            } catch (Exception ex) {
                // A read error is logged and swallowed. The lines collected before it are still
                // written below.
                if (TraceLog.isActive) {
                    TraceLog.Write("StbSettings.ImportFromV2: Exception " + ex);
                }
            } finally {
                if (tr != null) {
                    tr.Close();
                }
            }

            // The V3 file is created, or overwritten, only when at least one line qualified. An
            // empty filter result leaves any existing file untouched.
            if (linesToSave.Count > 0) {
                StreamWriter tw = new StreamWriter(_settingsPath, false);
                try {
                    foreach (String validLine in linesToSave) {
                        tw.WriteLine(validLine);
                    }
                } catch (Exception ex) {
                    if (TraceLog.isActive) {
                        TraceLog.Write("StbSettings.ImportFromV2: Exception " + ex);
                    }
                } finally {
                    if (tw != null) {
                        tw.Close();
                    }
                }
                // Refreshing the cached flag lets ReadFromTextFile and BackupSettingsFile see the
                // newly written file in this same object.
                _settingsPathExists = File.Exists(_settingsPath);
            }
            if (TraceLog.isActive) {
                TraceLog.Write("< StbSettings.ImportFromV2");
            }
        }

        /// <summary>
        /// Because we build up a new legacy string using strings, we must copy over only the values that will be interpreted.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool IsaV2SettingForV3(String line) {
            // Each test includes the trailing '=', so a key matches only as a whole name.
            // "hideIncomplete=" would not accept a longer key that merely starts with
            // hideIncomplete.
            if (line.StartsWith("airlineLogoHeight="))
                return true;
            if (line.StartsWith("airlineLogoWidth="))
                return true;
            if (line.StartsWith("version="))
                return true;
            if (line.StartsWith("airportMovementThreshold="))
                return true;
            if (line.StartsWith("alwaysOnTopValue="))
                return true;
            if (line.StartsWith("version="))
                return true;
            if (line.StartsWith("autoFollowAirport="))
                return true;
            if (line.StartsWith("arrivalScheduleOffset="))
                return true;
            if (line.StartsWith("baggageReclaimPeriod="))
                return true;
            if (line.StartsWith("removeDeparturesPeriod="))
                return true;
            if (line.StartsWith("boardBackColour="))
                return true;
            if (line.StartsWith("boardHeadingColour="))
                return true;
            if (line.StartsWith("chaseAltitudeOffset="))
                return true;
            if (line.StartsWith("chaseInitialDistance="))
                return true;
            if (line.StartsWith("chaseInitialBearing="))
                return true;
            if (line.StartsWith("boardHeadingFont="))
                return true;
            if (line.StartsWith("delayedDeparturePeriod="))
                return true;
            if (line.StartsWith("enableScrollBarsValue="))
                return true;
            if (line.StartsWith("enforceApproachSeparation="))
                return true;
            if (line.StartsWith("fsArrivalsKey="))
                return true;
            if (line.StartsWith("fsDeparturesKey="))
                return true;
            if (line.StartsWith("fsNextKey="))
                return true;
            if (line.StartsWith("fsPreviousKey="))
                return true;
            if (line.StartsWith("hideDepartedDepartures="))
                return true;
            if (line.StartsWith("listAirportsOutsideBubble="))
                return true;
            if (line.StartsWith("minimumSeparation="))
                return true;
            if (line.StartsWith("remainsInViewPeriod="))
                return true;
            if (line.StartsWith("foldToUpperCase="))
                return true;
            if (line.StartsWith("row1BackColour="))
                return true;
            if (line.StartsWith("row2BackColour="))
                return true;
            if (line.StartsWith("rowTextColour="))
                return true;
            if (line.StartsWith("rowTextFont="))
                return true;
            if (line.StartsWith("runwayVisible="))
                return true;
            if (line.StartsWith("showTodaysDataOnly="))
                return true;
            if (line.StartsWith("autoSelectAirport="))
                return true;
            if (line.StartsWith("autoConnect="))
                return true;
            if (line.StartsWith("hideDuplicates="))
                return true;
            if (line.StartsWith("userLogoPath="))
                return true;
            if (line.StartsWith("warpDecisionPoint="))
                return true;
            if (line.StartsWith("FSMyDocuments="))
                return true;
            if (line.StartsWith("recoverTaxiInKill="))
                return true;
            if (line.StartsWith("recoverStuckAircraft="))
                return true;
            if (line.StartsWith("switchViewForShadow="))
                return true;
            if (line.StartsWith("followAIDistance="))
                return true;
            if (line.StartsWith("hideIncomplete="))
                return true;
            if (line.StartsWith("hideNotInService="))
                return true;

            // Column lines are matched by the column name that follows "ColumnProperties=".
            // "ColumnProperties=FLIGHT_TYPE" does not match a NLS_FLIGHT_TYPE line, because the
            // prefix is anchored right after '='.
            if (line.StartsWith("ColumnProperties=SCHEDULED_DEPARTURE_LOCAL_TIME")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=SCHEDULED_ARRIVAL_LOCAL_TIME")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ATC_AIRLINE_NAME")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=PUBLIC_AIRLINE_NAME")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=AIRLINE_LOGO")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=TB_FLIGHT_NUMBER")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_AIRPORT_DESCRIPTION")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_AIRPORT_DESCRIPTION")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_STATE_DESCRIPTION")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_STATE_DESCRIPTION")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_PARKING")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_PARKING")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_RUNWAY")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_RUNWAY")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=AIRCRAFT_TYPE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ATC_ID")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=FS_OBJECT_ID")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_AIRPORT_ICAO")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_AIRPORT_ICAO")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=SCHEDULED_ARRIVAL_ABSOLUTE_TIME")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=SCHEDULED_DEPARTURE_ABSOLUTE_TIME")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_DAY_OF_THE_WEEK")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_DAY_OF_THE_WEEK")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=NLS_FS_STATE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=NLS_FLIGHT_TYPE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=AIRCRAFT_TITLE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ARRIVAL_DISTANCE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTURE_DISTANCE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=SPEED")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=ALTITUDE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=HEADING")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=DEPARTED_FROM_VIEW")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=IS_A_DUPLICATE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=INTERNAL_FLIGHT_DETAILS")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=COM1_FREQUENCY")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=FLIGHT_TYPE")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=UT2_DB_ID")) {
                return true;
            }
            if (line.StartsWith("ColumnProperties=UT2_ORPHAN")) {
                return true;
            }
            // Any line matching none of the prefixes is dropped from the import.
            return false;
        }
    }
}
