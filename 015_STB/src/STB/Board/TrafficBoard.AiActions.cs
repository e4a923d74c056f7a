/*
 * Handles the board's user commands on AI flights: Approach Now, Depart Now, Chase AI, Follow AI,
 * Return to Base, column resets and Delete AI. The handlers share the selection fields
 * _selectedObjectID and _replacementObjectID, and they branch on object id ranges: ids from 1 to
 * 2999999999 are materialised simulator objects, and ids from 3000000000 upward are board-only
 * entries. Approach Now and Depart Now of a scheduled flight clone the selected row, retime it,
 * register it in _stbAiBroker under the current _stbAiRequestId, increment that id and then ask
 * for a simulator aircraft. Chase and Follow work in two steps: a request goes to the simulator
 * and a callback here (FSChase_SlewState, FSFollow_UserVector, FSFollow_AIVector) carries the
 * action on. _rtbMode records which of these moved the user aircraft, so that ReturnToBase knows
 * how to undo it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using FSObjects;
using static FSObjects.Aircraft;
using static FSObjects.Flights;
using STB.FsRadio;
using STB.Utilities;
using STB.Messages;
using STB.Simulator;
using STB.Ut2Interface;

namespace STB.Board
{
	public abstract partial class TrafficBoard : System.Windows.Forms.Form
	{
		#region ActionHandlers
		/// <summary>
		/// Resolves a request id to the simulator object that the remote side created, and passes
		/// both to FsNewAICreatedByStb. The cast below relies on _ut2Database being a
		/// Ut2RemoteDatabase whenever _fsIsRemote is true.
		/// </summary>
		protected void HandleNewStbdsAi(uint requestId)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> HandleNewStbdsAi() requestId:" + requestId.ToString());
			}

			// With a local simulator nothing is resolved here, so the method returns at once.
			if (!_fsIsRemote)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< HandleNewStbdsAi() Sim is not remote.");
				}
				return;
			}

			Ut2RemoteDatabase remote = (Ut2RemoteDatabase)_ut2Database;
			UInt32 simObjectId = remote.GetStbDsCreatedAiId(requestId);
			// Zero is the remote database's answer for a request id it does not know, so no
			// creation handling follows.
			if (simObjectId == 0)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< HandleNewStbdsAi() RequestId is not recognised.");
				}
				return;
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("HandleNewStbdsAi() simObjectId:" + simObjectId.ToString());
			}

			FsNewAICreatedByStb(requestId, simObjectId);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< HandleNewStbdsAi()");
			}

			return;
		}

		/// <summary>
		/// Clones the selected flight and lets the user choose how far from the arrival airport it
		/// should appear. It retimes the clone so the remaining flight time matches that distance,
		/// registers it with the broker and creates an airborne AI aircraft, either remotely or
		/// from a local XML flight plan.
		/// </summary>
		private void ApproachNow(Object sender, System.EventArgs e)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> ApproachNow: Creating additional arrival flight request " + _stbAiRequestId.ToString()  +
					" based on AI #" + this._selectedObjectID.ToString() + "#.");
			}

			// Object id 0 is the user aircraft, which cannot be cloned.
			if (_selectedObjectID == 0)
			{
				Language.Dialogue("Approach Now: Cannot perform action on user aircraft.");
				return;
			}

			// Find looks the row up by object id. It returns null if the flight left the table
			// after it was selected.
			DataRow selFlightRow = _aiDataTable.Rows.Find(_selectedObjectID);
			if (selFlightRow == null)
			{
				Language.Dialogue("Approach Now: Flight " + _selectedObjectID.ToString() +
					" is no longer listed on the board.");
				return;
			}

			String arrivalIcao = (String)selFlightRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			String departIcao = (String)selFlightRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			// A flight that starts and ends at the same airport is refused here and pointed to
			// Depart Now instead.
			if (arrivalIcao == departIcao)
			{
				String re = "Approach Now cannot be used for AI flights scheduled to depart from and arrive " +
					"at the same airport.  Please use Depart Now instead.";
				MessageBox.Show(this, re, "SuperTrafficBoard", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Information);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< ApproachNow: " + re);
				}
				return;
			}

			Airport arrivalArpt = _cacheManager.airports.Get(arrivalIcao, false);
			Airport departArpt = _cacheManager.airports.Get(departIcao, false);

			// The clone is taken before the dialogue. A cancel returns before the clone is changed
			// or registered with the broker.
			DataRow newFlight = CloneFlight(selFlightRow);

			// The dialogue's FlightPlanner holds the chosen distanceToArrival and the creation
			// position, and both are read further down.
			ApproachNowDialogue FlightPlanDialogue = new ApproachNowDialogue(departArpt, arrivalArpt, _userAircraft.vector);
			FlightPlanDialogue.ShowDialog(this);
			if (!FlightPlanDialogue.okClicked)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< ApproachNow: User Cancel");
				}
				return;
			}

			// Marks the clone as an Approach Now duplicate of the selected object. It has no
			// schedule id and no previous or next UT2 link (-1), and its plan counts as loaded
			// because the planner supplies one.
			InternalData newFlightData = 
				(InternalData)newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
			newFlightData.scheduleId = 0;
			newFlightData.stbOperatedFlight = STB_OPERATED_TYPE.APPROACH_NOW;
			newFlightData.scheduleType = SCHEDULE_TYPE.OTHER;
			newFlightData.scheduleDuplicateOf = this._selectedObjectID;
			newFlightData.flightPlanLoaded = true;
			newFlightData.prevUT2DbId = -1;
			newFlightData.nextUT2DbId = -1;
			RemissionStbOpFlight(0, newFlight, newFlightData);

			StbOperatedFlight stbOpFlight = new StbOperatedFlight(newFlight, _simTime.absoluteTime + 600);
			// The broker entry is keyed by the current _stbAiRequestId. That id is only
			// incremented after the distance check below, so a rejected attempt leaves it free for
			// the next request.
			_stbAiBroker.Add(_stbAiRequestId, stbOpFlight);

			double totalDistance = arrivalArpt.GetDistance(departArpt.latitude, departArpt.longitude);
			// This check runs after the clone is added to the broker. An early return here takes
			// that entry out again, as no aircraft is created for it.
			if (totalDistance < FlightPlanDialogue.FlightPlanner.distanceToArrival)
			{
				_stbAiBroker.Remove(_stbAiRequestId);
				String re = "The requested distance from the arrival airport where " +
					" the Approach Now AI aircraft will be created is larger than the total distance in " +
					"the flight plan.  Please reduce the distance from the airport, noting that it must " +
					"be at least 20nm.  If the flight plan distance is less than 20nm, Approach Now cannot be used " +
					"for the chosen flight.";
				MessageBox.Show(this, re, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< ApproachNow: " + re);
				}
				return;
			}


			UInt32 oldScheduledDeparture = (UInt32)newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
			UInt32 oldScheduledArrival = (UInt32)newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
			UInt32 oldDuration = oldScheduledArrival - oldScheduledDeparture;
			// Example: the old schedule runs from 36000 to 43200 (7200 s), the total distance is
			// 400 and the chosen distance is 100. The ratio is then 0.25, giving 1800 s left to
			// fly. With localDaySeconds at 50000, arrival becomes 51800 local and absoluteTime +
			// 1800 absolute.
			double distanceRatio = FlightPlanDialogue.FlightPlanner.distanceToArrival / totalDistance;
			double newDuration = distanceRatio * oldDuration;
			int newDurationSeconds = (int)Math.Round(newDuration);
			int newScheduledArrival = _simTime.localDaySeconds + newDurationSeconds;
			FsTime.WEEK_CLOCK wknDArr = new FsTime.WEEK_CLOCK(_simTime.localSimDay, newScheduledArrival, _simTime.localSimDay);
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = wknDArr.display;	
			newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = wknDArr.simDays;
			// oldScheduledArrival is reused here to hold the new absolute arrival, and the
			// departure time below is derived from it.
			oldScheduledArrival = (UInt32)(_simTime.absoluteTime + newDurationSeconds);
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = oldScheduledArrival;

			// Departure is set back by the full original duration, so the clone keeps its
			// scheduled length. In the example, 51800 - 7200 gives 44600.
			int newScheduledDeparture = newScheduledArrival - (int)oldDuration;
			FsTime.WEEK_CLOCK wknDDep = new FsTime.WEEK_CLOCK(_simTime.localSimDay, newScheduledDeparture, _simTime.localSimDay);
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = wknDDep.display;
			newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = wknDDep.simDays;
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = oldScheduledArrival - oldDuration;

			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("ApproachNow: Created Request {0}, flight Record {1}",
					_stbAiRequestId, FormatFlightDescription(newFlight)));
			}

			// The request id is captured as an STB_CREATED_AI value before the counter advances.
			// The broker entry and the creation request therefore carry the same number, and the
			// next action gets a fresh one.
			TrafficBoard.STB_CREATED_AI reqId = (TrafficBoard.STB_CREATED_AI)Enum.ToObject(typeof(TrafficBoard.STB_CREATED_AI),
				this._stbAiRequestId);
			_stbAiRequestId++;			
			String atcAircraft = (String)newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
			String flightDBId = (String)newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
			int fsFlightNumber = 0;
			// An empty flight number stays 0. Otherwise Convert.ToInt32 parses the text and throws
			// FormatException if it is not numeric.
			if (!String.IsNullOrEmpty(newFlightData.fsFlightNumber))
			{
				fsFlightNumber = Convert.ToInt32(newFlightData.fsFlightNumber);
			}

			// Note that unlike normal AI generation for arrival/departure between Alt and Dtime-15
			// we do not explicitly set the airline code to be unknown.

			if (this._fsIsRemote)
			{
				// Remotely, a clone of the planner goes to the remote database with the request
				// id. HandleNewStbdsAi later resolves a request id against that same database.
				Ut2RemoteDatabase remote = (Ut2RemoteDatabase)_ut2Database;
				FlightPlannerBase saPlanner = ((FlightPlannerBase)FlightPlanDialogue.FlightPlanner).Clone();
				remote.CreateAirboureAi((uint)reqId, atcAircraft, flightDBId, fsFlightNumber, saPlanner);
			}
			else
			{
				// Locally, the plan is written as an XML file whose path comes from the selected
				// object id. The aircraft is then created at the planner's position using that
				// file.
				String xmlPlanPath = FlightPlanner.FormatFlightPlanPath(_selectedObjectID);
				FlightPlanDialogue.FlightPlanner.CreateXmlPlan(xmlPlanPath);
				CreateAirbourneAI(reqId, atcAircraft, flightDBId, fsFlightNumber, xmlPlanPath,
					FlightPlanDialogue.FlightPlanner.position);
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("< ApproachNow");
			}			
		}

		// This method acts on selected AI aircraft that has already departed as per
		// scheduled time.  To do so, we need to clone the flight and effect the 
		// depart now request on the clone, then add the clone to the board.
		private void DepartScheduledAiNow()
		{
			// The trace text says ApproachNow, but this logs the Depart Now clone of a scheduled
			// flight.
			if (TraceLog.isActive)
			{
				TraceLog.Write("ApproachNow: Creating additional departure flight request " + _stbAiRequestId.ToString() +
					" based on AI #" + this._selectedObjectID.ToString() + "#.");
			}

			DataRow selFlightRow = _aiDataTable.Rows.Find(_selectedObjectID);
			DataRow cloneFlight = CloneFlight(selFlightRow);

			// The clone is tagged as a Depart Now duplicate with no schedule or UT2 links. It
			// starts in "sleep", the state DepartMaterialisedAiNow requires before it will depart
			// a flight.
			InternalData cloneIntData = (InternalData)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
			cloneIntData.stbOperatedFlight = STB_OPERATED_TYPE.DEPART_NOW;
			cloneIntData.fsState = "sleep";
			cloneIntData.scheduleDuplicateOf = this._selectedObjectID;
			cloneIntData.scheduleId = 0;
			cloneIntData.prevUT2DbId = -1;
			cloneIntData.nextUT2DbId = -1;

			RemissionStbOpFlight(0, cloneFlight, cloneIntData);

			String departIcao = (String)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			String arrivalIcao = (String)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			Airport depArpt = _cacheManager.airports.Get(departIcao, false);
			Airport arrArpt = _cacheManager.airports.Get(arrivalIcao, false);
			double totalDistance = arrArpt.GetDistance(depArpt.latitude, depArpt.longitude);

			UInt32 oldScheduledDeparture = (UInt32)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
			UInt32 oldScheduledArrival = (UInt32)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
			UInt32 oldDuration = oldScheduledArrival - oldScheduledDeparture;

			// Departure moves to the current sim time, in absolute, local and day-of-week form.
			FsTime.WEEK_CLOCK wknDDep = new FsTime.WEEK_CLOCK(_simTime.localSimDay, _simTime.localDaySeconds, _simTime.localSimDay);
			cloneFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = _simTime.absoluteTime;
			cloneFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = wknDDep.display;
			cloneFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = _simTime.localSimDay;

			// Local day seconds; it can run past the end of the
			// day, and the week clock then rolls it into the sim day shown.
			int arrivalLocalDaySeconds = _simTime.localDaySeconds + (int)oldDuration;
			// Example: at localDaySeconds 80000, a 14400 s flight gives 94400. That is past the
			// 86400 s in a day, so the week clock shows it on the following sim day.
			FsTime.WEEK_CLOCK wknDArr = new FsTime.WEEK_CLOCK(_simTime.localSimDay, arrivalLocalDaySeconds, _simTime.localSimDay);
			cloneFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = _simTime.absoluteTime + oldDuration;
			cloneFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = wknDArr.display;	
			cloneFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = wknDArr.simDays;

			// The clone is registered under the current request id before that id is captured and
			// incremented. This matches the order used in ApproachNow.
			StbOperatedFlight stbOpFlight = new StbOperatedFlight(cloneFlight, _simTime.absoluteTime + 600);
			_stbAiBroker.Add(_stbAiRequestId, stbOpFlight);

			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("ScheduleDepartNow: Created Request {0}, flight Record {1}",
					_stbAiRequestId, FormatFlightDescription(cloneFlight)));
			}

			TrafficBoard.STB_CREATED_AI reqId = (TrafficBoard.STB_CREATED_AI)Enum.ToObject(typeof(TrafficBoard.STB_CREATED_AI),
				this._stbAiRequestId);
			_stbAiRequestId++;			

			String atcAircraft = (String)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
			String flightDBId = (String)cloneFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
			// Unlike ApproachNow, there is no remote or local branch here: the aircraft is always
			// requested parked at the departure airport.
			CreateFsParkedAi(reqId, atcAircraft, flightDBId, departIcao);
		}

		// This method identifies the complete flight corresponding to an AI aircraft
		// that is being commanded to depart.  In the simpler case where the user
		// has selected an aircraft that started the simulator as departing, we simply
		// return the selected aircraft.  In the more complicated case where the
		// selected aircraft has already been terminated, we return the aircraft
		// that is acting as the aircraft's replacement.
		//
		// Return: true if a flight that should be departed has been identified, else false;
		private bool FindDepartNowAi(ref UInt32 departObjectId, ref DataRow flight)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FindDepartNowAi() _selected:" + _selectedObjectID.ToString() +
					", _replacment:" + _replacementObjectID.ToString() + ".");
			}

			if (_replacementObjectID == 0)                // User has selected an aircraft that has departed scheduled time
			{
				// departObjectId is set before the lookup. On failure the caller still receives
				// the id that was tried.
				departObjectId = _selectedObjectID;
				flight = _aiDataTable.Rows.Find(departObjectId);				
				if (flight == null)
				{
					String[] args = new String[1];
					args[0] = departObjectId.ToString();
					// ID_31254 is shown with the missing id. Other handlers in this file use the
					// same key when a flight is not on the board.
					Language.Dialogue(Language.STRING_KEYS.ID_31254, args);
					if (TraceLog.isActive)
					{
						TraceLog.Write("< FindDepartNowAi() Failed, selected flight does not exist.  Perhaps Sim just deleted it?");
					}
					return false;
				}
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FindDepartNowAi() Complete, found selected flight " + _selectedObjectID.ToString());
				}
				return true;
			}
			else                                          // User has selected an aircraft that was terminated due to another flight.
			{
				departObjectId = _replacementObjectID;	
				flight = _aiDataTable.Rows.Find(departObjectId);

				if (flight == null)			
				{
					String[] args = new String[1];
					args[0] = departObjectId.ToString();
					Language.Dialogue(Language.STRING_KEYS.ID_31254, args);
					if (TraceLog.isActive)
					{
						TraceLog.Write("< FindDepartNowAi() Failed, replacement flight does not exist.  Perhaps Sim just deleted it?");
					}
					return false;
				}

				// Tells the user which replacement flight (departure time, flight number,
				// departure airport) will be departed in place of the selection.
				String[] args2 = new String[3];
				args2[0] = (String)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME];
				args2[1] = (String)flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
				args2[2] = (String)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
				Language.Dialogue(Language.STRING_KEYS.ID_31252, args2);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FindDepartNowAi() Complete, found repacelment flight " + _replacementObjectID.ToString());
				}
				return true;
			}
		}

		// This method creates a Sim AI aircraft based on the probertites of a materislised 
		// AI flight, and causes the aircraft to depart now.
		private void CreateAndLoadAiFlightPlanLocal(UInt32 simObjectId, String departureIcao, String arrivalIcao, UInt16 cruiseAlt)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("> CreateAndLoadAiFlightPlanLocal() simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}",
					simObjectId, departureIcao, arrivalIcao, cruiseAlt.ToString()));
			}

			Airport departAirport, arrivalAirport;
			departAirport = _cacheManager.airports.Get(departureIcao, true);
			arrivalAirport = _cacheManager.airports.Get(arrivalIcao, true);

			// The plan must be written to this path before LoadFsAiFlightPlan is given the same
			// path.
			String xmlPlanPath = FlightPlanner.FormatFlightPlanPath(simObjectId);
			FlightPlanner flightPlanner = new FlightPlanner(departAirport, arrivalAirport, cruiseAlt);
			flightPlanner.CreateXmlPlan(xmlPlanPath);
			LoadFsAiFlightPlan(simObjectId, xmlPlanPath);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< CreateAndLoadAiFlightPlanLocal()");
			}
			return;
		}

		private void CreateAndLoadAiFlightPlanRemote()
		{
		}


		/// <summary>
		/// Chooses where the flight plan is built. Locally it is written and loaded here; remotely
		/// the same four arguments are sent to the remote database, which does the work.
		/// </summary>
		private void CreateAndLoadAiFlightPlan(UInt32 simObjectId, String departureIcao, String arrivalIcao, UInt16 cruiseAlt)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("> TB.createAndLoadAiFlightPlan() simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}",
					simObjectId, departureIcao, arrivalIcao, cruiseAlt.ToString()));
			}

			if (!_fsIsRemote)
			{
				CreateAndLoadAiFlightPlanLocal(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< CreateAndLoadAiFlightPlan(): Local.");
				}				
				return;
			}
			else
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("TB.CreateAndLoadAiFlightPlan() Sending to STB-DS.");
				}				
				Ut2RemoteDatabase remote = (Ut2RemoteDatabase)_ut2Database;
				remote.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< TB.CreateAndLoadAiFlightPlan() Sent to STB-DS.");
				}				
			}
		}

		/// <summary>
		/// Departs an existing simulator object that is still asleep. It builds a plan from the
		/// aircraft's cruise altitude, marks the plan as loaded and sets the object's ATC flight
		/// number and airline.
		/// </summary>
		private void DepartMaterialisedAiNow(UInt32 simObjectId, DataRow flight)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> DepartMaterialisedAiNow() simObjectId:" + simObjectId.ToString());
			}
			String departIcao = (String)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			String arrivalIcao = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

			InternalData flightData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// Any state other than "sleep" means the AI is already active, so the user is told and
			// nothing is sent.
			if (!flightData.fsState.Equals("sleep")) // Only ask for 'departure' if in sleep state.
			{
				String[] args = new String[4];
				args[0] = simObjectId.ToString();
				args[1] = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
				args[2] = departIcao;
				args[3] = arrivalIcao;
				Language.Dialogue(Language.STRING_KEYS.ID_31236, args);
				if (TraceLog.isActive)
				{
					TraceLog.Write("< DepartMaterialisedAiNow() Cannot depart now, AI already active.");
				}
				return;
			}

			// The cruise altitude is looked up by the flight's simulator aircraft name and used
			// for the generated plan.
			UInt16 cruiseAlt = _aircraftDB.GetCruiseAltitude(flightData.fsAircraftName);
			CreateAndLoadAiFlightPlan(simObjectId, departIcao, arrivalIcao, cruiseAlt);
			flightData.flightPlanLoaded = true;
			// The airline name column is passed as the ATC airline, together with the flight
			// number.
			String reqAlt = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
			SetFsAiAtcData(simObjectId, flightData.fsFlightNumber, reqAlt);
			if (TraceLog.isActive)
			{
				TraceLog.Write("< DepartMaterialisedAiNow()");
			}
		}

		/// <summary>
		/// Finds the flight to depart and routes it by object id. Ids from 1 to 2999999999 are
		/// materialised objects that depart directly. Ids from 3000000000 to 3999999999 get a
		/// cloned parked aircraft. Any other id, including 0, ends in a dialogue saying no
		/// replacement exists.
		/// </summary>
		private void DepartNow(Object sender, System.EventArgs e)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> DepartNow (via UI Event)");
			}

			UInt32 departObjectId=0;
			DataRow departFlightRow = null;

			if (!FindDepartNowAi(ref departObjectId, ref departFlightRow))
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< DepartNow() Unable to find the AI aircraft requested by the user.");
				}
				return;
			}

			if ((departObjectId > 0) && (departObjectId <= 2999999999))
			{
				// A StbUserException is rethrown with a Depart Now prefix on its message; other
				// exceptions pass through unchanged.
				try
				{
					DepartMaterialisedAiNow(departObjectId, departFlightRow);
				}
				catch(StbUserException sue)
				{
					throw new StbUserException("Unable to perform Depart Now command due to the following error:\n\n" 
						+ sue.ToString());
				}				
				return;
			}

			if ((departObjectId >= 3000000000) && (departObjectId <= 3999999999))
			{
				// This path works from _selectedObjectID, not from the departObjectId that
				// FindDepartNowAi returned.
				DepartScheduledAiNow();
				return;
			}
				
			String depIcao = (String)departFlightRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			String arrIcao = (String)departFlightRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

			String[] args = new String[5];
			args[0] = departObjectId.ToString();
			args[1] = (String)departFlightRow[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
			args[2] = depIcao;
			args[3] = arrIcao;
			args[4] = FlightSimulator.GetSimulatorName();
			Language.Dialogue(Language.STRING_KEYS.ID_31237, args);
			if (TraceLog.isActive)
			{
				TraceLog.Write("< DepartNow Cannot depart now as the selected flight is terminated and there is no replacement.");
			}
			return;
		}

		/// <summary>
		/// Only asks for the user aircraft's slew state. FSChase_SlewState is the handler here that
		/// takes a slew state and carries the chase on.
		/// </summary>
		private void ChaseAI(Object sender, System.EventArgs e)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("Chase AI: Checking user aircraft slew state."));
			}
			RequestFsUserSlewStateForChaseAi();
		}

		/// <summary>
		/// Continues Chase AI once the slew state is known. A slewing user aircraft is refused;
		/// otherwise the camera switches, the AI vector is requested and _rtbMode becomes
		/// FROM_CHASE_AI.
		/// </summary>
		protected void FSChase_SlewState(bool slewState)
		{
			if (slewState)
			{
				String[] args = new String[1];
				args[0] = FlightSimulator.GetSimulatorName();
				Language.Dialogue(Language.STRING_KEYS.ID_31253, args);
				return;
			}

			UInt32 simObjectId;
			// A replacement object, if there is one, is chased instead of the selected object.
			if (this._replacementObjectID > 0)
			{
				simObjectId = this._replacementObjectID;
			}
			else
			{
				simObjectId = this._selectedObjectID;
			}
			// Only materialised ids below 2999999999 that still have a row on the board can be
			// chased.
			if ((simObjectId > 0) && (simObjectId < 2999999999) && _aiDataTable.Rows.Contains(simObjectId))
			{
				TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.ACTIVATE_COCKPIT_CAMERA, 0);

				// The first move away from base requests the user vector, so there is a position
				// to return to. If a return point is already held, the AI vector is requested
				// straight away.
				if (_rtbMode == RETURN_TO_BASE.NOT_ACTIVE)
				{
					if (TraceLog.isActive)
					{
						TraceLog.Write(String.Format("Chase AI: Obtaining vector for user aircraft for return to base."));
					}
					RequestFsUserVectorForChaseAi();
				}
				else
				{
					if (TraceLog.isActive)
					{
						TraceLog.Write(String.Format("Chase AI: Return to base already set.  Obtaining AI vector."));
					}
					if (_replacementObjectID > 0)
					{
						RequestFsAiChaseVector(this._replacementObjectID);
					}
					else
					{
						RequestFsAiChaseVector(this._selectedObjectID);
					}
				}

				_rtbMode = RETURN_TO_BASE.FROM_CHASE_AI;
				return;
			}

			Language.Dialogue(Language.STRING_KEYS.ID_31254);
		}

		/// <summary>
		/// Cancels the follow subscription only while one is active, so calling it twice is
		/// harmless. _trackedObjectID is left unchanged for the caller to clear.
		/// </summary>
		private void ResetFollowAI()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("Cancelling period vector updates for followed aircraft ID #{0}#", _trackedObjectID));
			}

			if (_followActive)
			{
				CancelFsFollowAiUpdates(_trackedObjectID);
				_followActive = false;
			}
		}

		/// <summary>
		/// Starts following an AI aircraft. It needs crash detection off, and the user aircraft on
		/// the ground unless a follow is already running, in which case this switches target.
		/// </summary>
		private void FollowAI(Object sender, System.EventArgs e)
		{
			if (this._crashDetectionEnabled)
			{
				Language.Dialogue(Language.STRING_KEYS.ID_31490);
				return;
			}

			// An onGround of 0 means airborne. This is allowed only when switching from an
			// existing follow.
			if ((_userAircraft.fsState.onGround == 0) && (_rtbMode != RETURN_TO_BASE.FROM_FOLLOW_AI))
			{
				Language.Dialogue(Language.STRING_KEYS.ID_31511);
				return;
			}

			UInt32 simObjectId;
			if (this._replacementObjectID > 0)
			{
				simObjectId = this._replacementObjectID;
			}
			else
			{
				simObjectId = this._selectedObjectID;
			}

			DataRow flight = _aiDataTable.Rows.Find(simObjectId);
			// Ids of 2999999999 and above are board-only entries with no simulator object, so they
			// cannot be followed.
			if ((simObjectId >= 2999999999) || (flight == null))
			{
				Language.Dialogue(Language.STRING_KEYS.ID_31254);
				return;
			}

			// When switching target, the old subscription is cancelled before _trackedObjectID is
			// overwritten, because ResetFollowAI cancels updates for the current tracked id.
			if (_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(String.Format("Follow AI: Changing follow context.  No longer following object #{0}#.", _trackedObjectID));
				}
				ResetFollowAI();
			}

			_trackedObjectID = simObjectId;
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("Follow AI: Request to follow object #{0}#.  Now changing camera view to followed object.", 
					 _trackedObjectID));
			}

			String[] args = new String[1];
			args[0] = FormatFlightDescription(flight);
			SetIndicatorState(this.UserAircraftInUseLabel, true, Language.GetNLSText(Language.STRING_KEYS.ID_31492, args));
			ViewAI(null, null);

			// On the first follow, the user aircraft is frozen and its position is requested.
			// FSFollow_UserVector then stores that position as the return point and starts the
			// subscription. On a target switch the return point already exists, so the
			// subscription starts directly.
			if (_rtbMode == RETURN_TO_BASE.NOT_ACTIVE)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(String.Format("Follow AI: Obtaining coordinates of user aircraft for return to base."));
				}
				TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ALTITUDE, 1);
				TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ATTITUDE, 1);
				TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_COORDINATES, 1);

				RequestFsUserPositionForFollowAi();
			}
			else
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write(String.Format("Follow AI: Return to base already set.  Subscribing to AI coordinate updates."));
				}
				RequestFollowAiVector(_trackedObjectID, _config.followAIUpdatePeriod);
				_followActive = true;
			}

			_rtbMode = RETURN_TO_BASE.FROM_FOLLOW_AI;
		}

		/// <summary>
		/// Stores the user's return position first, then subscribes to AI position updates for the
		/// tracked object at the configured period.
		/// </summary>
		protected void FSFollow_UserVector(ref WORLD_COORDINATES_ALTITUDE_SPEED userPosition)
		{
			_rtbCoordinates = userPosition;
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("Follow AI: Configured return to base position.  Now subscribing to AI position updates."));
			}
			RequestFollowAiVector(_trackedObjectID, _config.followAIUpdatePeriod);
			_followActive = true;
		}

		protected void FSFollow_AIVector(ref WORLD_COORDINATES_HEADING aiVector)
		{
			// Updates can still arrive after ResetFollowAI, and this check ignores them.
			if (!_followActive)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("FollowAI: AI Position update received, however follow AI is no longer active.");
				}
				return;
			}

			// Reverses the AI heading within 0 to 360. For example, 90 becomes 270 and 200 becomes
			// 20.
			if (aiVector.heading < 180)
			{
				aiVector.heading += 180;
			}
			else
			{
				aiVector.heading -= 180;
			}

			// The new user position is derived from the AI position along the reversed heading at
			// the followAiDistance setting, and it is sent on every update.
			WORLD_COORDINATES newCoordinates = Coordinates.CalculateCoordinates(ref aiVector, _liveSettings.followAiDistance);
			if (TraceLog.isActive)
			{
				TraceLog.Write(String.Format("Follow AI: AI vector H:{0}, Lat:{1}, Long:{2}.", aiVector.heading, aiVector.latitude, aiVector.longitude));
				TraceLog.Write(String.Format("Follow AI: New user position, Lat:{0}, Long:{1}.", newCoordinates.latitude, newCoordinates.longitude));
			}
			SetFsUserCoordinates(newCoordinates);
		}

		/// <summary>
		/// Undoes whichever action _rtbMode records. Follow restores the saved position and
		/// releases the three freezes set to 1 in FollowAI. Chase restores the saved vector and
		/// sends SLEW_ON with 0. Shadow clears the tracked id and turns shadowing off. With no mode
		/// set, only the indicator and cockpit view are reset.
		/// </summary>
		private void ReturnToBase(Object sender, System.EventArgs e)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("Returning user aircraft to base.");
			}

			SetIndicatorState(this.UserAircraftInUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.ID_31494));
			ReturnToCockpitView(null, null);

			switch (_rtbMode)
			{
				case RETURN_TO_BASE.FROM_FOLLOW_AI:
				{
					ResetFollowAI();
					// UInt32.MinValue is 0, so no object is tracked after this.
					_trackedObjectID = UInt32.MinValue;
					SetFsUserCoordsAltSpeed(_rtbCoordinates);
					TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ALTITUDE, 0);
					TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ATTITUDE, 0);
					TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_COORDINATES, 0);
					break;
				}
				case RETURN_TO_BASE.FROM_CHASE_AI:
				{
					SetFsUserComplexVector(_rtbVector);
					TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_ON, 0);
					break;
				}
				case RETURN_TO_BASE.FROM_SHADOW_AI:
				{
					_trackedObjectID = UInt32.MinValue;
					TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SHADOW_AI_OFF, 0);
					break;
				}
			}
			// Every path ends with the mode cleared, so the next Chase or Follow saves a fresh
			// return point.
			_rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
		}

		/// <summary>
		/// Restores the default arrival column layout and applies it to a view that lists arrivals.
		/// The upper view is checked first, so if both views show arrivals only the upper one is
		/// refreshed.
		/// </summary>
		private void ResetArrColumns(Object sender, System.EventArgs e)
		{		
			if (TraceLog.isActive)
			{
				TraceLog.Write("> ResetArrColumns()");
			}

			_liveSettings.SetDefaultColumnDefinitions(VIEW_CONTEXT.ARRIVALS);

			// Since ResetArrColumns can only be invoked on views with arrivals, rehide and reshow
			// the column to that the user can see the visual effect of the reset.
			
			if (this._upperView.listType == VIEW_CONTEXT.ARRIVALS)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("ResetArrColumns(): Resetting arrival columns in upper view.");
				}

				_liveSettings.CopySettingsToView(_upperView);
				ShowArrivalsColumns(_upperView.grid);
			}
			else if (this._lowerView.listType == VIEW_CONTEXT.ARRIVALS)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("ResetArrColumns(): Resetting arrival columns in lower view.");
				}

				_liveSettings.CopySettingsToView(_lowerView);
				ShowArrivalsColumns(_lowerView.grid);
			}
			
			if (TraceLog.isActive)
			{
				TraceLog.Write("< ResetArrColumns()");
			}
		}
		
		/// <summary>
		/// Same as ResetArrColumns, but for departures. The trace texts in both branches name the
		/// upper view.
		/// </summary>
		private void ResetDepColumns(Object sender, System.EventArgs e)
		{			
			if (TraceLog.isActive)
			{
				TraceLog.Write("> ResetDepColumns()");
			}

			_liveSettings.SetDefaultColumnDefinitions(VIEW_CONTEXT.DEPARTURES);
			if (this._upperView.listType == VIEW_CONTEXT.DEPARTURES)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("ResetDepColumns(): Resetting departure columns in upper view.");
				}

				_liveSettings.CopySettingsToView(_upperView);
				ShowDeparturesColumns(_upperView.grid);
			}
			else if (this._lowerView.listType == VIEW_CONTEXT.DEPARTURES)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("ResetDepColumns(): Resetting departure columns in upper view.");
				}

				_liveSettings.CopySettingsToView(_lowerView);
				ShowDeparturesColumns(_lowerView.grid);
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("< ResetDepColumns()");
			}
		}

		/// <summary>
		/// Restores the all-flights defaults, but only the upper view is checked and no column show
		/// call follows the copy.
		/// </summary>
		private void ResetAllFlightsColumns(Object sender, System.EventArgs e)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> ResetAllColumns()");
			}
			_liveSettings.SetDefaultColumnDefinitions(VIEW_CONTEXT.ALL);
			if (this._upperView.listType == VIEW_CONTEXT.ALL)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("ResetAllColumns(): Resetting all flights columns in upper view.");
				}

				_liveSettings.CopySettingsToView(_upperView);	
			}
			if (TraceLog.isActive)
			{
				TraceLog.Write("< ResetAllColumns()");
			}
		}

		/// <summary>
		/// Deletes the selected flight. Materialised ids up to 2999999999 are flagged as deleted by
		/// the user and passed to the DeleteAI overload. Higher ids are board-only and go through
		/// ProcessAIMovementDeletion with the traffic board as requestor. A flight no longer on the
		/// board only produces a dialogue.
		/// </summary>
		private void DeleteAI(Object sender, System.EventArgs e)
		{		
			DataRow flight = _aiDataTable.Rows.Find(_selectedObjectID);
			if (flight != null)
			{
				if (_selectedObjectID <= 2999999999)
				{
					InternalData flightData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
					flightData.deletedByUser = true;
					DeleteAI(_selectedObjectID);
					return;
				}
				else
				{
					ProcessAIMovementDeletion(_selectedObjectID, OBJECT_DELETE_REQUESTOR.TRAFFIC_BOARD);
					return;
				}
			}
			Language.Dialogue(Language.STRING_KEYS.ID_31254);		
		}

		#endregion ActionHandlers
	}
}
