/*
 * Reads flight plan records out of a traffic bgl byte buffer held by the BglDatabase base class,
 * in either the FS9 or the FSX/P3D leg layout chosen by the traffic type. Each record offset found
 * by ExtractIndexes points at a 22-byte operating aircraft header, which DecodeAircraft reads,
 * followed by fixed-size legs that DecodeLeg reads up to the header's record length.
 * AddFlightPlansToAirports resolves each header's aircraft id through AircraftBglDatabase and
 * AircraftCompiler and skips records it cannot resolve. For the rest it turns every leg into a
 * departure and an arrival FlightPlan, stores them on Airport objects (creating placeholder
 * airports as needed) and links them into a closed ring of next/previous ids. Unresolved aircraft
 * and placeholder airports collect in two lists that are written to text files beside the optional
 * trace report from DocumentFlightPlans.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using STB.Messages;
using STB.Simulator;
using STB.Utilities;

namespace FSObjects
{
    using REPEAT_PERIOD = STB.Utilities.FsScaledTime.REPEAT_PERIOD;


    /// <summary>
    /// This class processes the Flight Plan Bgl File, and displays its record contents as well as
    /// storing some for latter use. Handles both FS9 and FSX bgl formats. These files are usually called
    /// FLIGHTPLAN.BGL
    /// </summary>
    public class FlightPlanBglDatabase : BglDatabase
    {
        // When a file is read as UTF8 and contains characters that are invalid in the UTF8 encoding scheme then these characters
        // are replaced with � characters. These characters are the Unicode representation of decimal 65533, which is Hex\0xFFFD, "Replacement Character".
        private const char BAD_HYPHEN = '�';
        /// <summary>
        /// Replacement for BAD_HYPHEN in NormaliseRegistration; one char replaces one char, so the
        /// registration keeps its length.
        /// </summary>
        private const char GOOD_HYPHEN = '\u00ad';      // often displayed as a dash "-"

        /// <summary>
        /// FSX/P3D leg layout relative to the leg start: departure time ushort at 1, departure
        /// repeat byte at 3, arrival time ushort at 5, arrival repeat byte at 7, 4-byte destination
        /// at 8 and 4 coded bytes at 12, giving a 16-byte leg; bytes 0 and 4 are not read here.
        /// </summary>
        private const byte FSX_P3D_DEPARTURE_TIME_OFFSET = 1;
        private const byte FSX_P3D_DEPARTURE_REPEAT_OFFSET = 3;
        private const byte FSX_P3D_ARRIVAL_TIME_OFFSET = 5;
        private const byte FSX_P3D_ARRIVAL_REPEAT_OFFSET = 7;
        private const byte FSX_P3D_DESTINATION_OFFSET = 8;
        private const byte FSX_P3D_FLIGHTPLAN_LEG_CODED_OFFSET = 12;
        private const byte FSX_P3D_FLIGHTPLAN_LEG_RECORD_SIZE = FSX_P3D_FLIGHTPLAN_LEG_CODED_OFFSET + 4;

        /// <summary>
        /// FS9 leg layout: two packed 16-bit words at 0 and 2 (low 13 bits time, top 3 bits
        /// repeat), 4-byte destination at 4 and 4 coded bytes at 8, giving a 12-byte leg.
        /// </summary>
        private const byte FS9_CODED_DEPARTURE_TIME_OFFSET = 0;
        private const byte FS9_CODED_ARRIVAL_TIME_OFFSET = 2;
        private const byte FS9_DESTINATION_OFFSET = 4;
        private const byte FS9_FLIGHTPLAN_LEG_CODED_OFFSET = 8;
        private const byte FS9_FLIGHTPLAN_LEG_RECORD_SIZE = FS9_FLIGHTPLAN_LEG_CODED_OFFSET + 4;

        /// <summary>
        /// Length of the operating aircraft header; the first leg starts this many bytes after the
        /// record offset.
        /// </summary>
        private const byte AIRCRAFT_RECORD_SIZE = 22;

        /// <summary>
        /// Selects the upper six bits of the second coded leg byte; DecodeLeg divides by 4 to shift
        /// them down as the low bits of the flight number.
        /// </summary>
        private const byte FLIGHT_NUMBER_LOW_ORDER_6BIT_MASK = 0Xfc;
        /// <summary>
        /// Flag bits in the fourth coded leg byte; the masked results are 0/2 and 0/1, and the leg
        /// constructor treats any nonzero value as true.
        /// </summary>
        private const byte USE_ARRIVAL_TIME_MASK = 2;
        private const byte USE_FLIGHT_NUMBER_MASK = 1;

        /// <summary>
        /// The low two bits of the second coded leg byte are the high bits of the 10-bit cruise
        /// altitude.
        /// </summary>
        private const byte ALTITUDE_HIGH_ORDER_2BIT_MASK = 3;

        private const int LAST_FLIGHT_PLAN_MARKER = -2;

        /// <summary>
        /// Aircraft header layout: record length uint at 0, aircraft id ushort at 8, registration
        /// of up to 7 bytes at 12, AI percentage at 20 and one coded byte at 21.
        /// </summary>
        public const byte AIRCRAFT_ID_OFFSET = 8;
        public const byte AIRCRAFT_REGISTRATION_OFFSET = 12;
        public const byte PERCENT_AI_OFFSET = 20;
        public const byte AIRCRAFT_CODED_DATA_OFFSET = 21;

        /// <summary>
        /// Both masks apply to the coded header byte: for 0x13 the repeat period is 3 and the IFR
        /// bit 0x10 is set.
        /// </summary>
        public const uint REPEAT_PERIOD_MASK = 0x000F;
        public const uint IFR_MASK = 0x0010;

        /// <summary>
        /// Chooses the leg layout in DecodeLeg and GetLegSize; any value other than FS9 or FSX_P3D
        /// makes them throw ArgumentException.
        /// </summary>
        private TrafficBgl.TRAFFIC_TYPE _trafficType;
        /// <summary>
        /// App-data path derived from the bgl file name; each report file appends its own suffix
        /// and ".txt", which is the pattern DeleteDocumentation removes.
        /// </summary>
        private string _documentationStem;
        private AircraftBglDatabase _aircraftBglDb;
        private AircraftCompiler _aircraftCompiler;

        /// <summary>
        /// Names of aircraft that could not be resolved, one entry each; a null name can be stored
        /// and WriteLine prints it as an empty line. Neither list is cleared, so repeated calls
        /// keep earlier entries.
        /// </summary>
        private List<string> _missingAircraft = new List<string>();
        /// <summary>
        /// Destination codes for which RegisterAirportFlightPlan had to create a placeholder
        /// Airport; each is added as it is inserted into the dictionary, so one dictionary yields
        /// each code once.
        /// </summary>
        private List<string> _missingAirports = new List<string>();

        // +
        // CONSTRUCTOR
        // +


        public FlightPlanBglDatabase(
                string bglPath, BinaryReader bglReader,
                DESCRIPTOR descriptor, TrafficBgl.TRAFFIC_TYPE trafficType,
                AircraftBglDatabase aircraftDb, AircraftCompiler aircraftCompiler)
            : base(bglPath, bglReader, descriptor)
        {
            // Stored before any decoding, as every leg decode and leg-size lookup switches on it.
            this._trafficType = trafficType;

            this._documentationStem = FileHelper.Instance.GetStbAppDataFile(Path.GetFileName(this._bglPath));

            this._aircraftCompiler = aircraftCompiler;
            this._aircraftBglDb = aircraftDb;
        }


        /// <summary>
        /// Removes every "&lt;bgl name&gt;.*.txt" report for this file, so FlightPlans,
        /// MissingAircraft and MissingAirports files from an earlier run do not linger when this
        /// run writes none.
        /// </summary>
        private void DeleteDocumentation()
        {
            string mask = string.Format("{0}.*.txt", Path.GetFileName(this._bglPath));
            FileHelper.Instance.DeleteStbAppDataFiles(mask);
        }


        /// <summary>
        /// A Leg is a small part of a flight plan, with their own departure and arrival times etc.
        /// </summary>
        public struct FLIGHTPLAN_LEG
        {
            /// <summary>
            /// Leg values after decoding; the raw time word and repeat byte are combined into
            /// FsScaledTime by the constructor.
            /// </summary>
            private FsScaledTime _departureTime;
            private FsScaledTime _arrivalTime;
            private string _destination;
            private ushort _cruiseAltitude;
            private ushort _flightNumber;
            private bool _useFlightNumber;
            private bool _useArrivalTime;

            public FsScaledTime departureTime
            {
                get { return this._departureTime; }
            }

            public FsScaledTime arrivalTime
            {
                get { return this._arrivalTime; }
            }

            public string Destination
            {
                get { return this._destination; }
            }

            public ushort CruiseAltitude
            {
                get { return this._cruiseAltitude; }
            }

            public ushort FlightNumber
            {
                get { return this._flightNumber; }
            }

            public bool UseFlightNumber
            {
                get { return this._useFlightNumber; }
            }

            public bool UseArrivalTime
            {
                get { return this._useArrivalTime; }
            }

            /// <summary>
            /// The fs9 flag passed to FsScaledTime selects how the raw time and repeat values are
            /// interpreted, so the same constructor serves both layouts.
            /// </summary>
            public FLIGHTPLAN_LEG(TrafficBgl.TRAFFIC_TYPE trafficType, ushort departureTime, byte departureRepeat, ushort arrivalTime, byte arrivalRepeat, string destination, ushort cruiseAltitude, ushort flightNumber, int useFlightNumber, int useArrivalTime)
            {
                bool fs9 = trafficType.Equals(TrafficBgl.TRAFFIC_TYPE.FS9);
                this._departureTime = new FsScaledTime(departureRepeat, departureTime, fs9);
                this._arrivalTime = new FsScaledTime(arrivalRepeat, arrivalTime, fs9);
                this._destination = destination;
                this._cruiseAltitude = cruiseAltitude;
                this._flightNumber = flightNumber;
                // Convert.ToBoolean maps any nonzero int to true, which lets the raw masked value
                // 2 from USE_ARRIVAL_TIME_MASK arrive unchanged.
                this._useArrivalTime = Convert.ToBoolean(useArrivalTime);
                this._useFlightNumber = Convert.ToBoolean(useFlightNumber);
            }

            public override string ToString()
            {
                return string.Format(
                    "FLIGHTPLAN_LEG: DepTime:{0}, ArrTime:{1}, Dest:{2}, CruiseAlt:{3}, flightNum:{4}, useFlightNum:{5}, useArrTime:{6}",
                    this._departureTime, this._arrivalTime, this._destination, this._cruiseAltitude, this._flightNumber, this._useFlightNumber, this._useArrivalTime);
            }
        } // struct FLIGHTPLAN_LEG


        /// <summary>
        /// The aircraft and its flight, but without the legs.
        /// </summary>
        public struct OPERATING_AIRCRAFT_BGL
        {
            /// <summary>
            /// Id of the aircraft in the aircraft bgl, used to look up its name through
            /// AircraftBglDatabase.GetAircraftName.
            /// </summary>
            private ushort _aircraftId;

            /// <summary>
            /// Registration after NormaliseRegistration; DocumentFlightPlans uses it as the key
            /// when counting duplicates and Airport.AddFlightPlan receives it with each plan.
            /// </summary>
            private string _registration;

            private byte _percentAI;       // Percentage set within ai_sim. Usually zero.
            private REPEAT_PERIOD _repeatPeriod;

            /// <summary>
            /// True when bit 0x10 of the coded header byte is set.
            /// </summary>
            private bool _ifr;

            /// <summary>
            /// Byte count of the whole record measured from the header start, so the legs occupy
            /// offsets 22 up to this length.
            /// </summary>
            private UInt32 _flightPlanRecordLength;

            public ushort aircraftId
            {
                get { return this._aircraftId; }
            }

            public string registration
            {
                get { return this._registration; }
            }

            public byte percentAI
            {
                get { return this._percentAI; }
            }

            public FsScaledTime.REPEAT_PERIOD RepeatPeriod
            {
                get { return this._repeatPeriod; }
            }

            public bool isIfr
            {
                get { return this._ifr; }
            }

            public uint flightPlanRecordLength
            {
                get { return this._flightPlanRecordLength; }
            }

            public OPERATING_AIRCRAFT_BGL(uint recordLength, ushort aircraftId,
                                          string registration, byte percentAI, byte repeatPeriod, uint ifr)
            {
                this._aircraftId = aircraftId;
                this._registration = registration;
                this._percentAI = percentAI;
                // The masked byte is 0..15 and the cast does not check it against the enum's named
                // values.
                this._repeatPeriod = (FsScaledTime.REPEAT_PERIOD)repeatPeriod;
                // ifr is the masked value 0 or 16; any nonzero value becomes true.
                this._ifr = Convert.ToBoolean(ifr);
                this._flightPlanRecordLength = recordLength;
            }

            public override string ToString()
            {
                return String.Format(
                    "OPERATING_AIRCRAFT_BGL: registration:{0}, percentAI:{1}, repeatPeriod:{2}, IFR:{3}, recordLength:{4}, aircraftId:{5}.",
                    this._registration, this._percentAI, this._repeatPeriod, this._ifr, this._flightPlanRecordLength, this._aircraftId);
            }
        } // struct OPERATING_AIRCRAFT_BGL


        /// <summary>
        /// A simple container for both of the acquired flight plans, so that they
        /// can go through the same method which applies the plans to the airports.
        /// ie, one method can do it rather than two.
        /// </summary>
        private struct FLIGHT_PLANS
        {
            /// <summary>
            /// The two plans built for one leg: the one stored at the departure airport and the one
            /// stored at the arrival airport.
            /// </summary>
            private FlightPlan _departureFP;
            private FlightPlan _arrivalFP;

            public FlightPlan departureFlightPlan
            {
                get { return this._departureFP; }
            }

            public FlightPlan arrivalFlightPlan
            {
                get { return this._arrivalFP; }
            }

            public FLIGHT_PLANS(FlightPlan departureFP, FlightPlan arrivalFP)
            {
                this._departureFP = departureFP;
                this._arrivalFP = arrivalFP;
            }

            public override string ToString()
            {
                return String.Format("Departure Flight Plan:{0}, Arrival Flight Plan:{1}", this._departureFP, this._arrivalFP);
            }
        } // struct FLIGHT_PLANS


        /// <summary>
        /// This method decodes a flight leg sequentially, seperate to a
        /// flight plan for an aircraft. Each leg is decodable because it is directed
        /// to a set member of the array, ie, the subsequent leg is always one leg size along.
        ///
        /// This only decodes the leg structure, it will decode the structure
        /// of both fs9 and fsx.
        /// </summary>
        /// <param name="index">The point in the array to decode sequentially.</param>
        /// <returns>a flight plan leg instance.</returns>
        public FLIGHTPLAN_LEG DecodeLeg(int index)
        {

            // Variables to hold departure and arrival relevant information
            byte departureRepeat = 0;
            // index is relative to _database, which is why callers subtract _databaseStart from
            // the file offset before calling.
            ushort departureTime = 0;
            byte arrivalRepeat = 0;
            ushort arrivalTime = 0;
            string destination = null;
            // Both branches set this to the start of the 4 coded bytes decoded after the switch:
            // coded bytes 0x2C, 0x0D, 0x03 give altitude 0x2C + (0x0D & 3) * 256 = 300 and flight
            // number (0x0D & 0xFC) / 4 + 3 * 64 = 195, so altitude spans 0..1023 and flight number
            // 0..16383.
            int codedDataOffset = 0;

            switch (this._trafficType)
            {
                case TrafficBgl.TRAFFIC_TYPE.FSX_P3D:

                    // BitConverter reads the two bytes in the host's byte order.
                    departureTime = BitConverter.ToUInt16(this._database, index + FSX_P3D_DEPARTURE_TIME_OFFSET);
                    departureRepeat = this._database[index + FSX_P3D_DEPARTURE_REPEAT_OFFSET];

                    arrivalTime = BitConverter.ToUInt16(this._database, index + FSX_P3D_ARRIVAL_TIME_OFFSET);
                    arrivalRepeat = this._database[index + FSX_P3D_ARRIVAL_REPEAT_OFFSET];

                    // The destination field is 4 bytes wide, so that is the maximum passed to
                    // GetStringLength; only the returned length is decoded as UTF-8.
                    int stringLength = this.GetStringLength(index + FSX_P3D_DESTINATION_OFFSET, 4);
                    destination = UnicodeEncoding.UTF8.GetString(this._database, index + FSX_P3D_DESTINATION_OFFSET, stringLength);
                    codedDataOffset = index + FSX_P3D_FLIGHTPLAN_LEG_CODED_OFFSET;

                    break;

                case TrafficBgl.TRAFFIC_TYPE.FS9:

                    // 224 (0xE0) keeps the top three bits of a high byte, the repeat value; 31
                    // (0x1F) keeps the low five, the high part of the time. For bytes 0x34, 0x65
                    // the repeat is 0x60 / 32 = 3 and the time is 5 * 256 + 0x34 = 1332.
                    const byte tmpByte3 = 224;
                    const byte tmpByte4 = 31;

                    departureRepeat = (byte)((this._database[index + 1] & tmpByte3) / 32);
                    departureTime = (ushort)((this._database[index + 1] & tmpByte4) * 256);
                    departureTime += this._database[index];

                    // index + 2 + 1 is the high byte of the arrival word that starts at offset 2,
                    // decoded the same way as the departure word.
                    arrivalRepeat = (byte)((this._database[index + 2 + 1] & tmpByte3) / 32);
                    arrivalTime = (ushort)((this._database[index + 2 + 1] & tmpByte4) * 256);
                    arrivalTime += this._database[index + 2];

                    stringLength = this.GetStringLength(index + FS9_DESTINATION_OFFSET, 4);
                    destination = UnicodeEncoding.UTF8.GetString(this._database, index + FS9_DESTINATION_OFFSET, stringLength);

                    codedDataOffset = index + FS9_FLIGHTPLAN_LEG_CODED_OFFSET;

                    break;

                default:
                    // Reached only for a traffic type with no known leg layout, before any coded
                    // bytes are read.
                    throw new ArgumentException(
                        string.Format("FlightPlanDatabase.DecodeLeg(): Invalid Traffic Type Value {0} for BGL file {1}.",
                            this._trafficType, this._bglPath));
            } // switch

            //cruise altitude, 8 bits plus the 2 low order bits of the second byte
            ushort cruiseAltitude = (ushort)(this._database[codedDataOffset] + ((this._database[codedDataOffset + 1] & 0x0003) * 256));

            //flight number, 6 bits of the second byte plus the whole third byte

            ushort flightNumber = (ushort)
                                  (((this._database[codedDataOffset + 1] & FLIGHT_NUMBER_LOW_ORDER_6BIT_MASK) / 4) +
                                   (this._database[codedDataOffset + 2] * 64));

            // Both flags come from the fourth coded byte; UseArrivalTime holds 0 or 2 rather than
            // 0 or 1.
            int UseFlightNumber = (this._database[codedDataOffset + 3] & USE_FLIGHT_NUMBER_MASK);
            int UseArrivalTime = (this._database[codedDataOffset + 3] & USE_ARRIVAL_TIME_MASK);

            return new FLIGHTPLAN_LEG( this._trafficType,
                                        departureTime, departureRepeat,
                                        arrivalTime, arrivalRepeat, destination,
                                        cruiseAltitude, flightNumber, UseFlightNumber, UseArrivalTime );

        } // method DecodeLeg


        /// <summary>
        /// Decodes the operating aircraft record found at the given index, ie, the
        /// record length, aircraft id, registration, percentage, repeat period and IFR flag.
        /// </summary>
        /// <returns>The operating aircraft record</returns>
        private OPERATING_AIRCRAFT_BGL DecodeAircraft(int databaseIndex)
        {
            // databaseIndex is the header start relative to _database; each field sits at a fixed
            // offset from it.
            int registrationOffset = databaseIndex + AIRCRAFT_REGISTRATION_OFFSET;
            int percentOffset = databaseIndex + PERCENT_AI_OFFSET;
            int codedDataOffset = databaseIndex + AIRCRAFT_CODED_DATA_OFFSET;
            int aircraftIDOffset = databaseIndex + AIRCRAFT_ID_OFFSET;

            // Total record length including this header, used by callers to find where the legs
            // end.
            uint recordLength = BitConverter.ToUInt32(this._database, databaseIndex);

            // The registration occupies up to 7 bytes; the decoded text is passed through
            // NormaliseRegistration so invalid UTF-8 bytes do not stay as replacement characters.
            int stringLength = this.GetStringLength(registrationOffset, 7);
            string registration = this.NormaliseRegistration( Encoding.UTF8.GetString(this._database, registrationOffset, stringLength));
            byte percentAI = this._database[percentOffset];

            // Low nibble of the coded byte; the IFR flag is bit 4 of the same byte.
            byte repeatPeriod = (byte)(this._database[codedDataOffset] & REPEAT_PERIOD_MASK);

            uint ifr = (this._database[codedDataOffset] & IFR_MASK);

            // Read after the other fields but independent of them; it is the key later passed to
            // AircraftBglDatabase.GetAircraftName.
            ushort aircraftId = BitConverter.ToUInt16(this._database, aircraftIDOffset);

            return new OPERATING_AIRCRAFT_BGL(
                                recordLength, aircraftId,
                                registration, percentAI,
                                repeatPeriod, ifr );

        } // private OPERATING_AIRCRAFT_BGL DecodeAircraft


        /// <summary>
        /// Replaces every U+FFFD left by UTF-8 decoding with U+00AD; a string without U+FFFD is
        /// returned with the same characters.
        /// </summary>
        private string NormaliseRegistration(string registration)
        {
            // scan through the string for the BAD_HYPHEN which is the unicode representation of decimal 65533,
            // and replace it with the "soft hyphen", a.k.a "GOOD_HYPHEN"
            char[] chars = registration.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == BAD_HYPHEN)
                {
                    chars[i] = GOOD_HYPHEN;
                }
            }

            return new String(chars);
        } // NormaliseRegistration


        /// <summary>
        ///  Decodes and documents the flight plans in this _database, useful for confirming issues
        ///  that relate to their decoding. Typically Registrations, percentages etc.
        /// </summary>
        public void DocumentFlightPlans()
        {
            // The traffic type is passed for both the {1} and {2} placeholders.
            this.Base_ReportTraceMsg( string.Format( "FlightPlanDatabase.DocumentFlightPlans(): Processing {0}, traffic type {1}, traffic type {2}",
                this._bglPath, this._trafficType, this._trafficType));
            // One counter per repeat period, indexed by casting the enum to int.
            uint[] repeatPeriodTotals = new uint[8];
            // Counts how many records use each registration.
            Dictionary<string, ushort> registrations = new Dictionary<string, ushort>();
            uint aircraftCount = 0;
            // Grows on every repeat of an already seen registration: a registration used three
            // times adds 2.
            uint registrationsInUseCount = 0;
            // Records whose aircraft could not be resolved; their legs are still written to the
            // report.
            uint aircraftIgnored = 0;

            // this method is usually just called inside a trace test, so need to only do once.
            if (this._recordOffsets == null)
                this.ExtractIndexes();

            // Overwrites any earlier FlightPlans report (append is false) and writes UTF-8.
            TextWriter writer = new StreamWriter(string.Format("{0}.FlightPlans.txt", this._documentationStem), false, System.Text.Encoding.UTF8);
            // Offsets are absolute positions in the bgl file, hence the subtraction of
            // _databaseStart to index _database.
            foreach (uint recordOffset in this._recordOffsets.Values)
            {
                int relativeOffset = (int)(recordOffset - this._databaseStart);
                OPERATING_AIRCRAFT_BGL flightPlanAircraftBGLInstance = this.DecodeAircraft(relativeOffset);
                string ifrOrVfr = this.DecodeFlightType(flightPlanAircraftBGLInstance.isIfr);

                // GUID is null when the id is unknown; the || short-circuits so GetAircraft is not
                // called with null.
                string GUID = this._aircraftBglDb.GetAircraftName(flightPlanAircraftBGLInstance.aircraftId);
                AircraftCompiler.SCHEDULE_AIRCRAFT_DATA schedAircraftData;
                if (GUID == null || !this._aircraftCompiler.GetAircraft(GUID, out schedAircraftData))
                {
                    // Placeholder data so the record's header line and legs can still be written.
                    schedAircraftData = new AircraftCompiler.SCHEDULE_AIRCRAFT_DATA("Unknown", "Unknown");
                    ++aircraftIgnored;
                }
                else
                {
                    ++aircraftCount;
                }

                // Header line: aircraft name, schedule data, registration, AI percentage, repeat
                // period and IFR/VFR, followed by the legs in braces.
                writer.WriteLine(String.Format("{0} ({1}),{2},{3},{4},{5}",
                    GUID, schedAircraftData, flightPlanAircraftBGLInstance.registration,
                    flightPlanAircraftBGLInstance.percentAI, flightPlanAircraftBGLInstance.RepeatPeriod, ifrOrVfr));

                writer.WriteLine("{");
                ++aircraftCount;

                // Indexing with the repeat period value requires it to be below the array's length
                // of 8.
                ++repeatPeriodTotals[(int)flightPlanAircraftBGLInstance.RepeatPeriod];

                if (registrations.ContainsKey(flightPlanAircraftBGLInstance.registration))
                {
                    ++registrations[flightPlanAircraftBGLInstance.registration];
                    ++registrationsInUseCount;
                }
                else
                {
                    registrations.Add(flightPlanAircraftBGLInstance.registration, 1);
                }

                // Legs run from just after the 22-byte header up to the record length, one leg
                // size at a time; with a length of 22 + 2 * 16 an FSX record yields two legs.
                int currentIndex = relativeOffset + AIRCRAFT_RECORD_SIZE;
                int finalIndex = (int)(relativeOffset + flightPlanAircraftBGLInstance.flightPlanRecordLength);

                #region Decode Flight Plan Legs Misc.
                // 12 bytes for FS9 and 16 for FSX/P3D, matching the offsets DecodeLeg uses.
                ushort legSize = this.GetLegSize();

                for (; currentIndex < finalIndex; currentIndex += legSize)
                {
                    FLIGHTPLAN_LEG flightPlanLeg = DecodeLeg(currentIndex);
                    writer.WriteLine("\tDep {0}, Dest {1}, Alt {2}, #{3}, Arr {4}",
                        flightPlanLeg.departureTime.ToDisplay(), flightPlanLeg.Destination,
                        flightPlanLeg.CruiseAltitude, flightPlanLeg.FlightNumber, flightPlanLeg.arrivalTime.ToDisplay());
                }

                writer.WriteLine("}");

                #endregion Decode Flight Plan Legs Misc.
            }

            foreach (FsScaledTime.REPEAT_PERIOD repeatPeriod in Enum.GetValues(typeof(FsScaledTime.REPEAT_PERIOD)) )
            {
                // NO_VALUE is left out of the summary, though it is still counted in
                // repeatPeriodTotals.
                if (repeatPeriod != REPEAT_PERIOD.NO_VALUE)
                {
                    // Summary order follows Enum.GetValues, which lists the enum values in
                    // ascending numeric order.
                    writer.WriteLine(String.Format("\nRepeat Period {0}, number of aircraft {1}.",
                        repeatPeriod, repeatPeriodTotals[(int)repeatPeriod]));
                }
            }

            // One line per distinct registration with its use count; the order is the dictionary's
            // enumeration order.
            foreach (string registration in registrations.Keys)
            {
                writer.WriteLine("{0}:{1}", registration, registrations[registration]);
            }

            writer.WriteLine(String.Format("Duplicate Registrations {0} out of a total of {1} aircraft",
                registrationsInUseCount, aircraftCount));

            // The placeholders are swapped in the format: {1} is the simulator name and {0} the
            // skipped count.
            writer.WriteLine(String.Format("Aircraft skipped as they were not found in {1} SimObjects: {0}",
                aircraftIgnored, FlightSimulator.GetSimulatorName()));

            // Closing flushes the buffered StreamWriter; the report file is complete only after
            // this call.
            writer.Close();
        } // DocumentFlightPlans()


        /// <summary>
        /// VFR or IFR, as a textual value.
        /// </summary>
        /// <param name="ifr">true = IFR, false = VFR.</param>
        /// <returns>VFR or IFR textual value, dependent on the value provided.</returns>
        private string DecodeFlightType(bool ifr)
        {
            // Maps the IFR flag to the text used in the report header line.
            string stringRep;
            if (ifr)
                stringRep = "IFR";
            else
                stringRep = "VFR";
            return stringRep;
        } // method DecodeFlightType


        /// <summary>
        /// The size of a leg is dependent upon the traffic type, so rather than
        /// implement this code multiple times, this method provides it.
        /// </summary>
        /// <returns>FS9 - 12, FSX/P3D - 16.</returns>
        private ushort GetLegSize()
        {
            // Same traffic type switch as DecodeLeg, so the step size and the decoded layout
            // always agree.
            ushort legSize = 0;
            switch (this._trafficType)
            {

                case TrafficBgl.TRAFFIC_TYPE.FS9:
                    legSize = FS9_FLIGHTPLAN_LEG_RECORD_SIZE;
                    break;

                case TrafficBgl.TRAFFIC_TYPE.FSX_P3D:
                    legSize = FSX_P3D_FLIGHTPLAN_LEG_RECORD_SIZE;
                    break;

                default:
                    throw new ArgumentException(
                        string.Format("Invalid Traffic Type Value {0} for BGL file {1}.",
                            this._trafficType, this._bglPath));
            }
            return legSize;
        } // method GetLegSize


        /// <summary>
        /// This method implements the FlightPlans and initially applies them to all
        ///  the airports, it checks the aircraft cfg to see if they really exist.
        /// </summary>
        public void AddFlightPlansToAirports(Dictionary<string, Airport> airports)
        {
            // Must come before DocumentFlightPlans: the delete mask also matches the FlightPlans
            // report, so deleting afterwards would remove the fresh report.
            this.DeleteDocumentation();

            // The per-record report is built only when tracing is on, as it decodes every record a
            // second time.
            if (TraceLog.isActive)
                this.DocumentFlightPlans();

            // this method is usually just called inside a trace test, so need to only do once.
            if (this._recordOffsets == null)
                this.ExtractIndexes();

            // Progress is sized to the record count and Base_ReportProgress is called once per
            // record.
            this.Base_ResetProgress(this._recordOffsets.Count);

            foreach (uint recordOffset in this._recordOffsets.Values)
            {
                this.Base_ReportProgress(-1);
                // Converts the absolute file offset into an index into _database, as
                // DocumentFlightPlans does.
                int relativeOffset = (int)(recordOffset - this._databaseStart);

                OPERATING_AIRCRAFT_BGL flightPlanAircraftBGLInstance = this.DecodeAircraft(relativeOffset);

                string GUID = this._aircraftBglDb.GetAircraftName(flightPlanAircraftBGLInstance.aircraftId);
                AircraftCompiler.SCHEDULE_AIRCRAFT_DATA schedAircraftData;
                // Records whose aircraft has no name or is unknown to AircraftCompiler are skipped
                // entirely: no legs are decoded and no airports are touched.
                if (GUID == null || !this._aircraftCompiler.GetAircraft(GUID, out schedAircraftData))
                {
                    if (TraceLog.isActive)       // only do if traceLog active.
                        this.Base_ReportTraceMsg( string.Format(
                            "FlightPlanDatabase.AddFlightPlansToAirports(): Ignoring flight plan at offset {0} as operating aircraft {1} (bgl id #{2}) " +
                                "cannot be found in {3}",
                            recordOffset, GUID, flightPlanAircraftBGLInstance.aircraftId, FlightSimulator.GetSimulatorName()));
                    // Keeps one entry per aircraft name even when several records use it.
                    if (!this._missingAircraft.Contains(GUID))
                    {
                        this._missingAircraft.Add(GUID);
                    }
                }
                else
                {
                    // The leg range is the same as in DocumentFlightPlans: from the end of the
                    // header up to the record length.
                    uint flightPlanLength = flightPlanAircraftBGLInstance.flightPlanRecordLength;

                    int currentIndex = relativeOffset + AIRCRAFT_RECORD_SIZE;
                    int finalIndex = (int)(relativeOffset + flightPlanLength);
                    ushort legSize = this.GetLegSize();

                    // Decoded legs of this record in file order; the pairing below depends on that
                    // order.
                    List<FLIGHTPLAN_LEG> tempFlightPlans = new List<FLIGHTPLAN_LEG>();

                    #region Decode Flight Plan Legs MK2 Mark Two
                    // Each iteration reads one leg at offset and advances by the layout's leg
                    // size.
                    for (int offset = currentIndex; offset < finalIndex; offset += legSize)
                    {
                        FLIGHTPLAN_LEG flightPlanLeg = this.DecodeLeg(offset);
                        tempFlightPlans.Add(flightPlanLeg);
                    }
                    #endregion Decode Flight Plan Legs MK2 Mark Two

                    List<FLIGHT_PLANS> flightPlans = new List<FLIGHT_PLANS>();

                    // At least one leg is expected here, since the first element is indexed
                    // directly. The first leg departs from the last leg's destination, so a
                    // schedule with legs to A, B, C has legs C to A, A to B and B to C.
                    FLIGHT_PLANS currentFlightPlans = this.RegisterAirportFlightPlan( tempFlightPlans[0], tempFlightPlans[tempFlightPlans.Count - 1], airports, GUID, ref schedAircraftData, ref flightPlanAircraftBGLInstance );
                    flightPlans.Add(currentFlightPlans);

                    // Every later leg departs from the destination of the leg just before it.
                    for( int loop = 1; loop < tempFlightPlans.Count; loop++ )
                    {
                        currentFlightPlans = this.RegisterAirportFlightPlan( tempFlightPlans[loop], tempFlightPlans[loop-1], airports, GUID, ref schedAircraftData, ref flightPlanAircraftBGLInstance );
                        flightPlans.Add(currentFlightPlans);
                    }

                    // set id and related ids for the flight plan information.
                    for( int loop = 0; loop < flightPlans.Count; loop++ )
                    {
                        // Links the entries into a ring: next is the following entry's departure
                        // plan id and prev the preceding one's, wrapping at both ends. With three
                        // entries, entry 2's next is entry 0 and entry 0's prev is entry 2; with
                        // one entry both point at itself.
                        uint nextId = 0;
                        uint prevId = 0;

                        // Both neighbour indexes wrap around so the first and last entries are
                        // joined.
                        int loopNext = loop + 1;
                        int loopPrev = loop - 1;
                        if (loopNext == flightPlans.Count)
                            loopNext = 0;
                        if (loopPrev < 0)
                            loopPrev = flightPlans.Count - 1;

                        // The legs form a closed loop, so the last leg refers forward to the first
                        // and the first refers back to the last.
                        if (flightPlans[loopNext].departureFlightPlan != null)
                            nextId = flightPlans[loopNext].departureFlightPlan.id;

                        // The arrival and departure plans of the same leg receive the same next
                        // id.
                        if (flightPlans[loop].arrivalFlightPlan != null)
                            flightPlans[loop].arrivalFlightPlan.nextId = nextId;

                        // If the next entry had no departure plan, nextId stays 0.
                        if (flightPlans[loop].departureFlightPlan != null)
                            flightPlans[loop].departureFlightPlan.nextId = nextId;

                        // and previous id
                        if (flightPlans[loopPrev].departureFlightPlan != null)
                            prevId = flightPlans[loopPrev].departureFlightPlan.id;

                        // The previous id is taken from the preceding entry's departure plan, like
                        // the next id.
                        if (flightPlans[loop].arrivalFlightPlan != null)
                            flightPlans[loop].arrivalFlightPlan.prevId = prevId;

                        if (flightPlans[loop].departureFlightPlan != null)
                            flightPlans[loop].departureFlightPlan.prevId = prevId;
                    } // for flightPlans
                } // else aircraft found
            } // foreach recordOffset


            // The files are written only when their list has entries; otherwise
            // DeleteDocumentation has already removed any older file, so none remains.
            if (this._missingAircraft.Count > 0)
            {
                this.WriteMissingAircraft();
            }

            if (this._missingAirports.Count > 0)
            {
                this.WriteMissingAirports();
            }


        } // AddFlightPlansToAirports


        /// <summary>
        /// Registers the flight plan for a single leg, using the previous leg's destination as the departure airport.
        /// 2 sub flight plans are returned and automatically stored in the airports too.
        /// </summary>
        /// <returns></returns>
        private FLIGHT_PLANS RegisterAirportFlightPlan( FLIGHTPLAN_LEG currentLeg, FLIGHTPLAN_LEG previousLeg,
                Dictionary<string, Airport> airports, 
                string aircraftTitle,
                ref AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg,
                ref OPERATING_AIRCRAFT_BGL aircraftBglData )
        {
            // Adds a placeholder Airport to the caller's dictionary for an unknown destination, so
            // later lookups in this method find it and the code is reported as missing.
            if (!airports.ContainsKey(currentLeg.Destination))
            {
                if (TraceLog.isActive)
                    this.Base_ReportTraceMsg( string.Format( "FlightPlanBglDatabase.RegisterAirportFlightPlan(): arrival airport unknown in flight plan {0}",
                        currentLeg ) );
                this._missingAirports.Add(currentLeg.Destination);
                Airport ap = new Airport(currentLeg.Destination);
                airports.Add(currentLeg.Destination, ap);
            }

            // For a single-leg record the previous leg is the current leg, and the check above has
            // already added the airport, so it is not recorded twice.
            if (!airports.ContainsKey(previousLeg.Destination))
            {
                if (TraceLog.isActive)
                    this.Base_ReportTraceMsg( string.Format( "FlightPlanBglDatabase.RegisterAirportFlightPlan(): departure airport unknown in flight plan {0}",
                        previousLeg ) );
                this._missingAirports.Add(previousLeg.Destination);
                Airport ap = new Airport(previousLeg.Destination);
                airports.Add(previousLeg.Destination, ap);
            }


            // The departure airport of this leg is the previous leg's destination.
            string departAirport = previousLeg.Destination;

            // Stored at the departure airport, this plan records the far end as the leg's
            // destination and carries the leg's times and flight number.
            FlightPlan departureFlightPlan = new FlightPlan(
                                                currentLeg.departureTime, currentLeg.arrivalTime,
                                                currentLeg.Destination,
                                                currentLeg.FlightNumber, aircraftTitle,
                                                ref aircraftCfg, ref aircraftBglData );
            // Must be called before the arrival plan is built, because that plan's AllocateId
            // receives this id.
            departureFlightPlan.AllocateId();


            Airport fromAirport;
            // Both airports were added to the dictionary above if missing, so the lookup finds
            // this key.
            if (airports.TryGetValue(departAirport, out fromAirport))
            {
                // The final true argument marks the plan as a departure from this airport.
                fromAirport.AddFlightPlan(aircraftBglData.registration, departureFlightPlan, true);
            }
            else if ( TraceLog.isActive )
            {
                Base_ReportTraceMsg(String.Format("RegisterAirportFlightPlan: Departure Airport {0} not known in {3} , aircraft {1}, flight plan {2}",
                                    fromAirport, aircraftBglData.registration, departureFlightPlan, FlightSimulator.GetSimulatorName()));
            }

            string currentAirport = currentLeg.Destination;

            // Stored at the arrival airport, this plan records the far end as the departure
            // airport, with the same times and flight number as the departure plan.
            FlightPlan arrivalFlightPlan = new FlightPlan(
                                                currentLeg.departureTime, currentLeg.arrivalTime,
                                                departAirport,
                                                currentLeg.FlightNumber, aircraftTitle,
                                                ref aircraftCfg, ref aircraftBglData );
            // Receives the departure plan's id, which is why the departure plan is allocated
            // first.
            arrivalFlightPlan.AllocateId( departureFlightPlan.id );


            Airport toAirport;
            if (airports.TryGetValue(currentAirport, out toAirport))
            {
                // The final false argument marks the plan as an arrival at this airport.
                toAirport.AddFlightPlan(aircraftBglData.registration, arrivalFlightPlan, false);
            }
            else if ( TraceLog.isActive )
            {
                Base_ReportTraceMsg(String.Format("RegisterAirportFlightPlan: Arrival Airport {0} not known in {3}, aircraft {1}, flight plan {2}",
                                    toAirport, aircraftBglData.registration, arrivalFlightPlan, FlightSimulator.GetSimulatorName()));
            }

            // The pair is returned so the caller can link ids of consecutive legs.
            return new FLIGHT_PLANS( departureFlightPlan, arrivalFlightPlan );
        } //  method RegisterAirportFlightPlan


        /// <summary>
        /// Sends the missing aircraft to file, one per line.
        /// </summary>
        private void WriteMissingAircraft()
        {
            // One line per name, overwriting any earlier file; the finally block closes the writer
            // even if a write throws.
            string missingAircraftPath = string.Format( "{0}.MissingAircraft.txt", this._documentationStem );
            TextWriter missingAircraftWriter = null;
            try
            {
                missingAircraftWriter = new StreamWriter(missingAircraftPath, false, System.Text.Encoding.UTF8);
                foreach (string str in this._missingAircraft)
                {
                    missingAircraftWriter.WriteLine(str);
                }
            } finally {
                if (missingAircraftWriter != null)
                {
                    missingAircraftWriter.Close();
                }
            }
        } // method WriteMissingAircraft
        

        /// <summary>
        /// Sends the missing airports to file.
        /// </summary>
        private void WriteMissingAirports()
        {
            // Written like the missing aircraft file: one code per line, overwriting, closed in
            // finally even if a write throws.
            string missingAirportsPath = string.Format("{0}.MissingAirports.txt", this._documentationStem );
            TextWriter missingAirportsWriter = null;
            try
            {
                missingAirportsWriter = new StreamWriter(missingAirportsPath, false, System.Text.Encoding.UTF8);
                foreach (string str in this._missingAirports)
                {
                    missingAirportsWriter.WriteLine(str);
                }
            } finally {
                if (missingAirportsWriter != null)
                {
                    missingAirportsWriter.Close();
                }
            }
        } // method WriteMissingAirports

    } // class FlightPlanBglDatabase : BglDatabase
} // namespace FSObjects
