namespace FSObjects
{
	using System.Collections.Generic;			// for Dictionary
	using System.IO;							// for Stream
	using STB.Messages;                         // for TraceLog
	using STB.Utilities;						// for FileHelper

	/// <summary>
	/// A map from normalised upper-case aircraft titles to "make model", persisted as a serialised
	/// dictionary file.
	/// </summary>
	public class AircraftTypeLookup
	{
		#region external / public
		public AircraftTypeLookup()
		{
			_fileHelper = FileHelper.Instance;

			if (TraceLog.isActive)
				TraceLog.Write("AircraftTypeLookup.ctor(): FileHelperFactory vended type " + _fileHelper.ToString());

			// If the file is absent, _lookup stays null until the first Add.
			Load();
		}

		/// <summary>
		/// Attempts to get the aircraft fsType by fsTitle. 
		/// A null is retruned when fsType is not found.
		/// </summary>
		/// <param name="title">A title that may be found in Aircraft.cfg (title= or atc_model=)</param>
		/// <returns>The "make model" of the aircraft</returns>
		public string Get(string title)
		{
            // Before any load or Add, every title misses. A null title throws on ToUpper.
            if (_lookup == null)
                return null;

			title = title.ToUpper();
			string normalisedTitle = NormaliseTitle(title);
			string fsType = null;
			_lookup.TryGetValue(normalisedTitle, out fsType);
			return fsType;
		}

		/// <summary>
		/// Loads the fsType lookup table associating fsTitles and their corresponding "make" + "model". 
		/// </summary>
		public void Load()
		{
			string compiledAircraftTitleFile = _fileHelper.GetStbAppDataFile(MAKE_MODEL_LOOKUP_FILE);
			if (!File.Exists(compiledAircraftTitleFile))
			{
				if(TraceLog.isActive)
					TraceLog.Write("AircraftTypeLookup.Load: SPOT Could not find " + compiledAircraftTitleFile);
				return;
			}

			byte[] serialDb = File.ReadAllBytes(compiledAircraftTitleFile);
			// The file must contain a serialised Dictionary<string, string>, or the cast throws.
			_lookup = (Dictionary<string, string>)FileHelper.Deserialise(serialDb);

			if (TraceLog.isActive)
				TraceLog.Write(string.Format("AircraftTypeLookup.Load: Using {0} entries from file {1}. ", _lookup.Count, compiledAircraftTitleFile));
		}

		public void Save()
		{
			// File.Create overwrites any previous lookup file.
			byte[] serialDb = FileHelper.Serialise(_lookup);
			BinaryWriter bw = new BinaryWriter(File.Create(_fileHelper.GetStbAppDataFile(MAKE_MODEL_LOOKUP_FILE)));
			bw.Write(serialDb);
			bw.Close();
		}
		#endregion

		#region internal / private
		private const string MAKE_MODEL_LOOKUP_FILE = "MakeModelLookup.bin";
		private Dictionary<string, string> _lookup;
		private FileHelper _fileHelper;
		#endregion

		/// <summary>
		/// Truncates the MSFS specific text from paints to ensure that an fsType
		/// can be found for aircraft that are delivered with add-on paints.
		/// </summary>
		/// <param name="title">The MSFS fsTitle of the aircraft (may be an unobtained aircraft)</param>
		/// <returns>The key used to find the fsType</returns>
		private string NormaliseTitle(string title)
		{
			// Override  MSFS2002 "F1UT2\AC*"
			if (title.StartsWith("F1UT2"))
			{
				// Skips the prefix and the character after it, then keeps text up to the first
				// period, or up to the first underscore when there is no period.
				string os = title.Substring(6);
				int truncateAt = os.IndexOf('.');

				// Substitute an underscore if period isn't found
				if (truncateAt == -1)
					truncateAt = os.IndexOf('_');

				// Sanity check
				if (truncateAt == -1)
					return "N/A";
				else
					return os.Substring(0, truncateAt);
			}

			// Override both MSFS2004 and MSFS 2K7 "<xxx>PAINT<xxx>" titles
			if (title.Contains("MYPAINT") || title.Contains("NYPAINT"))
			{
				// Cuts from the two letters before PAINT. For example, "CESSNA MYPAINT1" gives
				// "CESSNA " with its trailing space kept.
				int index = title.IndexOf("PAINT") - 2;
				return title.Substring(0, index);
			}

			return title;
		}

		public void Add(string title, string aircraftType)
		{
			// Add and Get both upper-case and normalise the title, so lookups match regardless of
			// case.
			if (_lookup == null)
			{
				_lookup = new Dictionary<string, string>();
			}
			title = title.ToUpper();
			string normalisedTitle = NormaliseTitle(title);
			_lookup[normalisedTitle] = aircraftType;
		}
	}
}
