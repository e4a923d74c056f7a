/*
 * Offers the runways of whichever airport the user is nearer to, departure or arrival, filtered to
 * those usable for that phase, with a given runway preselected; the title, label and airport
 * lookup all follow the same departure-or-arrival choice.
 */
using System;
using System.Windows.Forms;

using STB.Messages;
using FSObjects;

namespace STB.Board
{
    class UserRunwayDialogue : AirportObjectDialogue
    {
        public UserRunwayDialogue(UserAircraft user, Runway defaultRunway)
        {
            // Decided once, so the title, label, airport and runway filter all agree for the rest
            // of the constructor.
            bool isDeparture = user.IsClosestToDeparture();

            Airport airport;
            FSObjects.CacheManager cacheManager = FSObjects.CacheManager.Instance;
            if (isDeparture)
            {
                Text = "Select a Runway for Departure";

                SelectionLabel.Text = String.Format(
                    "Runway: Departing from {0} ({1})",
                    user.DepartureAirport.description,
                    user.DepartureAirport.icaoCode);
                
                airport = cacheManager.airports.Get(user.DepartureAirport.icaoCode, false);
            }
            else
            {
                Text = "Select a Runway for Arrival";

                SelectionLabel.Text = String.Format(
                    "Runway: Arriving at {0} ({1})",
                    user.ArrivalAirport.description,
                    user.ArrivalAirport.icaoCode);
                
                airport = cacheManager.airports.Get(user.ArrivalAirport.icaoCode, false);
            }

            Runway[] runways = airport.GetAllRunways();

            // With no runway data the user is told so, and the constructor returns early, leaving
            // _isValid unchanged and no runway preselected.
            if (runways == null)
            {
                Language.Dialogue(
                    Language.STRING_KEYS.RUNWAYS_NOT_AVAILABLE,
                    new string[] { airport.ToDescriptiveString() });
                return;
            }

            for (int iter = 0; iter < runways.Length; iter++)
            {
                // Only the closure flag for the current phase is checked: at departure, a runway
                // closed to landing but open to take-off is still listed, and closed-to-landing
                // runways are shown only when arriving.
                if (isDeparture && !runways[iter].isClosedToTakeOff)
                    ObjectList.Items.Add(runways[iter]);
                else if (!isDeparture && !runways[iter].isClosedToLanding)
                    ObjectList.Items.Add(runways[iter]);
            }
            // Preselection happens after the list is filled, so defaultRunway must match one of
            // the added runway objects to show as selected.
            ObjectList.SelectedItem = defaultRunway;

            _isValid = true; // assume good at this stage
        }
    }
}
