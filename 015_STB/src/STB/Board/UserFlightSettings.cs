/*
 * A Windows Forms dialog for setting how the user aircraft is treated: its role, whether departure
 * and arrival times are calculated or entered in minutes, and whether the two airports come from
 * the simulator flight plan or are typed in. The constructor builds the controls, loads each saved
 * value from the application Settings into them, and then clears the change flags. Edits made
 * afterwards set those flags through the control handlers. OK validates the minute fields and, for
 * typed airports, the codes, then writes every value back to Settings and saves them. After the
 * dialog closes, the public OkPressed and *Changed properties report what happened.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;

using STB;

namespace STB.Board
{
	/// <summary>
	/// Summary description for UserFlightSettings.
	/// </summary>
	public class UserFlightSettings : System.Windows.Forms.Form
	{
		#region Members
		private ToolTip _tips = new ToolTip();
		private GroupBox UserRoleGroup;
		private RadioButton PassengerChoice;
		private RadioButton MilitaryChoice;
		private RadioButton GaChoice;
		private RadioButton CargoChoice;
		private Button QuitButton;
		private Button OKButton;
		private Label Minutes1;
		private Label label1;
		public TextBox DepartureTime;
		public TextBox FlightTime;
		private GroupBox ArrivalScheduleGroup;
		private RadioButton DepartureTimeChoice;
		private RadioButton StbCalcDepartureChoice;
		private RadioButton StbCalcArrivalChoice;
		private RadioButton FlightTimeChoice;
		private GroupBox DepartureScheduleGroup;
		private GroupBox AirportsControl;
		private RadioButton FlightPlannerChoice;
		public TextBox DepartureIcao;
		private RadioButton UserCodeChoice;
		private Label ArrivalIcaoLabel;
		private Label DepartureIcaoLabel;
		public TextBox ArrivalIcao;
		public TextBox fpArrivalIcao;
		private Label fpArrivalLabel;
		private Label fpDepartureLabel;
		public TextBox fpDepartureIcao;

        /// <summary>
        /// Becomes true after load when any departure or arrival schedule radio button changes or
        /// when either minutes box is edited.
        /// </summary>
        public bool ScheduleChanged
        {
            get { return _scheduleChanged; }
        }
        private bool _scheduleChanged = false;
        
		/// <summary>
		/// Becomes true after load when any of the role radio buttons wired in InitializeComponent
		/// changes state.
		/// </summary>
		public bool RoleChanged
		{
			get { return _roleChanged; }
		}
		private bool _roleChanged = false;

		/// <summary>
		/// Becomes true after load when the airport source changes or either typed code is edited.
		/// This includes the uppercasing that OKButton_Click writes back into the boxes.
		/// </summary>
		public bool FlightPlanChanged
		{
			get { return _flightPlanChanged; }
		}
		private bool _flightPlanChanged = false;

		public bool Reset
		{
			get { return _reset; }
		}
		private bool _reset = false;

		/// <summary>
		/// Set only at the end of OKButton_Click, after validation passes and Settings are saved.
		/// It stays false after Cancel, after closing the window, or after a failed validation.
		/// </summary>
		public bool OkPressed
		{
			get { return _okPressed; }
		}
		private bool _okPressed = false;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		public UserFlightSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // This must follow InitializeComponent, because that call creates the radio button.
            // The call replaces the designer's fixed caption with the name returned by the
            // simulator.
            FlightPlannerChoice.Text = String.Format("From {0} Flight Planner.", STB.Simulator.FlightSimulator.GetSimulatorName());
			// The loaders run after the controls exist. They set Checked and Text values, which
			// fire the change handlers, so LoadFormProperties clears the flags when it finishes.
			CreateToolTips();
            LoadFormProperties();
			_scheduleChanged = false;
			_roleChanged = false;
			_reset = false;
		}
		#endregion

		#region Properties
		#region Control Properties
		/// <summary>
		/// If no role button is checked, for example after an unmatched saved value, the result is
		/// default(FLIGHT_TYPE), the enum's zero value. The buttons share one group box, so at most
		/// one of the checks below applies.
		/// </summary>
		public FSObjects.Aircraft.FLIGHT_TYPE GetFlightType()
		{
			FSObjects.Aircraft.FLIGHT_TYPE flightType = default(FSObjects.Aircraft.FLIGHT_TYPE);
			
			if (PassengerChoice.Checked)
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER;
			if (CargoChoice.Checked)
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.CARGO;
			if(MilitaryChoice.Checked)
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.MILITARY;
			if (GaChoice.Checked)
				flightType = FSObjects.Aircraft.FLIGHT_TYPE.GENERAL;
			
			return flightType;
		}

		private void SetFlightTypeControl( FSObjects.Aircraft.FLIGHT_TYPE flightType )
		{ 
			// Values without a case leave every role button unchecked.
			switch(flightType)
			{
				case FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER:
					PassengerChoice.Checked = true;
					break;
				case FSObjects.Aircraft.FLIGHT_TYPE.CARGO:
					CargoChoice.Checked = true;
					break;
				case FSObjects.Aircraft.FLIGHT_TYPE.MILITARY:
					MilitaryChoice.Checked = true;
					break;
				case FSObjects.Aircraft.FLIGHT_TYPE.GENERAL:
					GaChoice.Checked = true;
					break;
			}
		}

		private UserAircraft.DEPARTURE_SCHEDULE_TYPE GetDepartureScheduleTypeControl()
		{
			// Returns NO_VALUE when neither button is checked, which happens when
			// SetDepartureScheduleTypeControl received a value it does not handle.
			UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.NO_VALUE;
			if (StbCalcDepartureChoice.Checked)
				departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;
			else if (DepartureTimeChoice.Checked)
				departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED;
			return departureSchedule;
		}

		private void SetDepartureScheduleTypeControl( UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule )
		{ 
			// Checking DepartureTimeChoice fires its handler, which enables the minutes box. For
			// STB_CALCULATED the box keeps the disabled state set in the designer.
			switch(departureSchedule)
			{
				case UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED:
					StbCalcDepartureChoice.Checked = true;
					break;
				case UserAircraft.DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED:
					DepartureTimeChoice.Checked = true;
					break;
			}
		}

		/// <summary>
		/// As with departure, this returns NO_VALUE when neither arrival button is checked.
		/// </summary>
		private UserAircraft.ARRIVAL_SCHEDULE_TYPE GetArrivalScheduleTypeControl()
		{
			UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalScheduleType = UserAircraft.ARRIVAL_SCHEDULE_TYPE.NO_VALUE;
			if (StbCalcArrivalChoice.Checked)
				arrivalScheduleType = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
			else if (FlightTimeChoice.Checked)
				arrivalScheduleType = UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED;
			return arrivalScheduleType;
		}
		private void SetArrivalScheduleTypeControl( UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalSchedule )
		{ 
			// Checking FlightTimeChoice fires its handler, which enables the FlightTime box.
			switch(arrivalSchedule)
			{
				case UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED:
					StbCalcArrivalChoice.Checked = true;
					break;
				case UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED:
					FlightTimeChoice.Checked = true;
					break;
			}
		}

		private UserAircraft.AIRPORTS_TYPE GetAirportsTypeControl()
		{
			// Returns NO_VALUE when neither source button is checked.
			UserAircraft.AIRPORTS_TYPE arrivalAirport = UserAircraft.AIRPORTS_TYPE.NO_VALUE;
			if (FlightPlannerChoice.Checked)
				arrivalAirport = UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN;
			else if (UserCodeChoice.Checked)
				arrivalAirport = UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED;
			return arrivalAirport;
		}

		private void SetAirportsTypeControl( UserAircraft.AIRPORTS_TYPE airport )
		{ 
			// For SIM_FLIGHT_PLAN, the change from unchecked fires
			// FlightPlannerChoice_CheckedChanged, which disables the typed-code boxes. For
			// USER_SPECIFIED, FlightPlannerChoice does not change, so the boxes keep their
			// designer state, which is enabled.
			switch(airport)
			{
				case UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN:
					FlightPlannerChoice.Checked = true;
					break;
				case UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED:
					UserCodeChoice.Checked = true;
					break;
			}
		}
		#endregion
		#endregion

		#region Event Handlers

		/// <summary>
		/// Both minute boxes are parsed even when their option is not selected, so bad text in a
		/// disabled box still blocks saving. Each failure shows a message and returns before
		/// anything is written.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			int departureTimeOffset;
			// A signed parse, so "-5" is accepted as a departure offset.
			if (!Int32.TryParse(DepartureTime.Text, out departureTimeOffset))
			{
				Messages.Language.Dialogue(Messages.Language.STRING_KEYS.INVALID_USER_DEPARTURE_IN);
				return;
			}

			uint arrivalOffset;
			// An unsigned parse, so "-5" is rejected here and reported as an invalid flight time.
			if (!UInt32.TryParse(FlightTime.Text, out arrivalOffset))
			{
				Messages.Language.Dialogue(Messages.Language.STRING_KEYS.INVALID_USER_FLIGHT_TIME);
				return;
			}
			
			// Typed codes are uppercased in the boxes first, so both the lookup and the saved
			// value use the uppercase form. If the cache has no airport collection, the codes are
			// saved unchecked.
			if (UserCodeChoice.Checked)
			{
				DepartureIcao.Text = DepartureIcao.Text.ToUpper();
				ArrivalIcao.Text = ArrivalIcao.Text.ToUpper();

				FSObjects.CacheManager cm = FSObjects.CacheManager.Instance;
				if (cm.airports != null)
				{
					if (!cm.airports.InBackingStore(DepartureIcao.Text))
					{
						Messages.Language.Dialogue(Messages.Language.STRING_KEYS.INVALID_USER_AIRPORT, 
							new string[] { DepartureIcao.Text, STB.Simulator.FlightSimulator.GetSimulatorName() });
						return;
					}
					if (!cm.airports.InBackingStore(ArrivalIcao.Text))
					{
						Messages.Language.Dialogue(Messages.Language.STRING_KEYS.INVALID_USER_AIRPORT, 
							new string[] { ArrivalIcao.Text, STB.Simulator.FlightSimulator.GetSimulatorName()});
						return;
					}
				}
			}

			// Enum values are stored as uint. The Load* methods turn them back with Enum.ToObject.
			// Both airport boxes are saved whatever the airport source is.
			STB.Board.Properties.Settings.Default.User_FlightType = (uint)GetFlightType();
			STB.Board.Properties.Settings.Default.User_DepartureScheduleType = (uint)GetDepartureScheduleTypeControl();
			STB.Board.Properties.Settings.Default.User_DepartureScheduleOffset = departureTimeOffset;
			STB.Board.Properties.Settings.Default.User_ArrivalScheduleType = (uint)GetArrivalScheduleTypeControl();
			STB.Board.Properties.Settings.Default.User_FlightTime = arrivalOffset;
			STB.Board.Properties.Settings.Default.User_AirportsType = (uint)GetAirportsTypeControl();
			STB.Board.Properties.Settings.Default.User_DepartureAirport = DepartureIcao.Text;
			STB.Board.Properties.Settings.Default.User_ArrivalAirport = ArrivalIcao.Text;

			// This persists all eight values together. Nothing reaches Settings when a validation
			// step returned early.
			STB.Board.Properties.Settings.Default.Save();

			_okPressed = true;
			Close();
		}

		private void LoadFlightType()
		{
			// This fallback is used only when reading the setting throws a NullReferenceException.
			// Enum.ToObject does not check that the number is a defined member, so an unknown
			// stored number becomes an enum value that matches no case in SetFlightTypeControl.
			FSObjects.Aircraft.FLIGHT_TYPE flightType = FSObjects.Aircraft.FLIGHT_TYPE.PASSENGER;
			try
			{
				uint v = STB.Board.Properties.Settings.Default.User_FlightType;
				flightType = (FSObjects.Aircraft.FLIGHT_TYPE)Enum.ToObject(typeof(FSObjects.Aircraft.FLIGHT_TYPE), v);
			}
			catch(NullReferenceException e)
			{
				// Only NullReferenceException is caught. Any other exception still runs the
				// finally block, which applies the current value, and then propagates out of the
				// constructor.
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(string.Format("LoadFlighteType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				// This runs on every path, so the role buttons always receive either the stored
				// value or the PASSENGER fallback.
				SetFlightTypeControl(flightType); 
			}
		}

		private void LoadDepartureScheduleType()
		{
			// STB_CALCULATED is the fallback if reading the setting throws a
			// NullReferenceException.
			UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;
			try
			{
				uint v = STB.Board.Properties.Settings.Default.User_DepartureScheduleType;
				departureSchedule = (UserAircraft.DEPARTURE_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.DEPARTURE_SCHEDULE_TYPE), v);
			}
			catch(NullReferenceException e)
			{
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(string.Format("LoadDepartureScheduleType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetDepartureScheduleTypeControl(departureSchedule);
			}
		}

		private void LoadDepartureScheduleTime()
		{
			int departureTimeOffset = 0;	// Minutes
			try
			{
				departureTimeOffset = STB.Board.Properties.Settings.Default.User_DepartureScheduleOffset;
			}
			catch(NullReferenceException e)
			{
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(string.Format("LoadDepartureScheduleTime(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				// The text is set even on failure, so the box shows "0" rather than staying empty.
				// This assignment fires DepartureTime_TextChanged.
				DepartureTime.Text = departureTimeOffset.ToString();
			}
		}

		private void LoadArrivalScheduleType()
		{
			// STB_CALCULATED is the fallback when the read throws.
			UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalSchedule = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
			try
			{
				uint v = STB.Board.Properties.Settings.Default.User_ArrivalScheduleType;
				arrivalSchedule = (UserAircraft.ARRIVAL_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.ARRIVAL_SCHEDULE_TYPE), v);
			}
			catch(NullReferenceException e)
			{
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(string.Format("LoadArrivalScheduleType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetArrivalScheduleTypeControl(arrivalSchedule);
			}
		}

		private void LoadArrivalScheduleTime()
		{
			uint arrivalTime = 0;
			try
			{
				arrivalTime = STB.Board.Properties.Settings.Default.User_FlightTime;
			}
			catch(NullReferenceException e)
			{
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(string.Format("LoadArrivalScheduleTime(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				// The text is written from a uint, so it always parses back in OKButton_Click
				// unless the user edits it.
				FlightTime.Text = arrivalTime.ToString();
			}
		}

		private void LoadAirportsType()
		{
			// SIM_FLIGHT_PLAN is the fallback when the read throws.
			UserAircraft.AIRPORTS_TYPE arrivalAirport = UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN;
			try
			{
				uint v = STB.Board.Properties.Settings.Default.User_AirportsType;
				arrivalAirport = (UserAircraft.AIRPORTS_TYPE)Enum.ToObject(typeof(UserAircraft.AIRPORTS_TYPE), v);
			}
			catch(NullReferenceException e)
			{
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(string.Format("LoadAirportsType(): Exception received from loading windows properties: {0}", e));
			}
			finally
			{
				SetAirportsTypeControl(arrivalAirport);
			}
		}

		private void LoadAirports()
		{
			try
			{
				// The airports are loaded after the source type, so the typed codes fill the boxes
				// whether or not the boxes are enabled.
				DepartureIcao.Text = STB.Board.Properties.Settings.Default.User_DepartureAirport;
				ArrivalIcao.Text = STB.Board.Properties.Settings.Default.User_ArrivalAirport;
			}
			catch (NullReferenceException e)
			{
				// Both boxes are cleared, even if the departure assignment had already succeeded
				// before the exception.
				DepartureIcao.Text = null;
				ArrivalIcao.Text = null;
				
				if (Messages.TraceLog.isActive)	// Trace written only when there is an exception
					Messages.TraceLog.Write(String.Format("LoadAirports(): Exception received from loading windows properties: {0}", e));
			}
		}

		/// <summary>
		/// The order matters only for the flag reset at the end: every control write that fires a
		/// handler must come before it.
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
			// Loading checks radio buttons and sets text, which runs the change handlers and sets
			// all three flags. Clearing them here means they reflect only the user's own edits.
			_flightPlanChanged = false;
			_scheduleChanged = false;
			_roleChanged = false;
		}
		#endregion

		#region Methods
		#region Control Event Handlers
		/// <summary>
		/// UserCodeChoice shares this group box, so selecting it unchecks FlightPlannerChoice and
		/// this handler runs as well. That is how the typed-code boxes are enabled when the user
		/// switches to typed codes.
		/// </summary>
		private void FlightPlannerChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_flightPlanChanged = true;
			if (FlightPlannerChoice.Checked) SetAirportState(false); else SetAirportState(true);
		}

		/// <summary>
		/// When state is true, the typed-code labels and boxes are enabled and the flight-plan
		/// labels are disabled; when false, the reverse applies. The flight-plan text boxes are not
		/// touched and keep their disabled state from the designer.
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
		/// Closes without writing Settings, so OkPressed stays false. Any change flags set during
		/// editing keep their values.
		/// </summary>
		private void QuitButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Fires both when this button becomes checked and when it becomes unchecked, so the
		/// minutes box follows the selection either way.
		/// </summary>
		private void DepartureTimeChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			DepartureTime.Enabled = DepartureTimeChoice.Checked;
			_scheduleChanged = true;
		}

		/// <summary>
		/// Follows the same pattern as DepartureTimeChoice: FlightTime is editable only while this
		/// option is selected.
		/// </summary>
		private void FlightTimeChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			FlightTime.Enabled = FlightTimeChoice.Checked;
			_scheduleChanged = true;
		}

		private void PassengerChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_roleChanged = true;
		}

		private void VipChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_roleChanged = true;
		}

		private void CargoChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_roleChanged = true;
		}

		private void MilitaryChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_roleChanged = true;
		}

		private void GaChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_roleChanged = true;
		}
		
		private void StbCalcDepartureChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}
		
		private void StbCalcArrivalChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		private void DepartureTime_TextChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		private void FlightTime_TextChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		/// <summary>
		/// InitializeComponent attaches this handler to UserCodeChoice.
		/// </summary>
		private void DestinationCodeChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_flightPlanChanged = true;
		}

		private void DepartureIcao_TextChanged(object sender, System.EventArgs e)
		{
			_flightPlanChanged = true;
		}

		private void ArrivalIcao_TextChanged(object sender, System.EventArgs e)
		{
			_flightPlanChanged = true;
		}
		#endregion

		/// <summary>
		/// Fills the flight-plan code boxes from the given aircraft's simulator flight plan fields.
		/// These boxes are disabled and are neither loaded from nor saved to Settings.
		/// </summary>
		public void SetFpAirport(UserAircraft user)
		{
			fpDepartureIcao.Text = user.sim_FlightPlanDepIcao;
			fpArrivalIcao.Text = user.sim_FlightPlanArrIcao;
		}
		#endregion

		/// <summary>
		/// Each option in a group gets the same text as its group box, so hovering over any member
		/// shows the group's explanation.
		/// </summary>
		private void CreateToolTips()
		{
			_tips.SetToolTip(this.UserRoleGroup, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(this.PassengerChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(this.CargoChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(this.MilitaryChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			_tips.SetToolTip(this.GaChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");

			_tips.SetToolTip(this.StbCalcDepartureChoice, "STB sets the scheduled departure time at 10 minutes from now (Simulator time).");
			_tips.SetToolTip(this.DepartureTimeChoice, "The user sets the scheduled departure time.");
			_tips.SetToolTip(this.DepartureTime, "The user sets the scheduled departure time.");

			_tips.SetToolTip(this.StbCalcArrivalChoice, "STB sets the scheduled arrival time based on your aircraft's cruise speed and current distance from the arrival airport.");
			_tips.SetToolTip(this.FlightTimeChoice, "The user sets the scheduled arrival time.");
			_tips.SetToolTip(this.FlightTime, "The user sets the scheduled arrival time.");

			_tips.SetToolTip(this.AirportsControl, "Determines how STB discovers the user's departure and arrival airports.");
			_tips.SetToolTip(this.FlightPlannerChoice, "Determines how STB discovers the user's departure and arrival airports.");
			_tips.SetToolTip(this.UserCodeChoice, "Determines how STB discovers the user's departure and arrival airports.");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only when disposing is true. The base class is
			// called in both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFlightSettings));
			this.UserRoleGroup = new System.Windows.Forms.GroupBox();
			this.PassengerChoice = new System.Windows.Forms.RadioButton();
			this.MilitaryChoice = new System.Windows.Forms.RadioButton();
			this.GaChoice = new System.Windows.Forms.RadioButton();
			this.CargoChoice = new System.Windows.Forms.RadioButton();
			this.QuitButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.DepartureTime = new System.Windows.Forms.TextBox();
			this.Minutes1 = new System.Windows.Forms.Label();
			this.FlightTime = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ArrivalScheduleGroup = new System.Windows.Forms.GroupBox();
			this.StbCalcArrivalChoice = new System.Windows.Forms.RadioButton();
			this.FlightTimeChoice = new System.Windows.Forms.RadioButton();
			this.DepartureTimeChoice = new System.Windows.Forms.RadioButton();
			this.StbCalcDepartureChoice = new System.Windows.Forms.RadioButton();
			this.DepartureScheduleGroup = new System.Windows.Forms.GroupBox();
			this.AirportsControl = new System.Windows.Forms.GroupBox();
			this.fpArrivalIcao = new System.Windows.Forms.TextBox();
			this.fpArrivalLabel = new System.Windows.Forms.Label();
			this.fpDepartureLabel = new System.Windows.Forms.Label();
			this.fpDepartureIcao = new System.Windows.Forms.TextBox();
			this.ArrivalIcao = new System.Windows.Forms.TextBox();
			this.ArrivalIcaoLabel = new System.Windows.Forms.Label();
			this.DepartureIcaoLabel = new System.Windows.Forms.Label();
			this.DepartureIcao = new System.Windows.Forms.TextBox();
			this.FlightPlannerChoice = new System.Windows.Forms.RadioButton();
			this.UserCodeChoice = new System.Windows.Forms.RadioButton();
			this.UserRoleGroup.SuspendLayout();
			this.ArrivalScheduleGroup.SuspendLayout();
			this.DepartureScheduleGroup.SuspendLayout();
			this.AirportsControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// UserRoleGroup
			// 
			this.UserRoleGroup.Controls.Add(this.PassengerChoice);
			this.UserRoleGroup.Controls.Add(this.MilitaryChoice);
			this.UserRoleGroup.Controls.Add(this.GaChoice);
			this.UserRoleGroup.Controls.Add(this.CargoChoice);
			this.UserRoleGroup.Location = new System.Drawing.Point(12, 12);
			this.UserRoleGroup.Name = "UserRoleGroup";
			this.UserRoleGroup.Size = new System.Drawing.Size(183, 117);
			this.UserRoleGroup.TabIndex = 96;
			this.UserRoleGroup.TabStop = false;
			this.UserRoleGroup.Text = "User Aircraft Role";
			// 
			// PassengerChoice
			// 
			this.PassengerChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PassengerChoice.Location = new System.Drawing.Point(6, 19);
			this.PassengerChoice.Name = "PassengerChoice";
			this.PassengerChoice.Size = new System.Drawing.Size(124, 17);
			this.PassengerChoice.TabIndex = 97;
			this.PassengerChoice.Text = "Passenger";
			this.PassengerChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.PassengerChoice.UseVisualStyleBackColor = true;
			this.PassengerChoice.CheckedChanged += new System.EventHandler(this.PassengerChoice_CheckedChanged);
			// 
			// MilitaryChoice
			// 
			this.MilitaryChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MilitaryChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.MilitaryChoice.Location = new System.Drawing.Point(6, 63);
			this.MilitaryChoice.Name = "MilitaryChoice";
			this.MilitaryChoice.Size = new System.Drawing.Size(124, 17);
			this.MilitaryChoice.TabIndex = 99;
			this.MilitaryChoice.Text = "Military";
			this.MilitaryChoice.UseVisualStyleBackColor = true;
			this.MilitaryChoice.CheckedChanged += new System.EventHandler(this.MilitaryChoice_CheckedChanged);
			// 
			// GaChoice
			// 
			this.GaChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GaChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.GaChoice.Location = new System.Drawing.Point(6, 86);
			this.GaChoice.Name = "GaChoice";
			this.GaChoice.Size = new System.Drawing.Size(124, 17);
			this.GaChoice.TabIndex = 100;
			this.GaChoice.Text = "General Aviation";
			this.GaChoice.UseVisualStyleBackColor = true;
			this.GaChoice.CheckedChanged += new System.EventHandler(this.GaChoice_CheckedChanged);
			// 
			// CargoChoice
			// 
			this.CargoChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CargoChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.CargoChoice.Location = new System.Drawing.Point(6, 42);
			this.CargoChoice.Name = "CargoChoice";
			this.CargoChoice.Size = new System.Drawing.Size(124, 17);
			this.CargoChoice.TabIndex = 98;
			this.CargoChoice.Text = "Cargo";
			this.CargoChoice.UseVisualStyleBackColor = true;
			this.CargoChoice.CheckedChanged += new System.EventHandler(this.CargoChoice_CheckedChanged);
			// 
			// QuitButton
			// 
			this.QuitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.QuitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.QuitButton.Location = new System.Drawing.Point(647, 206);
			this.QuitButton.Name = "QuitButton";
			this.QuitButton.Size = new System.Drawing.Size(75, 23);
			this.QuitButton.TabIndex = 98;
			this.QuitButton.Text = "Cancel";
			this.QuitButton.UseVisualStyleBackColor = true;
			this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(566, 206);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 97;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// DepartureTime
			// 
			this.DepartureTime.Enabled = false;
			this.DepartureTime.Location = new System.Drawing.Point(90, 40);
			this.DepartureTime.Name = "DepartureTime";
			this.DepartureTime.Size = new System.Drawing.Size(37, 20);
			this.DepartureTime.TabIndex = 100;
			this.DepartureTime.TextChanged += new System.EventHandler(this.DepartureTime_TextChanged);
			// 
			// Minutes1
			// 
			this.Minutes1.AutoSize = true;
			this.Minutes1.Location = new System.Drawing.Point(133, 43);
			this.Minutes1.Name = "Minutes1";
			this.Minutes1.Size = new System.Drawing.Size(44, 13);
			this.Minutes1.TabIndex = 101;
			this.Minutes1.Text = "Minutes";
			// 
			// FlightTime
			// 
			this.FlightTime.Enabled = false;
			this.FlightTime.Location = new System.Drawing.Point(136, 41);
			this.FlightTime.Name = "FlightTime";
			this.FlightTime.Size = new System.Drawing.Size(41, 20);
			this.FlightTime.TabIndex = 103;
			this.FlightTime.TextChanged += new System.EventHandler(this.FlightTime_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(183, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 104;
			this.label1.Text = "Minutes";
			// 
			// ArrivalScheduleGroup
			// 
			this.ArrivalScheduleGroup.Controls.Add(this.FlightTime);
			this.ArrivalScheduleGroup.Controls.Add(this.StbCalcArrivalChoice);
			this.ArrivalScheduleGroup.Controls.Add(this.label1);
			this.ArrivalScheduleGroup.Controls.Add(this.FlightTimeChoice);
			this.ArrivalScheduleGroup.Location = new System.Drawing.Point(234, 122);
			this.ArrivalScheduleGroup.Name = "ArrivalScheduleGroup";
			this.ArrivalScheduleGroup.Size = new System.Drawing.Size(231, 70);
			this.ArrivalScheduleGroup.TabIndex = 102;
			this.ArrivalScheduleGroup.TabStop = false;
			this.ArrivalScheduleGroup.Text = "Arrival Schedule";
			// 
			// StbCalcArrivalChoice
			// 
			this.StbCalcArrivalChoice.Location = new System.Drawing.Point(6, 19);
			this.StbCalcArrivalChoice.Name = "StbCalcArrivalChoice";
			this.StbCalcArrivalChoice.Size = new System.Drawing.Size(184, 17);
			this.StbCalcArrivalChoice.TabIndex = 107;
			this.StbCalcArrivalChoice.Text = "STB Calculates Arrival Time";
			this.StbCalcArrivalChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.StbCalcArrivalChoice.UseVisualStyleBackColor = true;
			this.StbCalcArrivalChoice.CheckedChanged += new System.EventHandler(this.StbCalcArrivalChoice_CheckedChanged);
			// 
			// FlightTimeChoice
			// 
			this.FlightTimeChoice.Location = new System.Drawing.Point(6, 42);
			this.FlightTimeChoice.Name = "FlightTimeChoice";
			this.FlightTimeChoice.Size = new System.Drawing.Size(171, 17);
			this.FlightTimeChoice.TabIndex = 106;
			this.FlightTimeChoice.Text = "Flight Time Remaining";
			this.FlightTimeChoice.UseVisualStyleBackColor = true;
			this.FlightTimeChoice.CheckedChanged += new System.EventHandler(this.FlightTimeChoice_CheckedChanged);
			// 
			// DepartureTimeChoice
			// 
			this.DepartureTimeChoice.Location = new System.Drawing.Point(6, 42);
			this.DepartureTimeChoice.Name = "DepartureTimeChoice";
			this.DepartureTimeChoice.Size = new System.Drawing.Size(82, 17);
			this.DepartureTimeChoice.TabIndex = 101;
			this.DepartureTimeChoice.Text = "Departing in";
			this.DepartureTimeChoice.UseVisualStyleBackColor = true;
			this.DepartureTimeChoice.CheckedChanged += new System.EventHandler(this.DepartureTimeChoice_CheckedChanged);
			// 
			// StbCalcDepartureChoice
			// 
			this.StbCalcDepartureChoice.Location = new System.Drawing.Point(6, 19);
			this.StbCalcDepartureChoice.Name = "StbCalcDepartureChoice";
			this.StbCalcDepartureChoice.Size = new System.Drawing.Size(184, 17);
			this.StbCalcDepartureChoice.TabIndex = 97;
			this.StbCalcDepartureChoice.Text = "STB Calculates Departure Time";
			this.StbCalcDepartureChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.StbCalcDepartureChoice.UseVisualStyleBackColor = true;
			this.StbCalcDepartureChoice.CheckedChanged += new System.EventHandler(this.StbCalcDepartureChoice_CheckedChanged);
			// 
			// DepartureScheduleGroup
			// 
			this.DepartureScheduleGroup.Controls.Add(this.StbCalcDepartureChoice);
			this.DepartureScheduleGroup.Controls.Add(this.Minutes1);
			this.DepartureScheduleGroup.Controls.Add(this.DepartureTime);
			this.DepartureScheduleGroup.Controls.Add(this.DepartureTimeChoice);
			this.DepartureScheduleGroup.Location = new System.Drawing.Point(234, 12);
			this.DepartureScheduleGroup.Name = "DepartureScheduleGroup";
			this.DepartureScheduleGroup.Size = new System.Drawing.Size(231, 72);
			this.DepartureScheduleGroup.TabIndex = 108;
			this.DepartureScheduleGroup.TabStop = false;
			this.DepartureScheduleGroup.Text = "Departure Schedule";
			// 
			// AirportsControl
			// 
			this.AirportsControl.Controls.Add(this.fpArrivalIcao);
			this.AirportsControl.Controls.Add(this.fpArrivalLabel);
			this.AirportsControl.Controls.Add(this.fpDepartureLabel);
			this.AirportsControl.Controls.Add(this.fpDepartureIcao);
			this.AirportsControl.Controls.Add(this.ArrivalIcao);
			this.AirportsControl.Controls.Add(this.ArrivalIcaoLabel);
			this.AirportsControl.Controls.Add(this.DepartureIcaoLabel);
			this.AirportsControl.Controls.Add(this.DepartureIcao);
			this.AirportsControl.Controls.Add(this.FlightPlannerChoice);
			this.AirportsControl.Controls.Add(this.UserCodeChoice);
			this.AirportsControl.Location = new System.Drawing.Point(501, 12);
			this.AirportsControl.Name = "AirportsControl";
			this.AirportsControl.Size = new System.Drawing.Size(221, 181);
			this.AirportsControl.TabIndex = 108;
			this.AirportsControl.TabStop = false;
			this.AirportsControl.Text = "Airports";
			// 
			// fpArrivalIcao
			// 
			this.fpArrivalIcao.Enabled = false;
			this.fpArrivalIcao.Location = new System.Drawing.Point(123, 65);
			this.fpArrivalIcao.Name = "fpArrivalIcao";
			this.fpArrivalIcao.Size = new System.Drawing.Size(92, 20);
			this.fpArrivalIcao.TabIndex = 117;
			// 
			// fpArrivalLabel
			// 
			this.fpArrivalLabel.AutoSize = true;
			this.fpArrivalLabel.Location = new System.Drawing.Point(53, 68);
			this.fpArrivalLabel.Name = "fpArrivalLabel";
			this.fpArrivalLabel.Size = new System.Drawing.Size(64, 13);
			this.fpArrivalLabel.TabIndex = 116;
			this.fpArrivalLabel.Text = "Arrival ICAO";
			this.fpArrivalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fpDepartureLabel
			// 
			this.fpDepartureLabel.AutoSize = true;
			this.fpDepartureLabel.Location = new System.Drawing.Point(35, 44);
			this.fpDepartureLabel.Name = "fpDepartureLabel";
			this.fpDepartureLabel.Size = new System.Drawing.Size(82, 13);
			this.fpDepartureLabel.TabIndex = 115;
			this.fpDepartureLabel.Text = "Departure ICAO";
			// 
			// fpDepartureIcao
			// 
			this.fpDepartureIcao.Enabled = false;
			this.fpDepartureIcao.Location = new System.Drawing.Point(123, 41);
			this.fpDepartureIcao.Name = "fpDepartureIcao";
			this.fpDepartureIcao.Size = new System.Drawing.Size(92, 20);
			this.fpDepartureIcao.TabIndex = 114;
			// 
			// ArrivalIcao
			// 
			this.ArrivalIcao.Location = new System.Drawing.Point(123, 147);
			this.ArrivalIcao.Name = "ArrivalIcao";
			this.ArrivalIcao.Size = new System.Drawing.Size(92, 20);
			this.ArrivalIcao.TabIndex = 113;
			this.ArrivalIcao.TextChanged += new System.EventHandler(this.ArrivalIcao_TextChanged);
			// 
			// ArrivalIcaoLabel
			// 
			this.ArrivalIcaoLabel.AutoSize = true;
			this.ArrivalIcaoLabel.Location = new System.Drawing.Point(53, 150);
			this.ArrivalIcaoLabel.Name = "ArrivalIcaoLabel";
			this.ArrivalIcaoLabel.Size = new System.Drawing.Size(64, 13);
			this.ArrivalIcaoLabel.TabIndex = 112;
			this.ArrivalIcaoLabel.Text = "Arrival ICAO";
			this.ArrivalIcaoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DepartureIcaoLabel
			// 
			this.DepartureIcaoLabel.AutoSize = true;
			this.DepartureIcaoLabel.Location = new System.Drawing.Point(35, 126);
			this.DepartureIcaoLabel.Name = "DepartureIcaoLabel";
			this.DepartureIcaoLabel.Size = new System.Drawing.Size(82, 13);
			this.DepartureIcaoLabel.TabIndex = 111;
			this.DepartureIcaoLabel.Text = "Departure ICAO";
			// 
			// DepartureIcao
			// 
			this.DepartureIcao.Location = new System.Drawing.Point(123, 123);
			this.DepartureIcao.Name = "DepartureIcao";
			this.DepartureIcao.Size = new System.Drawing.Size(92, 20);
			this.DepartureIcao.TabIndex = 108;
			this.DepartureIcao.TextChanged += new System.EventHandler(this.DepartureIcao_TextChanged);
			// 
			// FlightPlannerChoice
			// 
			this.FlightPlannerChoice.Location = new System.Drawing.Point(6, 19);
			this.FlightPlannerChoice.Name = "FlightPlannerChoice";
			this.FlightPlannerChoice.Size = new System.Drawing.Size(200, 17);
			this.FlightPlannerChoice.TabIndex = 107;
			this.FlightPlannerChoice.Text = "From Simulator Flight Planner";
			this.FlightPlannerChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.FlightPlannerChoice.UseVisualStyleBackColor = true;
			this.FlightPlannerChoice.CheckedChanged += new System.EventHandler(this.FlightPlannerChoice_CheckedChanged);
			// 
			// UserCodeChoice
			// 
			this.UserCodeChoice.Location = new System.Drawing.Point(6, 100);
			this.UserCodeChoice.Name = "UserCodeChoice";
			this.UserCodeChoice.Size = new System.Drawing.Size(116, 17);
			this.UserCodeChoice.TabIndex = 110;
			this.UserCodeChoice.Text = "User Specified";
			this.UserCodeChoice.UseVisualStyleBackColor = true;
			this.UserCodeChoice.CheckedChanged += new System.EventHandler(this.DestinationCodeChoice_CheckedChanged);
			// 
			// UserFlightSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(734, 244);
			this.Controls.Add(this.AirportsControl);
			this.Controls.Add(this.DepartureScheduleGroup);
			this.Controls.Add(this.ArrivalScheduleGroup);
			this.Controls.Add(this.QuitButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.UserRoleGroup);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(750, 283);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(750, 283);
			this.Name = "UserFlightSettings";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "User Flight Configuration";
			this.UserRoleGroup.ResumeLayout(false);
			this.ArrivalScheduleGroup.ResumeLayout(false);
			this.ArrivalScheduleGroup.PerformLayout();
			this.DepartureScheduleGroup.ResumeLayout(false);
			this.DepartureScheduleGroup.PerformLayout();
			this.AirportsControl.ResumeLayout(false);
			this.AirportsControl.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
