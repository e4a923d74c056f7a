/*
 * Holds client settings as one shared instance whose fields start at built-in defaults and are
 * overwritten when ProcessStanza is given a stanza name and its value. Each recognised name is
 * routed to a typed setter that parses the text into the matching field. The read-only properties
 * then expose the resulting values to the rest of the program. A value that fails to parse is
 * reported through Language.Dialogue with the stanza, the value and _configPath, and later stanzas
 * are still handled. Two stanzas do more than set a field: the UT2 trace stanza opens a trace
 * file, and the data source stanza accepts only exact enum names.
 */
using System;
using System.Drawing;
using STB.Utilities;
using FSObjects;
using STB.Messages;

namespace STB.Board
{
    public class ClientConfigFile : ConfigurationFile
    {
        /// <summary>
        /// An empty static constructor keeps the type from being marked beforefieldinit, so the
        /// static instance below is created when the class is first used rather than at an earlier
        /// point the runtime chooses.
        /// </summary>
        static ClientConfigFile() { }

        /// <summary>
        /// Private so no other code can create a second instance; every caller goes through
        /// Instance.
        /// </summary>
        private ClientConfigFile() { }

        /// <summary>
        /// The static initializer runs once, so Instance returns this same object to every caller.
        /// </summary>
        private static readonly ClientConfigFile instance = new ClientConfigFile();

        public static ClientConfigFile Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// These defaults apply when no matching stanza is processed; periods are written as a
        /// count times 60, e.g. 5 * 60 = 300 for preboard, and as ushort none can exceed 65535.
        /// </summary>
        private ushort _trafficRadius = 108;
        private ushort _preboardPeriod = 5 * 60;
        private ushort _delayedFlightPeriod = 2 * 60;
        private ushort _departureSlewPeriod = 2 * 60;
        private ushort _arrivalSlewPeriod = 10 * 60;
        private ushort _arrivalWarpPeriod = 10 * 60;

        /// <summary>
        /// Short tolerances: five small per-quantity thresholds, each smaller than its long
        /// counterpart below.
        /// </summary>
        private float _latitudeShortEpsilon = 0.001f;
        private float _longitudeShortEpsilon = 0.001f;
        private float _altitudeShortEpsilon = 1f;
        private float _headingShortEpsilon = 1f;
        private float _speedShortEpsilon = 1f;

        /// <summary>
        /// Long tolerances, e.g. 100 for altitude against 1 in the short set.
        /// </summary>
        private float _latitudeLongEpsilon = 0.01f;
        private float _longitudeLongEpsilon = 0.01f;
        private float _altitudeLongEpsilon = 100f;
        private float _headingLongEpsilon = 5f;
        private float _speedLongEpsilon = 10f;

        private byte _followAIUpdatePeriod = 10;
        /// <summary>
        /// Stays null until a Default Flight Number Prefix stanza supplies text, which is stored as
        /// given without trimming or parsing.
        /// </summary>
        private string _defaultFlightPrefix;

        private Color _defaultLogoBackColor = Color.White;
        private Color _defaultLogoFontColor = Color.Black;
        private string _defaultLogoFontFamily = "Arial";
        private ushort _defaultLogoFontSize = 8;
        private bool _blankFSFlightNumbers = true;
        /// <summary>
        /// Null means no override; _buttonBackColor below is likewise null unless the Buttons
        /// stanza sets BackColor.
        /// </summary>
        private string _overrideCurrentDirectory = null;
        private bool _buttonUseVisualStyleBackColor = true;
        private string _buttonBackColor;
        private bool _disableAIRoundViewAI = false;
        protected bool _traceSchedule = false;

        /// <summary>
        /// NO_VALUE is the default and is also what remains when the data source stanza holds an
        /// unrecognised name.
        /// </summary>
        public enum OVERRIDE_DATABASE : byte { NO_VALUE, USE_LOCAL, USE_REMOTE };
        OVERRIDE_DATABASE _overrideDataSource = OVERRIDE_DATABASE.NO_VALUE;
        private ushort _sqliteBatchSize = 250;
        bool _reportValidationExceptions = false;

        private byte _updateCheckPeriod = 14;

        private ushort _sleepDelayPeriod = 3 * 60;
        private ushort _sleepDelayDepartPeriod = 15 * 60;

        public ushort trafficRadius { get { return _trafficRadius; } }
        public ushort preboardPeriod { get { return (_preboardPeriod); } }
        public ushort delayedFlightPeriod { get { return (_delayedFlightPeriod); } }
        public ushort departureSlewPeriod { get { return (_departureSlewPeriod); } }
        public ushort arrivalSlewPeriod { get { return (_arrivalSlewPeriod); } }
        public ushort arrivalWarpPeriod { get { return (_arrivalWarpPeriod); } }
        public string defaultFlightPrefix { get { return (_defaultFlightPrefix); } }

        public float latitudeShortEpsilon { get { return(_latitudeShortEpsilon); } }
        public float longitudeShortEpsilon { get { return (_longitudeShortEpsilon); } }
        public float altitudeShortEpsilon { get { return (_altitudeShortEpsilon); } }
        public float headingShortEpsilon { get { return (_headingShortEpsilon); } }
        public float speedShortEpsilon { get { return (_speedShortEpsilon); } }

        public float latitudeLongEpsilon { get { return (_latitudeLongEpsilon); } }
        public float longitudeLongEpsilon { get { return (_longitudeLongEpsilon); } }
        public float altitudeLongEpsilon { get { return (_altitudeLongEpsilon); } }
        public float headingLongEpsilon { get { return (_headingLongEpsilon); } }
        public float speedLongEpsilon { get { return (_speedLongEpsilon); } }

        public byte followAIUpdatePeriod { get { return (_followAIUpdatePeriod); } }

        public Color defaultLogoBackColor { get { return (_defaultLogoBackColor); } }
        public Color defaultLogoFontColor { get { return (_defaultLogoFontColor); } }
        public string defaultLogoFontFamily { get { return (_defaultLogoFontFamily); } }
        public ushort defaultLogoFontSize { get { return (_defaultLogoFontSize); } }
        public bool blankFSFlightNumbers { get { return (_blankFSFlightNumbers); } }
        public string overrideCurrentDirectory { get { return (_overrideCurrentDirectory); } }
        public bool buttonUseVisualStyleBackColor { get { return (_buttonUseVisualStyleBackColor); } }
        public string buttonBackColor { get { return (_buttonBackColor); } }
        public bool disableAIRoundViewAI { get { return (_disableAIRoundViewAI); } }
        public bool traceSchedule { get { return (_traceSchedule); } }
        public OVERRIDE_DATABASE overrideDatabase { get { return (_overrideDataSource); } }
        public ushort sqlliteBatchSize { get { return (_sqliteBatchSize); } }

        public bool reportValidationExceptions { get { return (_reportValidationExceptions); } }
        public byte updateCheckPeriod { get { return (_updateCheckPeriod); } }

        public ushort sleepDelayPeriod { get { return (_sleepDelayPeriod); } }
        public ushort sleepDelayDepartPeriod { get { return (_sleepDelayDepartPeriod); } }

        /// <summary>
        /// Dispatches on the exact stanza text, brackets and case included, so "[traffic radius]"
        /// matches nothing and unknown stanzas are ignored. A later call for the same stanza
        /// replaces the earlier value. Logo colours come from Color.FromName, which does not fail
        /// on an unknown name but returns a colour whose ARGB value is zero.
        /// </summary>
        protected override void ProcessStanza(string stanza, string value)
        {
            if(stanza == "[Trace UT2]")
                SetUt2Trace(value);
            else if (stanza == "[Trace Schedule]")
                SetBoolean(ref _traceSchedule, value, stanza);
            else if (stanza == "[Traffic Radius]")
                SetUInt16(ref _trafficRadius, value, stanza);
            else if(stanza == "[Sleep Delay Period]")
                SetUInt16(ref _sleepDelayPeriod, value, stanza);
            else if(stanza == "[Arrival Slew Period]")
                SetUInt16(ref _arrivalSlewPeriod, value, stanza);
            else if(stanza == "[Preboard Period]")
                SetUInt16(ref _preboardPeriod, value, stanza);
            else if(stanza == "[Departure Slew Period]")
                SetUInt16(ref _departureSlewPeriod, value, stanza);
            else if(stanza == "[Default Flight Number Prefix]")
                _defaultFlightPrefix = value;
            else if(stanza == "[Airspeed True Epsilon Short]")
                SetFloat(ref _speedShortEpsilon, value, stanza);
            else if(stanza == "[Plane Latitude Epsilon Short]")
                SetFloat(ref _latitudeShortEpsilon, value, stanza);
            else if(stanza == "[Plane Longitude Epsilon Short]")
                SetFloat(ref _longitudeShortEpsilon, value, stanza);
            else if(stanza == "[Plane Altitude Epsilon Short]")
                SetFloat(ref _altitudeShortEpsilon, value, stanza);
            else if(stanza == "[Plane Heading Epsilon Short]")
                SetFloat(ref _headingShortEpsilon, value, stanza);

            else if(stanza == "[Airspeed True Epsilon Long]")
                SetFloat(ref _speedLongEpsilon, value, stanza);
            else if(stanza == "[Plane Latitude Epsilon Long]")
                SetFloat(ref _latitudeLongEpsilon, value, stanza);
            else if(stanza == "[Plane Longitude Epsilon Long]")
                SetFloat(ref _longitudeLongEpsilon, value, stanza);
            else if(stanza == "[Plane Altitude Epsilon Long]")
                SetFloat(ref _altitudeLongEpsilon, value, stanza);
            else if(stanza == "[Plane Heading Epsilon Long]")
                SetFloat(ref _headingLongEpsilon, value, stanza);

            else if(stanza == "[Follow AI Update Period]")
                SetByte(ref _followAIUpdatePeriod, value, stanza);
            else if(stanza == "[Software Update Check Period]")
                SetByte(ref _updateCheckPeriod, value, stanza);

            else if (stanza == "[Default Logo Back Color]")
                _defaultLogoBackColor = Color.FromName(value);
            else if (stanza == "[Default Logo Font Color]")
                _defaultLogoFontColor = Color.FromName(value);
            else if (stanza == "[Default Logo Font Family]")
                _defaultLogoFontFamily = value;
            else if (stanza == "[Default Logo Font Size]")
                SetUInt16(ref _defaultLogoFontSize, value, stanza);
            else if(stanza == "[Blank FS Flight Numbers]")
                SetBoolean(ref _blankFSFlightNumbers, value, stanza);
            else if(stanza == "[Override Current Directory]")
                _overrideCurrentDirectory = value;
            else if (stanza == "[Disable AIRound View AI]")
                SetBoolean(ref _disableAIRoundViewAI, value, stanza);
            else if (stanza == "[Override DataSource]")
                SetOverrideDataSource(value);
            else if(stanza == "[SQLite Batch Size]")
                SetUInt16(ref _sqliteBatchSize, value, stanza);
            else if (stanza == "[Report Validation Errors As Exceptions]")
                SetBoolean(ref _reportValidationExceptions, value, stanza);
            else if (stanza == "[Buttons]")
            {
                // The value is split on '=' into a key and its value, e.g. "BackColor=Red" stores
                // "Red"; keys are compared exactly and case-sensitively, and any other key is
                // ignored.
                string[] subElements = value.Split('=');
                // Convert.ToBoolean accepts "true" or "false" in any case and throws
                // FormatException for other text, unlike the TryParse setters below.
                if (subElements[0].Equals("UseVisualStyleBackColor"))
                    _buttonUseVisualStyleBackColor = System.Convert.ToBoolean(subElements[1]);
                else if (subElements[0].Equals("BackColor"))
                    _buttonBackColor = subElements[1].ToString();
            }
        }

        /// <summary>
        /// Boolean.TryParse ignores case and surrounding whitespace, so " TRUE " sets true. Because
        /// TryParse always assigns its out argument, a failed parse leaves the field false rather
        /// than at its earlier default before the message is passed on.
        /// </summary>
        private void SetBoolean(ref bool variable, string value, string stanza)
        {
            if (!Boolean.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.",stanza,value,_configPath));
			}
        }

        /// <summary>
        /// Accepts whole numbers 0 to 65535; "70000", "-1" or "1.5" fail and leave the field at 0,
        /// since TryParse writes its out argument even on failure.
        /// </summary>
        private void SetUInt16(ref ushort variable, string value, string stanza)
        {
            if (!UInt16.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.",stanza,value,_configPath));
			}
        }

        /// <summary>
        /// float.TryParse uses the current culture's number format, so which decimal separator is
        /// accepted depends on the machine; on failure the field becomes 0.
        /// </summary>
        private void SetFloat(ref float variable, string value, string stanza)
        {
            if (!float.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.",stanza,value,_configPath));
			}
        }

        /// <summary>
        /// Accepts 0 to 255 only, e.g. "300" fails and sets the field to 0.
        /// </summary>
        private void SetByte(ref byte variable, string value, string stanza)
        {
            if (!byte.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.",stanza,value,_configPath));
			}
        }

        /// <summary>
        /// The value is trimmed and upper-cased first, so " true " or "True" also opens the trace
        /// file.
        /// </summary>
        private void SetUt2Trace(string value)
        {
            //Text of 'True' signals to activate the logging tracing code, false has no value
            if (value.Trim().ToUpper() == "TRUE")
            {
                Ut2TraceLog log = Ut2TraceLog.Instance;
                log.OpenTraceFile();
            }
        }

        /// <summary>
        /// Enum.IsDefined with a string matches member names exactly and case-sensitively, so
        /// "USE_LOCAL" is accepted while "use_local" or "1" leaves the field unchanged; the
        /// ignore-case flag on Enum.Parse therefore never alters the result.
        /// </summary>
        private void SetOverrideDataSource(string value)
        {
            if (Enum.IsDefined(typeof(OVERRIDE_DATABASE), value))
                _overrideDataSource = (OVERRIDE_DATABASE)Enum.Parse(typeof(OVERRIDE_DATABASE), value, true);
        }
    }
}
