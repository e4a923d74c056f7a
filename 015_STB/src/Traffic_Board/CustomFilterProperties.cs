/*
 * Holds the user's custom-filter choices in memory: a same-ATC switch, a flight-type switch and
 * four per-type check states, read from the application settings when the object is built. Update
 * copies the current choices out of a CustomFilterDialogue, and the getters hand them to callers
 * such as FilterBuilder.RestrictByFlightType. Save writes all six values back into
 * Properties.Settings.Default. Save itself never calls Settings.Save, so the caller decides when
 * they reach storage.
 */
using System;

namespace Traffic_Board
{
    public class CustomFilterProperties
    {
        /// <summary>
        /// Check states of the four flight-type boxes. RestrictByFlightType adds one OR term for
        /// each true field, and adds no term when all four are false.
        /// </summary>
        public struct FlightTypeStates
        {
            public bool isPaxEnabled;
            public bool isCargoEnabled;
            public bool isMilitaryEnabled;
            public bool isGaEnabled;
        }

        private bool _sameATCEnabled;
        private bool _isFlightTypeEnabled;
        private FlightTypeStates _flightTypes;

        public CustomFilterProperties()
        {
            // A NullReferenceException while reading is caught and ignored, so any field not read
            // by then keeps its default of false.
            try
            {
                // Capital letters for settings (other variables are lowercase.
                _sameATCEnabled = Properties.Settings.Default.CustomFilter_SameATC;
                _isFlightTypeEnabled = Properties.Settings.Default.CustomFilter_FlightType;

                // Assigning through the field changes the stored struct in place; going through a
                // getter would only change a copy.
                _flightTypes.isPaxEnabled = Properties.Settings.Default.CustomFilter_IsPaxEnabled;
                _flightTypes.isCargoEnabled = Properties.Settings.Default.CustomFilter_IsCargoEnabled;
                _flightTypes.isMilitaryEnabled = Properties.Settings.Default.CustomFilter_IsMilitaryEnabled;
                _flightTypes.isGaEnabled = Properties.Settings.Default.CustomFilter_IsGaEnabled;
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Only the in-memory settings object changes here; values set since the last Update are
        /// what get written.
        /// </summary>
        public void Save()
        {
            Properties.Settings.Default.CustomFilter_SameATC = _sameATCEnabled;
            Properties.Settings.Default.CustomFilter_FlightType = _isFlightTypeEnabled;

            Properties.Settings.Default.CustomFilter_IsPaxEnabled = _flightTypes.isPaxEnabled;
            Properties.Settings.Default.CustomFilter_IsCargoEnabled = _flightTypes.isCargoEnabled;
            Properties.Settings.Default.CustomFilter_IsMilitaryEnabled = _flightTypes.isMilitaryEnabled;
            Properties.Settings.Default.CustomFilter_IsGaEnabled = _flightTypes.isGaEnabled;
        }

        /// <summary>
        /// Stores the custom filter options as choosen by the user.
        /// </summary>
        /// <param name="dialogue"></param>
        public void Update(CustomFilterDialogue dialogue)
        {
            // Passed by ref so the dialogue can write straight into this object's stored struct
            // rather than into a copy.
            dialogue.GetFlightTypeChoices(ref _flightTypes);

            _sameATCEnabled = dialogue.GetSameATCFilter();
            _isFlightTypeEnabled = dialogue.GetFlightTypeFilter();
        }

        /// <summary>
        /// Getter method for same ATC filter.
        /// </summary>
        /// <returns></returns>
        public bool GetSameATCEnabled()
        {
            return _sameATCEnabled;
        }

        /// <summary>
        /// Getter method for flight-type filter.
        /// </summary>
        /// <returns></returns>
        public bool GetFlightTypeEnabled()
        {
            return _isFlightTypeEnabled;
        }

        /// <summary>
        /// Getter method for stored individual flight-type filter check box.
        /// </summary>
        /// <returns></returns>
        public FlightTypeStates GetFlightTypes()
        {
            // FlightTypeStates is a struct, so the caller gets a copy; editing it leaves the
            // stored choices unchanged, and Update is the way to change them.
            return _flightTypes;
        }

    }/* CustomFilterProperties */
}/* Traffic_Board */
