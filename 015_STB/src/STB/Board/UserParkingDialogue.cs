/*
 * Fills the base dialogue's list with the parking names of the user's arrival airport, looked up
 * through the shared airport cache, and sorted alphabetically.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using STB.Messages;
using FSObjects;

namespace STB.Board
{
    class UserParkingDialogue : AirportObjectDialogue
    {
        public UserParkingDialogue(UserAircraft user)
        {
            Text = "Select a Parking Position for Arrival";

            SelectionLabel.Text = String.Format(
                "Parking: Arriving at {0} ({1})",
                user.ArrivalAirport.description, 
                user.ArrivalAirport.icaoCode);

            Airport airport;
            FSObjects.CacheManager cacheManager = FSObjects.CacheManager.Instance;
            // The airport is taken from the cache by ICAO code alone; the result is used without a
            // null check.
            airport = cacheManager.airports.Get(user.ArrivalAirport.icaoCode, false);

            Dictionary<string, Parking>.KeyCollection parkingNames = airport.GetAllParking();

            // With no parking data the user is told so, and the constructor returns early, leaving
            // the list empty and _isValid unchanged.
            if (parkingNames == null)
            {
                Language.Dialogue(
                    Language.STRING_KEYS.PARKING_NOT_AVAILABLE,
                    new string[] { airport.ToDescriptiveString() });
                return;
            }

            // The key collection is copied into a list because it cannot be sorted in place; Sort
            // uses the default string comparer, which is culture-sensitive.
            List<String> names = new List<string>();
            foreach (String s in parkingNames)
            {
                names.Add(s);
            }

            names.Sort();

            ObjectList.Items.AddRange(names.ToArray());
            _isValid = true; // assume good at this stage
        }
    }
}
