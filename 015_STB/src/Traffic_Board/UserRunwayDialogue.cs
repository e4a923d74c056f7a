/*
 * Builds a runway picker for the airport the user aircraft is closest to, either departure or
 * arrival. Only runways open for that direction are listed, and the caller's default runway is
 * then preselected. The dialogue is marked valid only after the airport's runways are found and
 * listed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Traffic_Board
{
    /// <summary>
    /// Runway dialog box for the TrafficBoard UserAircraft
    /// </summary>
    class UserRunwayDialogue : AirportObjectDialogue
    {
        /// <summary>
        /// List runways for dep or arr depending on where the user is located
        /// </summary>
        /// <param name="user">the user</param>
        public UserRunwayDialogue(UserAircraft user ,FSObjects.Runway defaultRunway)
        {
            // This one test decides the title, the label, the airport and the runway filter below,
            // so all four always refer to the same airport and direction.
            bool departure = user.IsClosestToDeparture();
            FSObjects.Airport airport;
            FSObjects.CacheManager mgr = FSObjects.CacheManager.Instance;

            if (departure)
            {
                this.Text = "Select a Runway for Departure";
                this.SelectionLabel.Text = string.Format("Runway: Departing from {0} ({1})", user.DepartureAirport.description, user.DepartureAirport.icaoCode);
                airport = mgr.airports.Get(user.DepartureAirport.icaoCode, false);
            }
            else
            {
                this.Text = "Select a Runway for Arrival";
                this.SelectionLabel.Text = string.Format("Runway: Arriving at {0} ({1})", user.ArrivalAirport.description, user.ArrivalAirport.icaoCode);
                airport = mgr.airports.Get(user.ArrivalAirport.icaoCode, false);
            }

            FSObjects.Runway[] rwys = airport.GetAllRunways();
            // A null runway array means the airport has no runways; a dialogue is shown and
            // _isValid is never set to true.
            if (rwys == null)
            {
                STB.SharedComponents.Language.Dialogue(STB.SharedComponents.Language.STRING_KEYS.TRAFFICBOARD_DIALOGUE_AIRPORT_NO_RWYS, airport.ToDescriptiveString());
                return;
            }

            for (int i = 0; i < rwys.Length; i++)
            {
                // The filter depends on direction, so a runway closed to takeoff but open to
                // landing appears only for arrivals.
                if (departure && rwys[i].isClosedToTakeOff == false)
                    this.ObjectList.Items.Add(rwys[i]);
                else if (departure == false && rwys[i].isClosedToLanding == false)
                    this.ObjectList.Items.Add(rwys[i]);
            }

            // The selection is set after the list is filled so it can be matched against the
            // runways just added.
            this.ObjectList.SelectedItem = defaultRunway;
            this._isValid = true;
        }
    }
}
