/*
 * Keeps the custom traffic filter choices in memory. The constructor loads them from application
 * settings, Update replaces them from a CustomFilterDialogue, Save copies them back into the
 * settings, and the getters expose them; FlightTypeStates is the type
 * FilterBuilder.RestrictByFlightType takes.
 */
using System;

namespace STB.Board
{
	public class CustomFilterProperties
	{
		public CustomFilterProperties()
		{
			// Field initializers run before this body, so after a NullReferenceException the
			// unread values stay false, while reads that succeeded before the throw are kept.
			try
			{
				_sameATCEnabled = Properties.Settings.Default.CustomFilter_SameATC;
				_isFlightTypeEnabled = Properties.Settings.Default.CustomFilter_FlightType;
				_flightTypes.isPaxEnabled = Properties.Settings.Default.CustomFilter_IsPaxEnabled;
				_flightTypes.isCargoEnabled = Properties.Settings.Default.CustomFilter_IsCargoEnabled;
				_flightTypes.isMilitaryEnabled = Properties.Settings.Default.CustomFilter_IsMilitaryEnabled;
				_flightTypes.isGaEnabled = Properties.Settings.Default.CustomFilter_IsGaEnabled;
			}
			catch (NullReferenceException)
			{
				// Do not care, defaults were set during object construction
			}
		}

		private bool _sameATCEnabled = false;
		private bool _isFlightTypeEnabled = false;
		public struct FlightTypeStates
		{
			public bool isPaxEnabled;
			public bool isCargoEnabled;
			public bool isMilitaryEnabled;
			public bool isGaEnabled;
		};
		private FlightTypeStates _flightTypes;

		public void Save()
		{
			Properties.Settings.Default.CustomFilter_SameATC = _sameATCEnabled;
			Properties.Settings.Default.CustomFilter_FlightType = _isFlightTypeEnabled;
			Properties.Settings.Default.CustomFilter_IsPaxEnabled = _flightTypes.isPaxEnabled;
			Properties.Settings.Default.CustomFilter_IsCargoEnabled = _flightTypes.isCargoEnabled;
			Properties.Settings.Default.CustomFilter_IsMilitaryEnabled = _flightTypes.isMilitaryEnabled;
			Properties.Settings.Default.CustomFilter_IsGaEnabled = _flightTypes.isGaEnabled;
		}

		public void Update(CustomFilterDialogue dialogue)
		{
			// Passed by ref so the dialogue fills this struct field in place rather than a copy.
			dialogue.GetFlightTypeChoices(ref _flightTypes);
			_sameATCEnabled = dialogue.GetSameATCFilter();
			_isFlightTypeEnabled = dialogue.GetFlightTypeFilter();
		}

		public bool GetSameATCEnabled()
		{
			return _sameATCEnabled;
		}

		public bool GetFlightTypeEnabled()
		{
			return _isFlightTypeEnabled;
		}

		/// <summary>
		/// FlightTypeStates is a struct, so the caller gets a copy and changing it does not alter
		/// this object.
		/// </summary>
		public FlightTypeStates GetFlightTypes()
		{
			return _flightTypes;
		}
	}
}
