/*
 * Holds the client's settings in one shared instance whose fields start at built-in defaults and
 * are overwritten by ProcessStanza as each stanza header and its value arrive. Headers are matched
 * by exact, case-sensitive comparison, and a header not in the chain is ignored. Numeric and
 * boolean values go through the typed Set helpers, which parse straight into the target field and
 * raise a Language.Dialogue message naming the stanza, value and _configPath when parsing fails.
 * The read-only properties expose the current values, so reading them before any stanza is
 * processed returns the defaults.
 */
using System;
using System.Drawing;
using System.IO;
using STB.SharedComponents;

namespace Traffic_Board
{
    /// <summary>
    /// Gets the configuration parameters from the client configuration file.
    /// </summary>
    public class ClientConfigFile : STB.SharedComponents.ConfigurationFile
    {
        // The single instance of the object
        private static readonly ClientConfigFile instance = new ClientConfigFile();

        // Configurable parameter variables

        private ushort _trafficRadius          = 108;
        private ushort _preboardPeriod         = 300;
        private ushort _delayedFlightPeriod    = 120;
        private ushort _departureSlewPeriod    = 120;
        private ushort _arrivalSlewPeriod      = 600;
        private ushort _arrivalWarpPeriod      = 600;
        /// <summary>
        /// This stays null when no [Default Flight Number Prefix] stanza is processed, so readers
        /// of defaultFlightPrefix must allow for null.
        /// </summary>
        private string _defaultFlightPrefix;

        /// <summary>
        /// Each quantity has a short and a long tolerance, and every long default is larger than
        /// its short one (latitude 0.001 vs 0.01, altitude 1 vs 100). Each tolerance is replaced
        /// only by its own Short or Long stanza.
        /// </summary>
        private float _latitudeShortEpsilon  = 0.001f;
        private float _longitudeShortEpsilon = 0.001f;
        private float _altitudeShortEpsilon  = 1.0f;
        private float _headingShortEpsilon   = 1.0f;
        private float _speedShortEpsilon     = 1.0f;

        private float _latitudeLongEpsilon  = 0.01f;
        private float _longitudeLongEpsilon = 0.01f;
        private float _altitudeLongEpsilon  = 100f;
        private float _headingLongEpsilon   = 5.0f;
        private float _speedLongEpsilon     = 10.0f;

        /// <summary>
        /// This is a byte, so its stanza accepts only 0 to 255.
        /// </summary>
        private byte  _followAIUpdatePeriod = 10;

        // End configurable parameter variables

        // Configurable logo colors

        private Color _defaultLogoBackColor  = Color.White;
        private Color _defaultLogoFontColor  = Color.Black;
        private string  _defaultLogoFontFamily = "Arial";
        private UInt16  _defaultLogoFontSize = 8;

        private bool _blankFSFlightNumbers = true;
        /// <summary>
        /// This stays null unless an [Override Current Directory] stanza supplies a value, which is
        /// stored unparsed.
        /// </summary>
        private string _overrideCurrentDirectory;

        private bool _buttonUseVisualStyleBackColor = true;
        /// <summary>
        /// The colour is kept as text, not as a Color, and stays null until a [Buttons] stanza
        /// supplies a BackColor=... entry.
        /// </summary>
        private string _buttonBackColor;

        private bool _disableAIRoundViewAI = false;

        /// <summary>
        /// This is the only settings field declared protected rather than private; it is set from
        /// [Trace Schedule].
        /// </summary>
        protected bool _traceSchedule;

        public enum OVERRIDE_DATABASE : byte
        {
            NO_VALUE,
            USE_LOCAL,
            USE_REMOTE
        }
        /// <summary>
        /// NO_VALUE is the starting value and is kept unless SetOverrideDataSource accepts an exact
        /// member name.
        /// </summary>
        private OVERRIDE_DATABASE _overrideDataSource = OVERRIDE_DATABASE.NO_VALUE;

        private UInt16 _sqliteBatchSize = 250;

        private bool _reportValidationExceptions = false;

        /// <summary>
        /// The defaults are named constants so that the fields start from them. [Software Update
        /// Check Period] then accepts 0 to 255 and [Sleep Delay Period] accepts 0 to 65535.
        /// </summary>
        private const byte defaultUpdateCheckPeriod = 14;
        private byte _updateCheckPeriod = defaultUpdateCheckPeriod;

        private const ushort defaultSleepDelayPeriod = 180;
        private const ushort defaultSleepDelayDepartPeriod = 900;
        private ushort _sleepDelayPeriod = defaultSleepDelayPeriod;
        private ushort _sleepDelayDepartPeriod = defaultSleepDelayDepartPeriod;

        /// <summary>
        /// Setup the single instance of the object
        /// </summary>
        private ClientConfigFile()
        {
        }

        /// <summary>
        /// The static field initializer creates the instance when the type is first initialized,
        /// and the private constructor stops any other instance being made. Every caller therefore
        /// shares one object and sees whatever ProcessStanza has written so far.
        /// </summary>
        public static ClientConfigFile Instance
        {
            get
            {
                return ( instance );
            }
        }

        #region Accessors and Properties

        public ushort trafficRadius
        {
            get { return ( _trafficRadius ); }
        }

        public ushort preboardPeriod
        {
            get { return ( _preboardPeriod ); }
        }

        public ushort delayedFlightPeriod
        {
            get { return ( _delayedFlightPeriod ); }
        }

        public ushort departureSlewPeriod
        {
            get { return ( _departureSlewPeriod ); }
        }

        public ushort arrivalSlewPeriod
        {
            get { return ( _arrivalSlewPeriod ); }
        }

        public ushort arrivalWarpPeriod
        {
            get { return ( _arrivalWarpPeriod ); }
        }

        public string defaultFlightPrefix
        {
            get { return ( _defaultFlightPrefix ); }
        }

        public float latitudeShortEpsilon
        {
            get { return ( _latitudeShortEpsilon ); }
        }

        public float longitudeShortEpsilon
        {
            get { return ( _longitudeShortEpsilon ); }
        }

        public float altitudeShortEpsilon
        {
            get { return ( _altitudeShortEpsilon ); }
        }

        public float headingShortEpsilon
        {
            get { return ( _headingShortEpsilon ); }
        }

        public float speedShortEpsilon
        {
            get { return ( _speedShortEpsilon ); }
        }

        public float latitudeLongEpsilon
        {
            get { return ( _latitudeLongEpsilon ); }
        }

        public float longitudeLongEpsilon
        {
            get { return ( _longitudeLongEpsilon ); }
        }

        public float altitudeLongEpsilon
        {
            get { return ( _altitudeLongEpsilon ); }
        }

        public float headingLongEpsilon
        {
            get { return ( _headingLongEpsilon ); }
        }

        public float speedLongEpsilon
        {
            get { return ( _speedLongEpsilon ); }
        }

        public byte followAIUpdatePeriod
        {
            get { return ( _followAIUpdatePeriod ); }
        }

        public Color defaultLogoBackColor
        {
            get { return ( _defaultLogoBackColor ); }
        }

        public Color defaultLogoFontColor
        {
            get { return ( _defaultLogoFontColor ); }
        }

        public string defaultLogoFontFamily
        {
            get { return ( _defaultLogoFontFamily ); }
        }

        public ushort defaultLogoFontSize
        {
            get { return ( _defaultLogoFontSize ); }
        }

        public bool blankFSFlightNumbers
        {
            get { return ( _blankFSFlightNumbers ); }
        }

        public string overrideCurrentDirectory
        {
            get { return ( _overrideCurrentDirectory ); }
        }

        public bool buttonUseVisualStyleBackColor
        { 
            get { return ( _buttonUseVisualStyleBackColor ); }
        }

        public string buttonBackColor
        {
            get { return ( _buttonBackColor ); }
        }

        public bool disableAIRoundViewAI
        {
            get { return ( _disableAIRoundViewAI ); }
        }

        public bool traceSchedule
        {
            get { return ( _traceSchedule); }
        }

        public OVERRIDE_DATABASE overrideDatabase
        {
            get { return ( _overrideDataSource); }
        }
        
        /// <summary>
        /// This returns the value set by [SQLite Batch Size], or 250 when that stanza is absent or
        /// fails to parse.
        /// </summary>
        public UInt16 sqlliteBatchSize
        {
            get { return ( _sqliteBatchSize ); }
        }

        public bool reportValidationExceptions
        {
            get { return ( _reportValidationExceptions ); }
        }
        
        public byte updateCheckPeriod
        {
            get { return ( _updateCheckPeriod ); }
        }
        
        public ushort sleepDelayPeriod
        {
            get { return ( _sleepDelayPeriod ); }
        }
        
        public ushort sleepDelayDepartPeriod
        {
            get { return ( _sleepDelayDepartPeriod ); }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called to process a stanza found by the GetValues() method
        /// </summary>
        protected override void ProcessStanza ( string stanza, string value )
        {
            // Each header includes its square brackets and is compared exactly, so "[traffic
            // radius]" or a header with extra spaces falls through every branch and changes
            // nothing. When a stanza appears more than once, each later value overwrites the field
            // again.
            if ( stanza == "[Trace UT2]" )
            {
                // This branch can only switch tracing on; no value handled here turns it off.
                SetUt2Trace( value );
            }
            else if ( stanza == "[Trace Schedule]" )
            {
                SetBoolean ( ref _traceSchedule, value, stanza );
            }
            else if ( stanza == "[Traffic Radius]" )
            {
                SetUInt16 ( ref _trafficRadius, value, stanza );
            }
            else if ( stanza == "[Sleep Delay Period]" )
            {
                SetUInt16 ( ref _sleepDelayPeriod, value, stanza );
            }
            else if ( stanza == "[Arrival Slew Period]" )
            {
                SetUInt16( ref _arrivalSlewPeriod, value, stanza );
            }
            else if ( stanza == "[Preboard Period]" )
            {
                SetUInt16( ref _preboardPeriod, value, stanza );
            }
            else if ( stanza == "[Departure Slew Period]" )
            {
                SetUInt16( ref _departureSlewPeriod, value, stanza );
            }
            else if ( stanza == "[Default Flight Number Prefix]" )
            {
                // The value is stored as passed, with no parsing, trimming or validation.
                _defaultFlightPrefix = value;
            }
            else if ( stanza == "[Airspeed True Epsilon Short]" )
            {
                SetFloat ( ref _speedShortEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Latitude Epsilon Short]" )
            {
                SetFloat ( ref _latitudeShortEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Longitude Epsilon Short]" )
            {
                SetFloat ( ref _longitudeShortEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Altitude Epsilon Short]" )
            {
                SetFloat ( ref _altitudeShortEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Heading Epsilon Short]" )
            {
                SetFloat ( ref _headingShortEpsilon, value, stanza );
            }
            else if ( stanza == "[Airspeed True Epsilon Long]" )
            {
                SetFloat ( ref _speedLongEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Latitude Epsilon Long]" )
            {
                SetFloat ( ref _latitudeLongEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Longitude Epsilon Long]" )
            {
                SetFloat ( ref _longitudeLongEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Altitude Epsilon Long]" )
            {
                SetFloat ( ref _altitudeLongEpsilon, value, stanza );
            }
            else if ( stanza == "[Plane Heading Epsilon Long]" )
            {
                SetFloat ( ref _headingLongEpsilon, value, stanza );
            }
            else if ( stanza == "[Follow AI Update Period]" )
            {
                SetByte ( ref _followAIUpdatePeriod, value, stanza );
            }
            else if ( stanza == "[Software Update Check Period]" )
            {
                SetByte ( ref _updateCheckPeriod, value, stanza );
            }
            else if ( stanza == "[Default Logo Back Color]" )
            {
                // Color.FromName does not throw for an unrecognized name. It returns a Color that
                // carries the name with all ARGB components zero, so a misspelt colour produces no
                // dialogue.
                _defaultLogoBackColor = Color.FromName( value );
            }
            else if ( stanza == "[Default Logo Font Color]" )
            {
                _defaultLogoFontColor = Color.FromName( value );
            }
            else if ( stanza == "[Default Logo Font Family]" )
            {
                _defaultLogoFontFamily = value;
            }
            else if ( stanza == "[Default Logo Font Size]" )
            {
                // The font size is parsed as a whole number from 0 to 65535, so a value such as
                // "8.5" fails parsing and raises the dialogue.
                SetUInt16 ( ref _defaultLogoFontSize, value, stanza );
            }
            else if ( stanza == "[Blank FS Flight Numbers]" )
            {
                SetBoolean ( ref _blankFSFlightNumbers, value, stanza );
            }
            else if ( stanza == "[Override Current Directory]" )
            {
                _overrideCurrentDirectory = value;
            }
            else if ( stanza == "[Disable AIRound View AI]" )
            {
                SetBoolean ( ref _disableAIRoundViewAI, value, stanza );
            }
            else if ( stanza == "[Override DataSource]" )
            {
                SetOverrideDataSource( value );
            }
            else if ( stanza == "[SQLite Batch Size]" )
            {
                // Default 250
                SetUInt16 ( ref _sqliteBatchSize, value, stanza );
            }
            else if ( stanza == "[Report Validation Errors As Exceptions]" )
            {
                SetBoolean ( ref _reportValidationExceptions, value, stanza );
            }
            else if ( stanza == "[Buttons]" )
            {
                // The value is expected as Key=Value. For example, "UseVisualStyleBackColor=false"
                // splits into "UseVisualStyleBackColor" and "false" and clears the flag, while
                // "BackColor=Control" stores the text "Control". Keys are compared
                // case-sensitively, and any other key is ignored.
                String[] tmp = value.Split( '=' );
                if ( tmp[ 0 ].Equals( "UseVisualStyleBackColor" ) )
                    _buttonUseVisualStyleBackColor = Convert.ToBoolean( tmp[ 1 ] );
                else if ( tmp[ 0 ].Equals( "BackColor" ) )
                    _buttonBackColor = tmp[ 1 ].ToString();
            }
        }
        #endregion

        // Variable setting functions

        /// <summary>
        /// Sets the boolean variable.
        /// </summary>
        private void SetBoolean ( ref bool variable, string value, string stanza )
        {
            // TryParse writes its result through the ref directly into the caller's field. It
            // accepts "true" or "false" in any letter case with surrounding whitespace, so "yes"
            // or "1" fails and shows the dialogue.
            if (!Boolean.TryParse ( value, out variable ) )
            {
                Language.Dialogue ( string.Format( "Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath ) );
            }
        }
  
        private void SetUInt16 ( ref UInt16 variable, string value, string stanza )
        {
            // This accepts whole numbers from 0 to 65535, so "-1" or "70000" fails and the
            // dialogue reports the stanza, the value and _configPath.
            if ( !UInt16.TryParse ( value, out variable ) )
            {
                Language.Dialogue ( string.Format( "Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath ) );
            }
        }

        /// <summary>
        /// Sets the float variable.
        /// </summary>
        private void SetFloat ( ref float variable, string value, string stanza )
        {
            // float.TryParse uses the current culture, so the decimal separator in the file must
            // match it; "0.001" parses only where '.' is the decimal separator.
            if ( !float.TryParse ( value, out variable ) )
            {
                Language.Dialogue ( string.Format( "Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath ) );
            }
        }

        private void SetByte ( ref byte variable, string value, string stanza )
        {
            // The range is 0 to 255, so a [Follow AI Update Period] or [Software Update Check
            // Period] of 300 fails.
            if ( !byte.TryParse ( value, out variable ) )
            {
                Language.Dialogue ( string.Format( "Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath ) );
            }
        }

        // Special Handlers

        private void SetUt2Trace(string value)
        {
            // The value is trimmed and upper-cased, so " true " and "True" both open the trace
            // file. Any other value does nothing, and a trace file that is already open is not
            // closed here.
            if (value.Trim().ToUpper() == "TRUE")
            {
                Ut2TraceLog log = Ut2TraceLog.Instance;
                
                log.OpenTraceFile();
            }
        }

        private void SetOverrideDataSource ( string value )
        {
            // Enum.IsDefined with a string checks member names exactly and case-sensitively, so
            // only "NO_VALUE", "USE_LOCAL" or "USE_REMOTE" get through. A value such as
            // "use_local" or "1" leaves the current setting unchanged and shows no dialogue.
            if ( Enum.IsDefined ( typeof ( OVERRIDE_DATABASE ), value ) ) {
                _overrideDataSource = ( OVERRIDE_DATABASE ) Enum.Parse ( typeof ( OVERRIDE_DATABASE ), value, true );
            }
        }
    }
}
