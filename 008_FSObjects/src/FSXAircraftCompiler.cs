using System;

#region Using Directives


using System.IO;
using System.Linq;
using System.Windows.Forms;

using STB.Messages;
using STB.Utilities;
using STB.Simulator;

#endregion

namespace FSObjects
{
	/// <summary>
	/// This class is responsible for searching FSX sim objects folder for BGL schedules and FSX-style aircraft 
	/// configuration data.
	/// </summary>
	public class FSXAircraftCompiler : AircraftCompiler 
	{
		/// <summary>
		/// This member stores the most recent aircraft configuration file containing schedule data.
		/// </summary>
		private string _aircraftFile;


		/// <summary>
		/// A basic no-arg constructor, used by the worker thread.
		/// </summary>
		public FSXAircraftCompiler()
		{
		}


		/// <summary>
		/// This is the main compiling method.
		/// </summary>
		protected override void CompileAircraft()
		{
			//
			//  Check that there is atleast a base install path or return now.
			//
			FileHelper fileHelper = FileHelper.Instance;

			// The trace check comes first so the log string is only built when tracing is on.
			if (TraceLog.isActive)
			{
				Base_ReportTraceMsg("CompileAircraft: FileHelperFactory vended type: " + fileHelper.ToString());
			}

			string basePath = fileHelper.GetSimInstallPath();
			// With no install path, relative AI paths cannot be resolved, so nothing is scanned.
			if (basePath == null)
			{
				Language.Dialogue(string.Format("Cannot determine {0} Installation Path.  BGL traffic schedules are not available in the airports database.", FlightSimulator.GetSimulatorName()));
				return;
			}

			//
			//	Search for the aircraft in the list of SIMOBJECT directories
			//	
			foreach (string simObject in SimConfigFilesFactory.Vend().GetAiPaths())
			{
				// Each AI path is resolved against the base install path inside SearchSimObjects.
				SearchSimObjects(simObject, basePath);
			}
		}//CompileAircraft


		/// <summary>
		/// This method iterates the sub-folders of a given folder to get a list of sim configuration files to analyse.
		/// </summary>
		/// <remarks>
		/// The folder structure in some sim versions has it that individual aircraft folders are inside a manufacturing compay
		/// folder, while in other sim versions aircraft folders are at the top level. FsObjects caters for both.
		/// </remarks>
		/// <param name="folder">
		/// This folder can be a manufacturer folder or an aircraft folder.
		/// </param>
		public void SearchAircraftFolder(string folder)
		{
			if (TraceLog.isActive)
			{
				Base_ReportTraceMsg(string.Format("AircraftCompiler.SearchAircraftFolder(): Scanning Aircraft Folder {0}.", folder));
			}

			//
			// Work out sipping order. sim.cfg tales precedence over all other sim configuration files.
			//		1.	sim.cfg
			//		2.	aircraft.cfg
			//		Terminate search once sim.cfg is found.
			//
			_aircraftFile = string.Format(@"{0}\sim.cfg", folder);


			// sim.cfg wins; aircraft.cfg is read only when there is no sim.cfg, never both.
			if (File.Exists(_aircraftFile))
			{
				SearchAircraftFile();
			}
			else
			{
				_aircraftFile = string.Format(@"{0}\aircraft.cfg", folder);

				if (File.Exists(_aircraftFile))
				{
					SearchAircraftFile();
				}
				else
				{
					// A folder with neither file is logged as a problem and skipped, not treated
					// as an error.
					_problems.WriteLine(string.Format("Could not find cfg file in {0}", folder));

					if (TraceLog.isActive)
					{
						Base_ReportTraceMsg(string.Format("AircraftCompiler.SearchAircraftFolder(): Could not find cfg file in {0}", folder));
					}
				}
			}
		}//SearchAircraftFolder


		/// <summary>
		/// This method processes an aircraft configuration file for schedule information (FLTSIM.* blocks)
		/// </summary>
		/// <remarks>
		/// The sim.cfg/aircraft.cfg sequentially processed, line by line, 
		///		-	extracting ATC_TYPE and ATC_MODEL for the make and model of the aircraft
		///		-	extracting the repaint (TITLE) and operator call sign (ATC_AIRLINES)
		///		-	extracting the fltsim.<nnn> blocks.
		/// </remarks>
		public void SearchAircraftFile()
		{
			if (TraceLog.isActive)
			{
				Base_ReportTraceMsg(string.Format("AircraftCompiler.SearchAircraftFile(): Scanning Aircraft Configuration File {0}.", _aircraftFile));
			}

			// The reader is opened and closed inside the overload, so sr here stays null and this
			// finally block never closes anything.
			StreamReader sr = null;

			try
			{
				SearchAircraftFile(sr);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}

		}//SearchAircraftFile


		/// <summary>
		/// This method processes an aircraft configuration file for schedule information (FLTSIM.* blocks)
		/// </summary>
		/// <remarks>
		/// The sim.cfg/aircraft.cfg sequentially processed, line by line, 
		///		-	extracting ATC_TYPE and ATC_MODEL for the make and model of the aircraft
		///		-	extracting the repaint (TITLE) and operator call sign (ATC_AIRLINES)
		///		-	extracting the fltsim.<nnn> blocks.
		/// </remarks>
		public void SearchAircraftFile(StreamReader sr)
		{
			AircraftCompiler.COLLECTED_AIRCRAFT_DATA aircraftData = new AircraftCompiler.COLLECTED_AIRCRAFT_DATA();
			Boolean inFltsimBlock = false;

			// The passed reader is ignored; this method always opens _aircraftFile itself.
			sr = null;

			try
			{
				sr = new StreamReader(_aircraftFile);

				// Find the ATC_TYPE and ATC_MODEL that use to belong to one another.
				if (!FindMakeModel(sr, out aircraftData.make, out aircraftData.model))
				{
					if (TraceLog.isActive)
					{
						Base_ReportTraceMsg(string.Format("AircraftCompiler.SearchAircraftFile(): Could not find make ({0}) and/or model ({1}) in {2}.", aircraftData.make, aircraftData.model, _aircraftFile));
					}

					_problems.WriteLine(string.Format("Could not find make ({0}) and/or model ({1}) in {2}.", aircraftData.make, aircraftData.model, _aircraftFile));
				}

				// Iterate through every line of the configuration file searching for any sections marked fltsim.
				String line = sr.ReadLine();
				while (line != null)
				{
					//
					//	If a new [FLTSIM] block encounered write any previous block and clear the current block, but leave the
					//	aircraftdata to be extended ready for the new block.
					//
					if (line.StartsWith("[FLTSIM", true, System.Globalization.CultureInfo.CurrentCulture))
					{
						if (inFltsimBlock)
						{
							// Each new FLTSIM header saves the block before it, so back-to-back
							// blocks each give one entry.
							AddToDatabase(ref aircraftData, _aircraftFile);
							// Only the operator fields are cleared; make and model carry on into
							// the next block.
							aircraftData.ClearOperator();
						}
	                    
						inFltsimBlock = true;
					}
					else
					{
						// Any other section header ends the current FLTSIM block.
						if (line.StartsWith("[") && inFltsimBlock)
						{
							// Store and reset for a new schedule
							AddToDatabase(ref aircraftData, _aircraftFile);
							aircraftData.ClearOperator();

							inFltsimBlock = false;
						}
						else
						{
							// Process the FLTSIM block data
							HarvestKeywordValueLine(line, ref aircraftData);
						}
					}

					line = sr.ReadLine();
				}

				//
				//	Write the flights at the cfg file (maybe aircraft.cfg)
				//
				if (inFltsimBlock)
				{
					// The last block in the file has no header after it to trigger its save, so it
					// is saved here.
					AddToDatabase(ref aircraftData, _aircraftFile);
				}
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
		}//SearchAircraftFile


		/// <summary>
		/// This method processes a line as a keyword/value pair if it has the format "KEYWORD=value"
		/// </summary>
		/// <remarks>
		/// Keywords are CaSe InSeNsItIvE. Lines that do not split into exactly one keyword and one value are ignored.
		/// </remarks>
		/// <param name="line">
		/// This parameter conatins the cfg configuration file line to process.
		/// </param>
		/// <param name="data">
		/// This parameter contains a reference to the member of the aircraft configuration file being read.
		/// </param>
		private void HarvestKeywordValueLine(string line, ref AircraftCompiler.COLLECTED_AIRCRAFT_DATA data)
		{
			// A value that itself holds '=' splits into more than two parts and the whole line is
			// ignored.
			string[] pair = line.Split('=');
			
			//
			//	Delimited into xxx = yyyy
			//
			if (pair.Length == 2)
			{
				// Only these keys are gathered; a repeated key in one block keeps its last value.
				switch (pair[0].Trim().ToUpper())
				{
					//
					//	Is the identifying aircraft eg 'Texas Air International Livery'
					//
					case "TITLE":
						data.title = pair[1].Trim();
						break;

					//
					//	The name of the operator of the aircraft eg 'TXT'
					//
					case "ATC_AIRLINE":
						data.callsign = pair[1].Trim();
						break;
					
					//
					//	Is the aircraft manufacturer eg 'Boeing', 'Airbus'
					//
					case "UI_MANUFACTURER":
						data.uiManufacturer = pair[1].Trim();
						break;

					//
					//	Is the aircraft type eg '737', 'A320'
					//
					case "UI_TYPE":
						data.uiType = pair[1].Trim();
						break;

					//
					//	Is the aircraft variant eg 'Extra Cabin', 'MW650'
					//
					case "UI_VARIATION":
						data.uiVariation = pair[1].Trim();
						break;

					default:
						break;
				}
			}
		}//HarvestKeywordValueLine


		/// <summary> 
		/// This method scans a cfg file for ATC_TYPE and ATC_MODEL (which make a unique model reference).
		/// </summary>
		/// <remarks>
		/// The aircraft.cfg holds the value in a line of the format ATC_TYPE=Boeing and ATC_MODEL=737-800.
		/// </remarks>
		/// <param name="sr">
		/// This parameter contains the opened cfg stream.
		/// </param>
		/// <param name="make">
		/// This parameter holds the output ATC_TYPE value.
		/// </param>
		/// <param name="model">
		/// This parameter holds the output ATC_MODEL value.
		/// </param>
		/// <returns>
		/// The method returns true if ATC_TYPE and ATC_MODEL strings are found.
		/// </returns>
		private Boolean FindMakeModel(StreamReader sr, out string make, out string model)
		{
			make = "";
			model = "";

			String line = sr.ReadLine();

			while (line != null)
			{
				string[] aline = line.Split(new char[] { '=' });

				// Split always returns at least one element, so this test always passes.
				if (aline.Length > 0)
				{
					switch (aline[0].Trim().ToUpper())
					{
						case "ATC_TYPE":
							// A bare "ATC_TYPE" with no '=' leaves aline one element long, and
							// aline[1] then throws IndexOutOfRangeException.
							make = aline[1].Trim();
							break;

						case "ATC_MODEL":
							model = aline[1].Trim();
							break;

						default:
							break;
					}
				}
				
				line = sr.ReadLine();
			}

			// Now seek back to start and discard buffer
			sr.BaseStream.Seek(0, SeekOrigin.Begin);
			sr.DiscardBufferedData();

			// The result is true only when both values were found; the last one in the file wins.
			return ((make != "" && model != ""));
		}//FindMakeModel


		/// <summary>
		/// This folder iterates all SimObject base folders listed in exe.xml to search for sim configuration files.
		/// </summary>
		public void SearchSimObjects(string path, string fsInstallPath)
		{
			// These are non-aircraft SimObject folders; Contains and EndsWith compare
			// case-sensitively.
			if (path.Contains(@"GroundVehicles") || path.Contains(@"Boats") || path.Contains(@"Animals") || path.EndsWith(@"Misc") || path.EndsWith(@"Weapons") || path.EndsWith(@"Countermeasures"))
			{
				if (TraceLog.isActive)
				{
					Base_ReportTraceMsg(string.Format("AircraftCompiler.SearchSimObjects(): Skipping SimObject Path {0}.", path));
				}

				return;
			}

			Base_SetProgressMessage(string.Format("Loading aircraft definitions from {0}", path));

            // A path with no drive colon is taken as relative to the install path, which must
            // already end with a separator because none is added here.
            if (!System.Linq.Enumerable.Contains(path, ':'))
            {
				//
				//	A base install folder of "xxxx\" must precede this simObject folder unless it is qualified stand-alone.
				//
				path = string.Format("{0}{1}", fsInstallPath, path);
			}

			// Quotes are trimmed after the prefix is added, so a quoted relative path keeps its
			// opening quote inside the joined string.
			path = path.Trim().Trim('"');

			if (TraceLog.isActive)
			{
				Base_ReportTraceMsg( string.Format("AircraftCompiler.SearchSimObjects(): Scanning SimObject Path {0}.", path) );
			}

			//
			//	Check that this sub-folder exists - if not we cannot scan it.
			//
			if (!Directory.Exists(path))
			{
				string text = string.Format("The following aircraft folder does not exist:\n{0}\n\nAs a result of this error, schedule information have have incorrect aircraft details.", path);
				Base_ReportUserMsg(text);
				return;
			}

			string[] folders = Directory.GetDirectories(path);

			// The progress total is one step per aircraft folder; each call to ReportProgress(-1)
			// moves it on by one.
			Base_ResetProgress(folders.Length);
          
			foreach (string folder in folders)
            {	
				SearchAircraftFolder(folder);
				Base_ReportProgress( -1);
			}         
		}//SearchSimObjects

	}//FSXAircraftCompiler
}
