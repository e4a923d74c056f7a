/*
 * Runs an aircraft compilation whose per-aircraft scanning is left to a subclass, and keeps the
 * results keyed by title. Compile opens an error log (plus a CSV dump while tracing), calls
 * CompileAircraft, saves the title-to-type lookup, and closes the writers even on failure.
 * AddToDatabase is the protected entry point for each collected aircraft: it rejects null and
 * repeated titles and records the rest both in memory and in the lookup. Progress and messages
 * leave through events raised by the Base_ helpers. AircraftBglDatabase reads aircraft names from
 * a binary file by sequence number.
 */
namespace FSObjects
{
    using System;							// BitConverter, ArgumentException
    using System.Collections.Generic;		// Dictionary
    using System.IO;						// StreamWriter
    using System.Text;						// StringBuilder
    using STB.Utilities;
	using STB.Messages;

    public abstract class AircraftCompiler
    {
		#region external / public
        /// <summary>
        /// The Base_ helpers below invoke each event directly. A handler must therefore be attached
        /// before Compile runs, or the helper throws NullReferenceException.
        /// </summary>
        public event CompilationManager.IntEventHandler ReportProgress;

		public event CompilationManager.StringEventHandler ReportTraceMsg;

        public event CompilationManager.StringEventHandler ReportException;

		public event CompilationManager.StringEventHandler SetProgressMessage;

		public event CompilationManager.IntEventHandler ResetProgress;

		public event CompilationManager.StringEventHandler ReportUserMsg;

        public AircraftCompiler() 
        {
            _fileHelper = FileHelper.Instance;
        }

        public void Compile()
        {
			if (TraceLog.isActive) 
                Base_ReportTraceMsg("> AircraftCompiler.Compile()");

            try
            {
                // The CSV dump exists only while tracing is active. Otherwise _plainText stays
                // null and AddToDatabase skips writing to it.
                if (TraceLog.isActive)
                {
                    string outputFile = _fileHelper.GetStbAppDataFile("Aircraft.csv");
                    _plainText = new StreamWriter(outputFile, false, Encoding.UTF8);
                }
                string errorFile = _fileHelper.GetStbAppDataFile("AircraftErrors.txt");
                _problems = new StreamWriter(errorFile, false, Encoding.UTF8);

                CompileAircraft();
                // Runs only after CompileAircraft returns normally. The lookup was loaded from the
                // same file when this object was built, so new titles merge into the previous
                // table and repeated ones overwrite it.
                _makeModelLookup.Save();
            }
            finally
            {
                // Runs on success and on exception alike, so both files are flushed and released.
                // An exception still propagates to the caller afterwards.
                if (_plainText != null) _plainText.Close();
                if (_problems != null) _problems.Close();
            }

            if(TraceLog.isActive)
                Base_ReportTraceMsg("< AircraftCompiler.Compile()");
        }

        protected abstract void CompileAircraft();
		#endregion

		#region internal / protected
		protected TextWriter _plainText;
		protected TextWriter _problems;
		private FileHelper _fileHelper;
		/// <summary>
		/// Built at field initialisation, so constructing any compiler reads MakeModelLookup.bin if
		/// the file already exists.
		/// </summary>
		private AircraftTypeLookup _makeModelLookup = new AircraftTypeLookup();
		/// <summary>
		/// Keyed by the exact title with the default case-sensitive comparer, while the lookup uses
		/// the upper-cased, normalised title. Two titles differing only in case both enter here,
		/// but the later one overwrites the lookup entry.
		/// </summary>
		private Dictionary<string, SCHEDULE_AIRCRAFT_DATA> _aircraft = new Dictionary<string, SCHEDULE_AIRCRAFT_DATA>();

		/// <summary>
		/// A read-only pair holding the "make model" type text and the callsign kept for each
		/// title.
		/// </summary>
		public struct SCHEDULE_AIRCRAFT_DATA
		{
			#region external / public
			public string type
			{
				get { return _type; }
			}

			public string callSign
			{
				get { return _callSign; }
			}

			public SCHEDULE_AIRCRAFT_DATA(string type, string callSign)
			{
				_type = type;
				_callSign = callSign;
			}

			public SCHEDULE_AIRCRAFT_DATA(string make, string model, string callSign)
			{
				_type = Aircraft.FormatType(make, model);
				_callSign = callSign;
			}

			// Diagnostic
			public override string ToString()
			{
				return string.Format("Aircraft type:{0}, callsign:{1}", _type, _callSign);
			}
			#endregion

			#region internal / private
			private string _type;
			private string _callSign;
			#endregion
		}

        // Data collected while compiling aircraft
        // A title may appear with two sets of ICAO/IATA codes
        protected class COLLECTED_AIRCRAFT_DATA
        {
            public string title;
            public string callsign;
            public string make;
            public string model;
            public string uiManufacturer;
            public string uiType;
            public string uiVariation;

            // Diagnostic
            public override string ToString()
            {
                StringBuilder csv = new StringBuilder();
                csv.Append(title); csv.Append(",");
                csv.Append(callsign); csv.Append(",");
                csv.Append(make); csv.Append(",");
                csv.Append(model); csv.Append(",");
                csv.Append(uiManufacturer); csv.Append(",");
                csv.Append(uiType); csv.Append(",");
                csv.Append(uiVariation);

                return csv.ToString();
            }

            // Diagnostic
            public string ToTitleMakeModel()
            {
                StringBuilder csv = new StringBuilder();

                csv.Append(title);
                csv.Append(",");
                csv.Append(make);
                csv.Append(" ");
                csv.Append(model);

                return csv.ToString();
            }

            /// <summary>
            /// Clears the per-livery fields but keeps make and model, so one object can be reused
            /// for further variants of the same aircraft.
            /// </summary>
            public void ClearOperator()
            {
                callsign = null;
                title = null;
                uiManufacturer = null;
                uiType = null;
                uiVariation = null;
            }
        }

        /// <summary>
        /// The problems log must be open, so this method works only inside Compile. The ref
        /// parameter is read but never reassigned.
        /// </summary>
        protected void AddToDatabase(ref COLLECTED_AIRCRAFT_DATA cfgAircraftData, string container)
        {
            if (TraceLog.isActive)
                Base_ReportTraceMsg(string.Format("> AircraftCompiler.AddToDatabase(): Aircraft {0}", cfgAircraftData));

            #region Diagnostic
            if (_plainText != null)
                _plainText.WriteLine(cfgAircraftData);
            #endregion

            // A missing title cannot serve as a key, so the aircraft is logged to the problems
            // file and skipped.
            if (cfgAircraftData.title == null)
            {
                _problems.WriteLine(string.Format("Cannot add null aircraft title {0}, container {1}", cfgAircraftData, container));
                if (TraceLog.isActive)
					Base_ReportTraceMsg(string.Format("< AircraftCompiler.AddToDatabase(): Cannot add null title {0}, file {1}", cfgAircraftData, container));
                return;
            }

            // The first aircraft seen with a given title wins. Later ones are logged and not
            // added.
            if (_aircraft.ContainsKey(cfgAircraftData.title))
            {
                string err = string.Format("Aircraft {0} in file {1} is duplicated and will not be added.", cfgAircraftData, container);
                _problems.WriteLine(err);
                if (TraceLog.isActive)
                    Base_ReportTraceMsg("< AircraftCompiler.AddToDatabase(): " + err);
                return;
            }

            SCHEDULE_AIRCRAFT_DATA aircraft = new SCHEDULE_AIRCRAFT_DATA(cfgAircraftData.make, cfgAircraftData.model, cfgAircraftData.callsign);

            _aircraft.Add(cfgAircraftData.title, aircraft);

            // Stores the combined type text, so make "Cessna" and model "172" store "Cessna 172".
            _makeModelLookup.Add(cfgAircraftData.title, aircraft.type);

            if (TraceLog.isActive)
                Base_ReportTraceMsg("< AircraftCompiler.AddToDatabase()");
        }

        /// <summary>
        /// Answers from the titles added during this object's compilations. The key match is exact
        /// and case-sensitive, and a null title throws.
        /// </summary>
        public bool GetAircraft(string aircraftTitle, out SCHEDULE_AIRCRAFT_DATA aircraftCfg)
        {
            return _aircraft.TryGetValue(aircraftTitle, out aircraftCfg);
        }

		protected void Base_ReportTraceMsg(string msg) 
		{
            ReportTraceMsg(msg);
		}

		protected void Base_SetProgressMessage(string msg)
        {
            SetProgressMessage(msg);
        }

        protected void Base_ResetProgress(int value)
        {
            ResetProgress(value);
        }

		protected void Base_ReportProgress(int value) 
		{
            ReportProgress(value);
		}

        protected void Base_ReportException(string msg)
        {
            ReportException(msg);
        }

		protected void Base_ReportUserMsg(string msg) 
		{
			ReportUserMsg(msg);
		}
		#endregion
    }

	public class AircraftBglDatabase : BglDatabase
	{
		#region External / Public
		public struct AIRCRAFT_CONFIGURATION
		{
			private string _name;
			private ushort _cruiseSpeed;

			public string Name
			{
				get { return _name; }
			}

			public ushort CruiseSpeed
			{
				get { return _cruiseSpeed; }
			}

			public AIRCRAFT_CONFIGURATION(string name, ushort cruiseSpeed)
			{
				_name = name;
				_cruiseSpeed = cruiseSpeed;
			}
		}

        /// <summary>
        /// The base constructor handles the file. The sequence index is built lazily on the first
        /// name lookup.
        /// </summary>
        public AircraftBglDatabase(string bglPath, BinaryReader bglReader, DESCRIPTOR descriptor)
            : base(bglPath, bglReader, descriptor)
        {
        }

        public string GetAircraftName(ushort sequence)
		{
			// Builds the sequence-to-offset index on first use.
			if (_recordOffsets == null)
			{
				ExtractIndexes();
			}

			uint offset = 0;
			if (!_recordOffsets.TryGetValue(sequence, out offset))
			{
				return null;
			}

			// Stored offsets are measured from a different origin than _database, which begins at
			// _databaseStart, so the subtraction converts one to the other.
			int databaseIndex = (int)(offset - _databaseStart);

			// Get the record identified by the sequence
			ushort recordLength = BitConverter.ToUInt16(_database, databaseIndex);
			// The record layout read here is: length at byte 0, sequence at byte 4, a flag at byte
			// 8 and the name from byte 10.
			ushort seqInRecord = BitConverter.ToUInt16(_database, databaseIndex + 4);
			ushort userFlag = BitConverter.ToUInt16(_database, databaseIndex + 8);
			// Eleven bytes are excluded from the name: the ten header bytes plus one trailing
			// byte. A 20-byte record therefore yields a 9-byte name at bytes 10 to 18.
			int nameLength = recordLength - 11;
			// A stored offset that leads to a record with a different sequence throws rather than
			// returning the wrong name. An unknown sequence has already returned null above.
			if (sequence != seqInRecord)
			{
				throw new ArgumentException(string.Format("Requested aircraft sequence {0} did not match actual aircraft sequence {1} in file {2}.", sequence, seqInRecord, _bglPath));
			}
			
			// Decoded as ASCII, so any byte above 127 becomes '?'.
			return System.Text.Encoding.ASCII.GetString(_database, databaseIndex + 10, nameLength);
		}
        #endregion
    }
}
