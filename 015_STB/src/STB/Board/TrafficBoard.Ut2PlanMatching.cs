/*
 * Picks the UT2 flight plan (primary, previous or next) that describes an AI aircraft. It does
 * this by comparing the simulator's departure airport, read from column 18 of the incomplete
 * flight row, with the first comma-separated field of each plan's AirportICAO.
 * SelectUt2AirbourneData and SelectUt2OnGroundData handle the airborne and on-ground UT2 cases.
 * Each first checks whether the simulator state is "sleep", then falls back to
 * MatchUt2FlightPlans, which tries the primary plan and then the previous plan. A null result
 * means no plan matched, and it is returned to the caller, usually after a dialogue saying the
 * flight will be listed as '???'. Trace lines mark entry with ">" and exit with "<".
 */
using ExternalSharing;
using FSObjects;
using static FSObjects.Flights;
using STB.Utilities;
using STB.Messages;
using System;
using System.Data;
using STB.Ut2Interface;
using STB.Ut2SqliteApi;

namespace STB.Board
{
    public abstract partial class TrafficBoard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Airborne case: a sleeping aircraft is matched against the primary and then the next
        /// plan, while an active one goes to MatchUt2FlightPlans, which tries the primary and then
        /// the previous plan.
        /// </summary>
        private ExternalSharing.PlaneInfo SelectUt2AirbourneData(uint fsObjectId, DataRow incompleteFlight, InternalData intData, Ut2Interface.Ut2Ai.FlightGroup ut2FlightGroup)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> SelectUt2AirbourneData: FsObjectId #{0}#, ut2FlightGroup: {1}.", fsObjectId, ut2FlightGroup));
            }

            // The direct string cast requires column 18 to hold a string, because a DBNull value
            // would throw InvalidCastException.
            string depAirport= (string)incompleteFlight[18];
            //  flight reported as asleep but ut2 flight plan airborne, shouldn't be possible, but has happened in testing
            if (intData.fsState == "sleep")
            {
                // 16dec13: Seems to happen when aircraft has failed to depart and here air file was not destroyed
                string[] flightPlanDepIcao = ut2FlightGroup.primaryFlightData.AirportICAO.Split(',');
                // Only the first field after Split is compared, ordinally and case-sensitively;
                // for AirportICAO "EGLL,KJFK" the array is ["EGLL","KJFK"] and only "EGLL" must
                // equal depAirport.
                if ( depAirport == flightPlanDepIcao[0])
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Departure has failed to leave, using primary flightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.primaryFlightData)));
                    }
                    return ut2FlightGroup.primaryFlightData;

                }
                // With no next plan there is nothing left to try in the sleep branch, so null is
                // returned at once and no dialogue is shown.
                if(( ut2FlightGroup.nextFlightData == null ) )
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Arrival has landed early, and next flight is not in service.", fsObjectId));
                    }
                    return null;

                }
                // The next plan is only reached when the primary plan's departure field did not
                // match.
                string[] nextFlightPlanDepIcao = ut2FlightGroup.nextFlightData.AirportICAO.Split(',');
                if ( depAirport == nextFlightPlanDepIcao[0] )
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Arrival has landed early, using next flightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.nextFlightData)));
                    }
                    return ut2FlightGroup.nextFlightData;
                }

                // After this dialogue there is no return, so execution falls through to the
                // general match below, which may show a second dialogue if it also fails.
                Language.Dialogue(String.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\n" +
                    "SelectUt2AirbourneData() 1\n" +
                    "Flight is asleep in the simulator and active in UT2, and the UT2 flight plan departure airport does not match the simulator.\n" +
                    "The aircraft state is {1}.\n"+
                    "the simulator departure airport is {2}\n UT2 Plan Collection is {3}.",
                    fsObjectId, intData.fsState, depAirport, ut2FlightGroup));
            }

            // A null from MatchUt2FlightPlans is passed back to the caller unchanged after the
            // dialogue.
            ExternalSharing.PlaneInfo pi = MatchUt2FlightPlans(fsObjectId, depAirport, ut2FlightGroup);
            if(pi == null)
            {
                Language.Dialogue(String.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\n" +
                    "SelectUt2AirbourneData() 2\n" + 
                    "Aircraft State {1}\n" + 
                    "Departure Airport {2}\n"+ 
                    "Plan collection {3}.",
                    fsObjectId, intData.fsState, depAirport, ut2FlightGroup));
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< SelectUt2AirbourneData: Flight #{0}# is active in the simulator and UT2.  Using FlightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(pi)));
            }
            return pi;

        }

        /// <summary>
        /// On-ground case: a sleeping aircraft takes the primary plan without any airport
        /// comparison, and an active one goes to MatchUt2FlightPlans.
        /// </summary>
        private ExternalSharing.PlaneInfo SelectUt2OnGroundData(uint fsObjectId, DataRow incompleteFlight, InternalData intData, Ut2Interface.Ut2Ai.FlightGroup ut2FlightGroup)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> SelectUt2OnGroundData: FsObjectId #{0}#, ut2FlightGroup: {1}.", fsObjectId, ut2FlightGroup));
            }
            // flight and ut2 asleep
            // 16Dec13: test for sleeping aircraft because after an failed departure the aircraft asleep can have become active in the air file
            if (intData.fsState == "sleep")
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< SelectUt2OnGroundData: Flight #{0}# is asleep in both the simulator and UT2.  Using primary flight data {1}",
                        fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.primaryFlightData)));
                }
                // No null check is made on primaryFlightData here, so whatever the group holds is
                // returned.
                return ut2FlightGroup.primaryFlightData;
            }

            // Unlike the airborne path, column 18 is read only after the sleep check, so a
            // sleeping aircraft never has it cast.
            string depAirport= (string)incompleteFlight[18];
            // MatchUt2FlightPlans never considers nextFlightData, so an aircraft whose departure
            // only matches the next plan gets null here.
            ExternalSharing.PlaneInfo pi = MatchUt2FlightPlans(fsObjectId, depAirport, ut2FlightGroup);
            if(pi == null)
            {
                Language.Dialogue(String.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\n" +
                    "SelectUt2OnGroundData()\n" +
                    "Aircraft State {1}\n" +
                    "Departure Airport {2}\n"+ 
                    "Plan collection {3}.",
                    fsObjectId, intData.fsState, depAirport, ut2FlightGroup));
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("< SelectUt2OnGroundData: Flight #{0}# is active in the simulator and on ground in UT2.  Using FlightPlan {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(pi)));
            }
            return pi;

        }

        /// <summary>
        /// The match tries primaryFlightData, then previousFlightData, and returns the first whose
        /// first AirportICAO field equals depAirport, or null otherwise. primaryFlightData must not
        /// be null, because it is dereferenced before any check.
        /// </summary>
        private ExternalSharing.PlaneInfo MatchUt2FlightPlans(uint fsObjectId, string depAirport, Ut2Interface.Ut2Ai.FlightGroup ut2FlightGroup)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(String.Format("> MatchUt2FlightPlans: Flight #{0}#.", fsObjectId));
            }

            string[] primaryFlightPlanDepIcao = ut2FlightGroup.primaryFlightData.AirportICAO.Split(',');
            // A primary match returns before previousFlightData is touched, so a null previous
            // plan does not matter in that case.
            if (depAirport == primaryFlightPlanDepIcao[0])
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< MatchUt2FlightPlans: Using primary flight plan {0} for flight #{1}# as departure airports match.", ut2FlightGroup.primaryFlightData.DBFlightID, fsObjectId));
                }
                return ut2FlightGroup.primaryFlightData;
            }

            // 11May12 have seen condition in testing where previous flight plan is null.
            if(ut2FlightGroup.previousFlightData == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< MatchUt2FlightPlans: Could not match a flight plan for flight #{0}# as previous flight info is null.", fsObjectId));
                }
                return null;
            }
            // This is reached only when previousFlightData is non-null and the primary plan did
            // not match.
            string[] previousFlightPlanDepIcao = ut2FlightGroup.previousFlightData.AirportICAO.Split(',');
            if (depAirport == previousFlightPlanDepIcao[0])
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(String.Format("< MatchUt2FlightPlans: Using previous flight plan {0} for flight #{1}# as departure airports match.", ut2FlightGroup.previousFlightData.DBFlightID, fsObjectId));
                }
                return ut2FlightGroup.previousFlightData;

            }
            // Both candidate plans failed the departure comparison, so the caller receives null
            // and decides how to report it.
            if ( TraceLog.isActive )
            {
                TraceLog.Write(String.Format("< MatchUt2FlightPlans: Could not match a flight plan for flight #{0}# on the basis of departure airports.", fsObjectId));
            }
            return null;
        }
    }
}
