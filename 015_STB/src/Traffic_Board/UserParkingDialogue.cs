/*
 * Builds the arrival parking picker: the arrival airport is looked up in the shared cache, its
 * parking names are sorted and loaded into the inherited list, and the dialogue is marked valid
 * only once that list is filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Traffic_Board
{
    /// <summary>
    /// Parking dialogue for the UserAircraft of TrafficBoard
    /// </summary>
    class UserParkingDialogue : AirportObjectDialogue
    {
        #region Public Methods

        public UserParkingDialogue(UserAircraft user)
        {
            this.Text = "Select a Parking Position for Arrival";
            this.SelectionLabel.Text = string.Format("Parking: Arriving at {0} ({1})", user.ArrivalAirport.description, user.ArrivalAirport.icaoCode);
            FSObjects.Airport airport = FSObjects.CacheManager.Instance.airports.Get(user.ArrivalAirport.icaoCode, false);
            Dictionary<string, FSObjects.Parking>.KeyCollection KColl = airport.GetAllParking();
            // A null key collection means the airport has no parking; the user is told and the
            // constructor returns before _isValid is set to true.
            if (KColl == null)
            {
                STB.SharedComponents.Language.Dialogue(STB.SharedComponents.Language.STRING_KEYS.TRAFFICBOARD_DIALOGUE_AIRPORT_NO_PARKING,
                    airport.ToDescriptiveString());
                return;
            }

            List<string> parkingList = new List<string>();
            foreach (string Key in KColl)
            {
                parkingList.Add(Key);
            }
            // Keys are copied into a list first because the key collection cannot be sorted in
            // place; string order puts "GATE 10" before "GATE 2".
            parkingList.Sort();

            this.ObjectList.Items.AddRange(parkingList.ToArray());
            this._isValid = true;
        }

        #endregion
    }
}
