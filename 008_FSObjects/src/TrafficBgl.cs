using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using STB.Messages;


namespace FSObjects
{
    /// <summary>
    /// A .BGL containing Traffic Simulation Data.
    /// </summary>
    public class TrafficBgl
    {
        /// <summary>
        /// NOT_BGL is used only for an empty file. OTHER_SCENERY covers any file whose head does
        /// not match the traffic signature.
        /// </summary>
        public enum BGL_TYPE { TRAFFIC, OTHER_SCENERY, NOT_BGL, NO_VALUE }
        public enum TRAFFIC_TYPE { FS9, FSX_P3D, NO_VALUE }
        public enum SIM_TRAFFIC_TYPE { AIRCRAFT, BOATS, NO_VALUE }

        #region Events
        public event CompilationManager.IntEventHandler ReportProgress;
        public event CompilationManager.StringEventHandler ReportTraceMsg;
        public event CompilationManager.StringEventHandler ReportException;
        public event CompilationManager.StringEventHandler SetProgressMessage;
        public event CompilationManager.IntEventHandler ResetProgress;

        private void donothing(string s) { }
        private void donothing(int s) { }
        /// <summary>
        /// Every event gets a no-op subscriber, so raising one never hits a null delegate. This
        /// must run before anything raises an event, which is why the constructor calls it first.
        /// </summary>
        private void ConfigureLocalEventHandlers()
        {
            this.ReportProgress += new CompilationManager.IntEventHandler(donothing);
            this.ReportTraceMsg += new CompilationManager.StringEventHandler(donothing);
            this.ReportException += new CompilationManager.StringEventHandler(donothing);
            this.SetProgressMessage += new CompilationManager.StringEventHandler(donothing);
            this.ResetProgress += new CompilationManager.IntEventHandler(donothing);
        }
        #endregion

        #region BGL identification
        private TRAFFIC_TYPE _trafficType = TRAFFIC_TYPE.NO_VALUE;
        private BGL_TYPE _bglType = BGL_TYPE.NO_VALUE;
        private SIM_TRAFFIC_TYPE _simTrafficType = SIM_TRAFFIC_TYPE.NO_VALUE;
        public TrafficBgl.TRAFFIC_TYPE trafficType { get => _trafficType; }
        public TrafficBgl.BGL_TYPE BglType { get => _bglType; }
        public TrafficBgl.SIM_TRAFFIC_TYPE SimTrafficType { get => _simTrafficType; }
        #endregion

        /// <summary>
        /// Only these bytes, compared one for one with the start of the file, decide between
        /// TRAFFIC and OTHER_SCENERY.
        /// </summary>
        private static byte[] TRAFFIC_FILE_SIGNATURE = new byte[]
        {
            0x01, 0x00,         // Major version
            0x56, 0x9D, 0x98, 0x00,
            0xAA, 0x62, 0x67,   // Achillies string
            0xFF, 0xFF, 0xFF, 0xFF, 0xFF
        };

        private const byte FS9_TRAFFIC_MARKER_OFFSET = 148;
        /// <summary>
        /// The descriptor block begins after the 4-byte count field at this offset. For example, 3
        /// databases give 3 * 20 = 60 bytes, starting at byte 172.
        /// </summary>
        private const byte DATABASE_COUNT_OFFSET = 168;     // Databases in file offset
        private const byte DATABASE_DESCRIPTIOR_SIZE = 20;   // Size of each database descriptor - bytes
        private const string FILE_EXTENSION = ".BGL";

        private BinaryReader _br;
        private string _bglPath;
        
        private Dictionary<BglDatabase.TYPES, BglDatabase.DESCRIPTOR> _databaseDescriptors = new Dictionary<BglDatabase.TYPES, BglDatabase.DESCRIPTOR>();
        private BglDatabase.DESCRIPTOR _fpDatabaseDescriptor, _aircraftDatabaseDescriptor;
        private FlightPlanBglDatabase _flightPlanBglDb = null;
        private AircraftBglDatabase _aircraftBglDb = null;
        public string FilePath { get => _bglPath; }

        public TrafficBgl(string filePath)
        {
            ConfigureLocalEventHandlers();
            _bglPath = filePath;
        }

        /// <summary>
        /// Prepares the class for usage.
        /// </summary>
        public void Initialise()
        {
            if (TraceLog.isActive)
            {
                ReportTraceMsg(String.Format("TrafficBgl.Analyse(): Opening {0}", _bglPath));
            }

            // The reader stays open after Initialise because LoadAirportFlightPlan reads through
            // the same reader, so Initialise must be called first.
            _br = new BinaryReader(File.OpenRead(this._bglPath));
            // An empty file returns here, before the signature test, with BglType NOT_BGL and
            // trafficType left at NO_VALUE.
            if (_br.BaseStream.Length == 0)
            {
                _bglType = BGL_TYPE.NOT_BGL;
                _br.Close();
                if (TraceLog.isActive)
                {
                    ReportTraceMsg(String.Format("TrafficBgl.Analyse(): {0} is zero length.", _bglPath));
                }
                return;
            }

            // A non-traffic file returns without loading descriptors, so trafficType stays
            // NO_VALUE.
            if (! IsATrafficBgl())
            {
                _br.Close();
                return;
            }
            
            // Load the description block that describes the location and structure of the
            // various aircraft and flight plans in the file.
            try
            {
                this.LoadDatabaseDescriptors();
            }
            catch
            {
                _br.Close();
                throw;
            }
            // FS9 is checked first, so a file holding both flight plan types is treated as FS9.
            if (_databaseDescriptors.TryGetValue(BglDatabase.TYPES.FLIGHT_PLANS_FS9, out this._fpDatabaseDescriptor))
            {
                _trafficType = TRAFFIC_TYPE.FS9;
            }
            else if (_databaseDescriptors.TryGetValue(BglDatabase.TYPES.FLIGHT_PLANS_FSX_P3D, out this._fpDatabaseDescriptor))
            {
                _trafficType = TRAFFIC_TYPE.FSX_P3D;
            }
            else
            {
                // A file that passes the signature test but has no flight plan database raises an
                // exception instead of being reclassified.
                _br.Close();
                throw new System.ArgumentException(String.Format("No Flight Plan Database in {0}.", _bglPath));
            }

            if (! _databaseDescriptors.TryGetValue(BglDatabase.TYPES.VEHICLES, out this._aircraftDatabaseDescriptor))
            {
                _br.Close();
                throw new System.ArgumentException(String.Format("No Aircraft Database in {0}.", _bglPath));
            }

            this.AnalyseTrafficBglFile();

            if (TraceLog.isActive)
            {
                ReportTraceMsg(String.Format("TrafficBgl.Analyse(): {0} is a Traffic Bgl, type:{1}, simTrafficType:{2}", _bglPath, _trafficType, _simTrafficType));
            }
        }

        /// <summary>
        /// Regardless of sim version, in addition to FP and AIRCRAFT DBs, any other DBs indicate the BGL is not aircraft traffic
        /// </summary>
        private void AnalyseTrafficBglFile()
        {
            // Only FSX_P3D files are split into boats and aircraft, so FS9 files keep
            // SimTrafficType NO_VALUE.
            if (this._trafficType == TRAFFIC_TYPE.FSX_P3D)
            {
                if (this._databaseDescriptors.Keys.Contains(BglDatabase.TYPES.PORTS))
                {
                    this._simTrafficType = SIM_TRAFFIC_TYPE.BOATS;
                }
                else
                {
                    this._simTrafficType = SIM_TRAFFIC_TYPE.AIRCRAFT;
                }
            }
        }

        /// <summary>
        /// File signature is a magic string at the very start of the file that indicates
        /// a traffic BGL type of file.  This test compares the head of the file with that
        /// magic string.
        /// </summary>
        /// <returns></returns>
        private bool IsATrafficBgl()
        {
            // Read the header of the file and test it to see if it looks like a traffic .BGL
            this._br.BaseStream.Seek(0, SeekOrigin.Begin);
            // ReadBytes returns fewer bytes at end of file, so a short file gets a shorter array,
            // which the length check below catches.
            Byte[] fileSignature = this._br.ReadBytes(DATABASE_COUNT_OFFSET);

            if (fileSignature.Length < TRAFFIC_FILE_SIGNATURE.Length)
            {
                _bglType = BGL_TYPE.OTHER_SCENERY;
                return false;
            }

            for (int i = 0; i < TRAFFIC_FILE_SIGNATURE.Length; ++i)
            {
                if (fileSignature[i] != TRAFFIC_FILE_SIGNATURE[i])
                {
                    _bglType = BGL_TYPE.OTHER_SCENERY;
                    return false;
                }
            }

            _bglType = BGL_TYPE.TRAFFIC;
            return true;
        }

        /// <summary>
        /// Loads the collection of database descriptors.  A BGL file may contain multiple databases,
        /// each of which is described in a descriptor block at the very start of the BGL file.
        /// </summary>
        private void LoadDatabaseDescriptors()
        {
            this._br.BaseStream.Seek(DATABASE_COUNT_OFFSET, SeekOrigin.Begin);

            // This consumes the whole 4-byte count field but uses only its first byte, so dbCount
            // is between 0 and 255.
            byte dbCount = this._br.ReadBytes(4)[0];
            int descriptorBlockSize = dbCount * DATABASE_DESCRIPTIOR_SIZE;

            // If the file ends early, the block comes back short and BitConverter throws once an
            // index runs past it.
            Byte[] descriptorBlock = this._br.ReadBytes(descriptorBlockSize);

            for (int i = 0; i < dbCount; ++i)
            {
                // Each 20-byte descriptor holds start at +0, size at +4, type at +12 and airport
                // count at +16. Bytes +8 to +11 are not read. Descriptor 2 therefore starts at
                // block byte 40.
                int index = i * DATABASE_DESCRIPTIOR_SIZE;
                UInt32 startPosition = BitConverter.ToUInt32(descriptorBlock, index);
                UInt32 size = BitConverter.ToUInt32(descriptorBlock, index + 4);
                // Parsing a numeric string accepts values not named in BglDatabase.TYPES. A
                // repeated type makes Dictionary.Add throw.
                BglDatabase.TYPES type = (BglDatabase.TYPES) Enum.Parse(typeof(BglDatabase.TYPES),(BitConverter.ToInt32(descriptorBlock, index + 12)).ToString() );
                UInt32 airportCount = BitConverter.ToUInt32(descriptorBlock, index + 16);
                _databaseDescriptors.Add(type, new BglDatabase.DESCRIPTOR(startPosition, size, airportCount));
            }
        }

        /// <summary>
        /// Load the flight plans - split out into it's own method so that we can just call the initial - test only -
        /// methods and not have to burn lots of CPU cycles parsing the entire file.
        /// </summary>
        /// <param name="airports"></param>
        public void LoadAirportFlightPlan(Dictionary<string, Airport> airports, AircraftCompiler aircraftCompiler)
        {
            uint lengthOfBgl = (uint) this._br.BaseStream.Length;

            // Aircraft must load first because the flight plan database is constructed with the
            // loaded aircraft database.
            this._aircraftBglDb = new AircraftBglDatabase(this._bglPath, this._br, this._aircraftDatabaseDescriptor);
            // This copies the event's current invocation list, so handlers added to this object
            // later do not reach the database.
            this._aircraftBglDb.SetProgressMessage += this.SetProgressMessage;
            this._aircraftBglDb.ReportException += this.ReportException;
            this._aircraftBglDb.ReportProgress += this.ReportProgress;
            this._aircraftBglDb.ReportTraceMsg += this.ReportTraceMsg;
            this._aircraftBglDb.ResetProgress += this.ResetProgress;
            this._aircraftBglDb.LoadDatabase(lengthOfBgl, _databaseDescriptors);

            this._flightPlanBglDb = new FlightPlanBglDatabase(this._bglPath, this._br, this._fpDatabaseDescriptor, this.trafficType, this._aircraftBglDb, aircraftCompiler);
            this._flightPlanBglDb.SetProgressMessage += SetProgressMessage;
            this._flightPlanBglDb.ReportException += ReportException;
            this._flightPlanBglDb.ReportProgress += ReportProgress;
            this._flightPlanBglDb.ReportTraceMsg += ReportTraceMsg;
            this._flightPlanBglDb.ResetProgress += ResetProgress;
            this._flightPlanBglDb.LoadDatabase(lengthOfBgl, _databaseDescriptors);

            // Schedules are attached to airports only when the flight plan database reports useful
            // content.
            if (this._flightPlanBglDb.ContainsUsefulContent())
            {
                this._flightPlanBglDb.AddFlightPlansToAirports(airports);
            }
            else
            {
                if (TraceLog.isActive)
                {
                    ReportTraceMsg(String.Format("TrafficBGL.LoadFlghtPlans: BGL {0} does not contain any schedules.", _bglPath));
                }
            }

            this._br.Close();
        }
    }
}
