/*
 * Loads the user-aircraft flight settings from the application settings into a dialog, lets the
 * user edit them, and writes them back when OK passes validation. The constructor fills the
 * controls first, which raises the controls' change events, and only then clears the change flags,
 * so the flags record edits the user made after the form opened. Each CheckedChanged and
 * TextChanged handler sets one of three flags (role, schedule, flight plan), and the owner reads
 * them through the public properties along with OkPressed once the dialog closes. OKButton_Click
 * parses both minute fields, checks user-typed ICAO codes against the airport cache, saves all
 * eight values and then closes.
 */
using System;
using System.Windows.Forms;

using STB;
using STB.SharedComponents;

namespace Traffic_Board
{
    public partial class UserFlightSettings : Form
    {
        #region Interface

        #region Public Properties

        /// <summary>
        /// True once any departure or arrival schedule radio button or minute box has changed after
        /// loading; the owner reads it after the form closes.
        /// </summary>
        public bool ScheduleChanged
        {
            get { return _scheduleChanged; }
        }

        /// <summary>
        /// True once any role radio button has changed after loading.
        /// </summary>
        public bool RoleChanged
        {
            get { return _roleChanged; }
        }

        /// <summary>
        /// True once the airport source or either user-typed ICAO code has changed after loading.
        /// </summary>
        public bool FlightPlanChanged
        {
            get { return _flightPlanChanged; }
        }

        public bool Reset
        {
            get { return _reset; }
        }

        /// <summary>
        /// Set only on the path where OKButton_Click saves the settings; Cancel and the window
        /// close box leave it false.
        /// </summary>
        public bool OkPressed
        {
            get { return _okPressed; }
        }

        #endregion

        public UserFlightSettings()
        {
            InitializeComponent();

            FlightPlannerChoice.Text =
                string.Format(
                    "From {0} Flight Planner.",
                    FlightSimulator.GetSimulatorName());

			// Tooltips are attached before the settings load so they are in place when the form
			// first shows.
			CreateToolTips(); 
			
			// Checking radio buttons and filling text boxes here fires the CheckedChanged and
			// TextChanged handlers, which both enable the dependent boxes and set the change
			// flags.
			LoadFormProperties();
            
			// Cleared after loading so that the events raised while loading are not reported as
			// user edits.
			_scheduleChanged = false;
            _roleChanged = false;
            _reset = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Implementation

        #region Constants
        #endregion
        #region Variables

        /// <summary>
        /// Change flags, each set by an event handler and only read through the public properties.
        /// </summary>
        bool _scheduleChanged;
        bool _roleChanged;
        bool _flightPlanChanged;
		bool _reset;
		bool _okPressed;
		/// <summary>
		/// Handles creation of tooltip popups.
		/// </summary>
		private ToolTip _tips = new ToolTip();

		#endregion

		#region Properties
		#endregion

		#region Functions

		/// <summary>
		/// Each schedule type is loaded before its minute value. Checking DepartureTimeChoice or
		/// FlightTimeChoice is what enables the matching minute box, and the airports type drives
		/// SetAirportState through FlightPlannerChoice_CheckedChanged.
		/// </summary>
		private void LoadFormProperties()
		{
			LoadFlightType();
			LoadDepartureScheduleType();
			LoadDepartureScheduleTime();
			LoadArrivalScheduleType();
			LoadArrivalScheduleTime();
			LoadAirportsType();
			LoadAirports();

			_flightPlanChanged = false;
			_scheduleChanged = false;
			_roleChanged = false;
		}
		
		#region Get/Set Form Controls

		/// <summary>
		/// The role buttons share one GroupBox, so at most one is checked. If none is checked, for
		/// example when a stored role matched no case in SetFlightTypeControl, the result is
		/// NO_VALUE, and OK saves that as the role.
		/// </summary>
		public FSObjects.Aircraft.FLIGHT_TYPE GetFlightType()
		{
			FSObjects.Aircraft.FLIGHT_TYPE flightType = FSObjects.Aircraft.FLIGHT_TYPE.NO_VALUE;
			
			if ( PassengerChoice.Checked )
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.Passenger;
				
			if ( CargoChoice.Checked )
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.Cargo;

			if ( MilitaryChoice.Checked )
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.Military;

			if ( GaChoice.Checked )
                flightType = FSObjects.Aircraft.FLIGHT_TYPE.GeneralAviation;

			return flightType;
		}

		/// <summary>
		/// Checking one radio button in a GroupBox unchecks its siblings. A value outside the four
		/// roles leaves the buttons as they were, which after InitializeComponent means none is
		/// checked.
		/// </summary>
		private void SetFlightTypeControl( FSObjects.Aircraft.FLIGHT_TYPE flightType )
		{
			switch ( flightType )
			{
                case FSObjects.Aircraft.FLIGHT_TYPE.Passenger:
					PassengerChoice.Checked = true;
					break;

				case FSObjects.Aircraft.FLIGHT_TYPE.Cargo:
					CargoChoice.Checked = true;
					break;

				case FSObjects.Aircraft.FLIGHT_TYPE.Military:
					MilitaryChoice.Checked = true;
					break;

				case FSObjects.Aircraft.FLIGHT_TYPE.GeneralAviation:
					GaChoice.Checked = true;
					break;

				default:

					break;		// no update
			}
		}

		/// <summary>
		/// Returns NO_VALUE when neither departure option is checked.
		/// </summary>
		private UserAircraft.DEPARTURE_SCHEDULE_TYPE GetDepartureScheduleTypeControl()
		{
			UserAircraft.DEPARTURE_SCHEDULE_TYPE type = UserAircraft.DEPARTURE_SCHEDULE_TYPE.NO_VALUE;

			if ( StbCalcDepartureChoice.Checked )
				type = UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;

			else if ( DepartureTimeChoice.Checked )
				type = UserAircraft.DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED;

			return type;
		}

		private void SetDepartureScheduleTypeControl( UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule )
		{
			switch ( departureSchedule )
			{
				case UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED:
					StbCalcDepartureChoice.Checked = true;
					break;

				case UserAircraft.DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED:
					DepartureTimeChoice.Checked = true;
					break;

				default:
					break;		// no update
			}
		}

		/// <summary>
		/// USER_SPECIFIED here means the user entered a flight time in minutes rather than a clock
		/// time.
		/// </summary>
		private UserAircraft.ARRIVAL_SCHEDULE_TYPE GetArrivalScheduleTypeControl()
		{
			UserAircraft.ARRIVAL_SCHEDULE_TYPE type = UserAircraft.ARRIVAL_SCHEDULE_TYPE.NO_VALUE;

			if ( StbCalcArrivalChoice.Checked )
				type = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;

			else if ( FlightTimeChoice.Checked )
				type = UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED;

			return type;
		}

		private void SetArrivalScheduleTypeControl( UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalSchedule )
		{
			switch ( arrivalSchedule )
			{
				case UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED:
					StbCalcArrivalChoice.Checked = true;
					break;

				case UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED:
					FlightTimeChoice.Checked = true;
					break;

				default:
					break;		// no update
			}
		}

		/// <summary>
		/// SIM_FLIGHT_PLAN takes the airports from the simulator, USER_SPECIFIED from the two
		/// editable ICAO boxes.
		/// </summary>
		private UserAircraft.AIRPORTS_TYPE GetAirportsTypeControl()
		{
			UserAircraft.AIRPORTS_TYPE type = UserAircraft.AIRPORTS_TYPE.NO_VALUE;

			if ( FlightPlannerChoice.Checked )
				type = UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN;
			
			else if ( UserCodeChoice.Checked )
				type = UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED;

			return type;
		}

		private void SetAirportsTypeControl( UserAircraft.AIRPORTS_TYPE airport )
		{
			switch ( airport )
			{
				case UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN:
					FlightPlannerChoice.Checked = true;
					break;

				case UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED:
					UserCodeChoice.Checked = true;
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Both minute boxes are parsed even while disabled, so a non-numeric value in a box the
		/// user cannot edit still blocks OK. An empty departure box shows the out-of-range message.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			int departureoffset;
			if ( ! int.TryParse(DepartureTime.Text, out departureoffset))
			{
				Language.Dialogue( Language.STRING_KEYS.STATUSSTR_VALUE_OUTOFRANGE);
				return;
			}
			
			uint arrivaloffset;
			// Parsed as unsigned, so "-5" is rejected here with the not-a-number message, though
			// "-5" passes the signed parse of the departure box above.
			if ( ! uint.TryParse(FlightTime.Text, out arrivaloffset))
			{
				Language.Dialogue(Language.STRING_KEYS.STATUSSTR_VALUE_NOTANUMBER);
				return;
			}

			// The ICAO codes are only upper-cased and checked when the user typed them; in
			// flight-planner mode they are saved as they stand.
			if ( UserCodeChoice.Checked )
			{
				// Convert to uppercase since that is how they are cached 
				DepartureIcao.Text = DepartureIcao.Text.ToUpper();
				// Writing the upper-cased text back to the boxes can raise TextChanged and so set
				// _flightPlanChanged.
				ArrivalIcao.Text = ArrivalIcao.Text.ToUpper();

				// Check if the airports exist
				FSObjects.CacheManager cache = FSObjects.CacheManager.Instance;
				// When the airport cache is not loaded, the existence check is skipped and any
				// code is accepted.
				if ( cache.airports != null )
				{
					string[] argv;
					// The departure code is checked first, so when both codes are unknown only the
					// departure one is reported. The dialog stays open so the user can correct it.
					if ( ! cache.airports.InBackingStore(DepartureIcao.Text) )
					{
						argv = new string[] { DepartureIcao.Text, FlightSimulator.GetSimulatorName()};
						Language.Dialogue(Language.STRING_KEYS.STATUSSTR_NO_AIRPORT, argv);
						return;
					}

					if ( ! cache.airports.InBackingStore(ArrivalIcao.Text) )
					{
						argv = new string[] { ArrivalIcao.Text, FlightSimulator.GetSimulatorName() };
						Language.Dialogue(Language.STRING_KEYS.STATUSSTR_NO_AIRPORT, argv);
						return;
					}
				}
			}

            // Copy the user flight controls over to the user airline state
            Traffic_Board.Properties.Settings.Default.User_FlightType = (uint)GetFlightType();
            // The enum values are stored as uint, and the Load methods turn them back with
            // Enum.ToObject.
            Traffic_Board.Properties.Settings.Default.User_DepartureScheduleType = (uint)GetDepartureScheduleTypeControl();
            Traffic_Board.Properties.Settings.Default.User_DepartureScheduleOffset = departureoffset;
            Traffic_Board.Properties.Settings.Default.User_ArrivalScheduleType = (uint)GetArrivalScheduleTypeControl();
            Traffic_Board.Properties.Settings.Default.User_FlightTime = arrivaloffset;
            Traffic_Board.Properties.Settings.Default.User_AirportsType = (uint)GetAirportsTypeControl();
            Traffic_Board.Properties.Settings.Default.User_DepartureAirport = DepartureIcao.Text;
            Traffic_Board.Properties.Settings.Default.User_ArrivalAirport = ArrivalIcao.Text;
			// Persists the values, so they are reloaded the next time the dialog opens.
			Traffic_Board.Properties.Settings.Default.Save();
			_okPressed = true;

			Close();
		}

		#endregion

		#region From User Settings

		/// <summary>
		/// Falls back to Passenger only when reading the setting throws a NullReferenceException.
		/// Other exceptions propagate, though the finally block still applies the value first.
		/// </summary>
		private void LoadFlightType()
		{
            FSObjects.Aircraft.FLIGHT_TYPE type = FSObjects.Aircraft.FLIGHT_TYPE.Passenger;
			
			try
			{
				uint val = Traffic_Board.Properties.Settings.Default.User_FlightType;
				// Enum.ToObject does not check that the value is defined, so a stored number
				// outside the enum passes through and leaves no role checked.
				type = (FSObjects.Aircraft.FLIGHT_TYPE) Enum.ToObject(typeof(FSObjects.Aircraft.FLIGHT_TYPE), val);
			}
			catch(NullReferenceException e)
			{
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadFlighteType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetFlightTypeControl(type);
			}
		}

		private void LoadDepartureScheduleType()
		{
			// The STB-calculated default is used only if reading the setting throws a
			// NullReferenceException.
			UserAircraft.DEPARTURE_SCHEDULE_TYPE type = UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;
			
			try
			{
				uint val = Traffic_Board.Properties.Settings.Default.User_DepartureScheduleType;
				type = (UserAircraft.DEPARTURE_SCHEDULE_TYPE) Enum.ToObject(typeof(UserAircraft.DEPARTURE_SCHEDULE_TYPE), val);
			}
			catch(NullReferenceException e)
			{
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadDepartureScheduleType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetDepartureScheduleTypeControl(type);
			}
		}

		private void LoadDepartureScheduleTime()
		{
			// Zero is shown if reading the offset throws a NullReferenceException.
			int val = 0;
			
			try
			{
				val = Traffic_Board.Properties.Settings.Default.User_DepartureScheduleOffset;
			}
			catch(NullReferenceException e)
			{
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadDepartureScheduleTime(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				// Assigning the text fires DepartureTime_TextChanged; the constructor clears the
				// flag afterwards.
				DepartureTime.Text = val.ToString();
			}
		}

		private void LoadArrivalScheduleType()
		{
			UserAircraft.ARRIVAL_SCHEDULE_TYPE type = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
			
			try
			{
				uint val = Traffic_Board.Properties.Settings.Default.User_ArrivalScheduleType;
				type = (UserAircraft.ARRIVAL_SCHEDULE_TYPE) Enum.ToObject(typeof(UserAircraft.ARRIVAL_SCHEDULE_TYPE), val);
			}
			catch(NullReferenceException e)
			{
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadArrivalScheduleType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetArrivalScheduleTypeControl(type);
			}
		}

		private void LoadArrivalScheduleTime()
		{
			// Zero is shown if reading the flight time throws a NullReferenceException.
			uint val = 0;
			
			try
			{
				val = Traffic_Board.Properties.Settings.Default.User_FlightTime;
			}
			catch(NullReferenceException e)
			{
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadArrivalScheduleTime(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				FlightTime.Text = val.ToString();
			}
		}
		
		private void LoadAirportsType()
		{
			// Loading SIM_FLIGHT_PLAN checks FlightPlannerChoice, whose handler disables the user
			// ICAO boxes. Loading USER_SPECIFIED leaves FlightPlannerChoice unchanged, so the
			// boxes keep their InitializeComponent state.
			UserAircraft.AIRPORTS_TYPE type = UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN;
			
			try
			{
				uint val = Traffic_Board.Properties.Settings.Default.User_AirportsType;
				type = (UserAircraft.AIRPORTS_TYPE) Enum.ToObject(typeof(UserAircraft.AIRPORTS_TYPE), val);
			}
			catch(NullReferenceException e)
			{
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadAirportsType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetAirportsTypeControl(type);
			}
		}

		/// <summary>
		/// Unlike the other loaders, this one has no finally block. On a NullReferenceException
		/// both boxes are cleared instead of keeping a default.
		/// </summary>
		private void LoadAirports()
		{
			try
			{
				DepartureIcao.Text = Traffic_Board.Properties.Settings.Default.User_DepartureAirport;
				ArrivalIcao.Text = Traffic_Board.Properties.Settings.Default.User_ArrivalAirport;
			}
			catch(NullReferenceException e)
			{
				DepartureIcao.Text = null;
				ArrivalIcao.Text = null;
				if (TraceLog.isActive)
					TraceLog.Write(string.Format("LoadAirports(): Exception received from loading windows properties: {0}", e));
			}
		}

		#endregion

		/// <summary>
		/// A radio button raises CheckedChanged both when it becomes checked and when it becomes
		/// unchecked. Selecting "User Specified" therefore also runs this handler and enables the
		/// user ICAO boxes.
		/// </summary>
		private void FlightPlannerChoice_CheckedChanged(object sender, EventArgs e)
		{
			_flightPlanChanged = true;

			if ( FlightPlannerChoice.Checked )
				SetAirportState( false );
			else
				SetAirportState( true );
		}
		
		/// <summary>
		/// true enables the editable ICAO boxes and their labels and disables the flight-plan
		/// labels; false does the opposite. The flight-plan text boxes are never enabled and only
		/// display values from SetFpAirport.
		/// </summary>
		private void SetAirportState(bool state)
		{
			fpDepartureLabel.Enabled = !state;
			fpArrivalLabel.Enabled = !state;

			DepartureIcaoLabel.Enabled = state;
			DepartureIcao.Enabled = state;

			ArrivalIcaoLabel.Enabled = state;
			ArrivalIcao.Enabled = state;
		}
       
		/// <summary>
		/// QuitButton also has DialogResult set to Cancel, and nothing is saved on this path.
		/// </summary>
		private void QuitButton_Click(object sender, EventArgs e)
        {
            Close();
        }        

        /// <summary>
        /// The minute box can only be edited while "Departing in" is chosen; it keeps its text when
        /// disabled, and OK still parses that text.
        /// </summary>
        private void DepartureTimeChoice_CheckedChanged(object sender, EventArgs e)
        {
            DepartureTime.Enabled = DepartureTimeChoice.Checked;

            _scheduleChanged = true;
        }

        /// <summary>
        /// Same rule as the departure box, for the flight time in minutes.
        /// </summary>
        private void FlightTimeChoice_CheckedChanged(object sender, EventArgs e)
        {
            FlightTime.Enabled = FlightTimeChoice.Checked;

            _scheduleChanged = true;
        }

        private void PassengerChoice_CheckedChanged(object sender, EventArgs e)
        {
            _roleChanged = true;
        }

        private void VipChoice_CheckedChanged(object sender, EventArgs e)
        {
            _roleChanged = true;
        }

        private void CargoChoice_CheckedChanged(object sender, EventArgs e)
        {
            _roleChanged = true;
        }

        private void MilitaryChoice_CheckedChanged(object sender, EventArgs e)
        {
            _roleChanged = true;
        }

        private void GaChoice_CheckedChanged(object sender, EventArgs e)
        {
            _roleChanged = true;
        }

        /// <summary>
        /// Only sets the flag; DepartureTimeChoice_CheckedChanged, raised by the same switch,
        /// disables the minute box.
        /// </summary>
        private void StbCalcDepartureChoice_CheckedChanged(object sender, EventArgs e)
        {
            _scheduleChanged = true;
        }

        private void StbCalcArrivalChoice_CheckedChanged(object sender, EventArgs e)
        {
            _scheduleChanged = true;
        }

		private void DepartureTime_TextChanged(object sender, EventArgs e)
		{
			_scheduleChanged = true;
		}

		private void FlightTime_TextChanged(object sender, EventArgs e)
		{
			_scheduleChanged = true;
		}

		/// <summary>
		/// Wired to UserCodeChoice in the designer; it only flags the change, because
		/// FlightPlannerChoice_CheckedChanged already switches the ICAO boxes.
		/// </summary>
		private void DestinationCodeChoice_CheckedChanged(object sender, EventArgs e)
		{
			_flightPlanChanged = true;
		}

		private void DepartureIcao_TextChanged(object sender, EventArgs e)
		{
			_flightPlanChanged = true;
		}

		private void ArrivalIcao_TextChanged(object sender, EventArgs e)
		{
			_flightPlanChanged = true;
		}

		/// <summary>
		/// Shows the departure and arrival ICAO codes from the simulator flight plan held by the
		/// given UserAircraft in the read-only boxes. This does not set _flightPlanChanged, because
		/// those boxes have no change handlers.
		/// </summary>
		public void SetFpAirport(UserAircraft user)
		{
			fpDepartureIcao.Text = user.sim_FlightPlanDepIcao;
			fpArrivalIcao.Text = user.sim_FlightPlanArrIcao;
		}

		#region ToolTip Helpers
		/// <summary>
		/// CreateToolTips
		/// </summary>
		private void CreateToolTips()
		{
			// The role group and its four buttons share one text, so hovering anywhere in the
			// group shows the same hint.
			_tips.SetToolTip(UserRoleGroup, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(PassengerChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(CargoChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(MilitaryChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(GaChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			
			// Ten minutes comes from this tooltip text; no calculation in this form uses it.
			_tips.SetToolTip(StbCalcDepartureChoice, "STB sets the scheduled departure time at 10 minutes from now (Simulator time).");
			_tips.SetToolTip(DepartureTimeChoice, "The user sets the scheduled departure time.");
			_tips.SetToolTip(DepartureTime, "The user sets the scheduled departure time.");
			_tips.SetToolTip(StbCalcArrivalChoice, "STB sets the scheduled arrival time based on your aircraft's cruise speed and current distance from the arrival airport.");
			_tips.SetToolTip(FlightTimeChoice, "The user sets the scheduled arrival time.");
			_tips.SetToolTip(FlightTime, "The user sets the scheduled arrival time.");

			// The airports group, flight-planner choice and user choice share one text; the ICAO
			// boxes get no tooltip.
			_tips.SetToolTip(AirportsControl, "Determines how STB discovers the user's departure and arrival airports.");
			_tips.SetToolTip(FlightPlannerChoice, "Determines how STB discovers the user's departure and arrival airports.");
			_tips.SetToolTip(UserCodeChoice, "Determines how STB discovers the user's departure and arrival airports.");
		}
		#endregion
		#endregion

		

		#endregion
	}
}
