/*
 * Builds a fixed-size flight details dialog and fills its captions with localized text. The
 * constructor first creates the controls through InitializeComponent, then ApplyNLS replaces their
 * caption text. The airline and aircraft rows sit on the form itself, and three group boxes hold
 * flight, departure and arrival rows for the previous, selected and next schedules. The data
 * labels are public, and this class only gives them designer placeholder text or leaves them
 * empty. The OK button closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using STB.Messages;

namespace STB.Board
{
    public sealed class FlightDetailsForm : Form
    {
        private Button OKButton;
        /// <summary>
        /// Public so that the label texts can be set from outside the form.
        /// </summary>
        public Label DepartureLabel;
        public Label DepartureData;
        public Label ArrivalLabel;
        public Label ArrivalData;
        public Label NextDepartureData;
        public Label NextDepartureLabel;
        public Label AircraftLabel;
        public Label AircraftData;
        public Label AirlineData;
        public Label AirlineLabel;
        public Label FlightLabel;
        public Label FlightData;
        public Label NextFlightData;
        public Label NextFlightLabel;
        public GroupBox NextScheduleGroup;
        public Label NextArrivalData;
        public Label NextArrivalLabel;
        public Label AircraftTitleData;
        public GroupBox PreviousScheduleGroup;
        public Label PreviousArrivalData;
        public Label PreviousFlightData;
        public Label PreviousArrivalLabel;
        public Label PreviousDepartureData;
        public Label PreviousFlightLabel;
        public Label PreviousDepartureLabel;
        /// <summary>
        /// Holds the selected schedule's rows. Its label4 is disabled and has no text.
        /// </summary>
        public GroupBox groupBox1;
        public Label label4;
        public PictureBox airlineLogo;
        /// <summary>
        /// Starts hidden because Visible is set to false in InitializeComponent.
        /// </summary>
        public Label StbOpFlight;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors
        public FlightDetailsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must come after InitializeComponent, because the labels are null until it has run.
            // It overwrites the designer's English captions.
            ApplyNLS();
        }
        #endregion Constructors

        #region EventHandlers
        private void OKButton_Click(System.Object sender,
                                    System.EventArgs e)
        {
            // Close this form
            this.Close();
        }
        #endregion EventHandlers

        #region Methods
        // Apply the NLS language text to the controls on this form
        private void ApplyNLS()
        {
            // Set the form caption
            this.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_DETAILS_WINDOW);

            // Set the NLS text on all the text captions on all the fields
            AirlineLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRLINE);
            // The group box titles and the OK button keep their designer text.
            AircraftLabel.Text = Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT);
            FlightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT);
            DepartureLabel.Text = Language.GetNLSText(Language.STRING_KEYS.DEPARTURE);
            ArrivalLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ARRIVAL);

            // The same FLIGHT, DEPARTURE and ARRIVAL keys are reused for each of the three
            // schedule groups.
            NextFlightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT);
            NextDepartureLabel.Text = Language.GetNLSText(Language.STRING_KEYS.DEPARTURE);
            NextArrivalLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ARRIVAL);

            PreviousFlightLabel.Text = Language.GetNLSText(Language.STRING_KEYS.FLIGHT);
            PreviousDepartureLabel.Text = Language.GetNLSText(Language.STRING_KEYS.DEPARTURE);
            PreviousArrivalLabel.Text = Language.GetNLSText(Language.STRING_KEYS.ARRIVAL);
        }
        #endregion Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true, that is, when called from
            // Dispose() and not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlightDetailsForm));
            this.DepartureLabel = new System.Windows.Forms.Label();
            this.DepartureData = new System.Windows.Forms.Label();
            this.ArrivalLabel = new System.Windows.Forms.Label();
            this.ArrivalData = new System.Windows.Forms.Label();
            this.NextScheduleGroup = new System.Windows.Forms.GroupBox();
            this.NextArrivalData = new System.Windows.Forms.Label();
            this.NextFlightData = new System.Windows.Forms.Label();
            this.NextArrivalLabel = new System.Windows.Forms.Label();
            this.NextDepartureData = new System.Windows.Forms.Label();
            this.NextFlightLabel = new System.Windows.Forms.Label();
            this.NextDepartureLabel = new System.Windows.Forms.Label();
            this.AircraftLabel = new System.Windows.Forms.Label();
            this.AircraftData = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.AirlineData = new System.Windows.Forms.Label();
            this.AirlineLabel = new System.Windows.Forms.Label();
            this.FlightLabel = new System.Windows.Forms.Label();
            this.FlightData = new System.Windows.Forms.Label();
            this.AircraftTitleData = new System.Windows.Forms.Label();
            this.PreviousScheduleGroup = new System.Windows.Forms.GroupBox();
            this.PreviousArrivalData = new System.Windows.Forms.Label();
            this.PreviousFlightData = new System.Windows.Forms.Label();
            this.PreviousArrivalLabel = new System.Windows.Forms.Label();
            this.PreviousDepartureData = new System.Windows.Forms.Label();
            this.PreviousFlightLabel = new System.Windows.Forms.Label();
            this.PreviousDepartureLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.airlineLogo = new System.Windows.Forms.PictureBox();
            this.StbOpFlight = new System.Windows.Forms.Label();
            this.NextScheduleGroup.SuspendLayout();
            this.PreviousScheduleGroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.airlineLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // DepartureLabel
            // 
            this.DepartureLabel.AutoSize = true;
            this.DepartureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DepartureLabel.Location = new System.Drawing.Point(8, 65);
            this.DepartureLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DepartureLabel.Name = "DepartureLabel";
            this.DepartureLabel.Size = new System.Drawing.Size(81, 17);
            this.DepartureLabel.TabIndex = 0;
            this.DepartureLabel.Text = "Departure";
            // 
            // DepartureData
            // 
            this.DepartureData.AutoSize = true;
            this.DepartureData.Location = new System.Drawing.Point(123, 65);
            this.DepartureData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DepartureData.Name = "DepartureData";
            this.DepartureData.Size = new System.Drawing.Size(115, 17);
            this.DepartureData.TabIndex = 1;
            this.DepartureData.Text = "DepartureData";
            // 
            // ArrivalLabel
            // 
            this.ArrivalLabel.AutoSize = true;
            this.ArrivalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ArrivalLabel.Location = new System.Drawing.Point(8, 92);
            this.ArrivalLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ArrivalLabel.Name = "ArrivalLabel";
            this.ArrivalLabel.Size = new System.Drawing.Size(55, 17);
            this.ArrivalLabel.TabIndex = 2;
            this.ArrivalLabel.Text = "Arrival";
            // 
            // ArrivalData
            // 
            this.ArrivalData.AutoSize = true;
            this.ArrivalData.Location = new System.Drawing.Point(123, 92);
            this.ArrivalData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ArrivalData.Name = "ArrivalData";
            this.ArrivalData.Size = new System.Drawing.Size(89, 17);
            this.ArrivalData.TabIndex = 3;
            this.ArrivalData.Text = "ArrivalData";
            // 
            // NextScheduleGroup
            // 
            this.NextScheduleGroup.Controls.Add(this.NextArrivalData);
            this.NextScheduleGroup.Controls.Add(this.NextFlightData);
            this.NextScheduleGroup.Controls.Add(this.NextArrivalLabel);
            this.NextScheduleGroup.Controls.Add(this.NextDepartureData);
            this.NextScheduleGroup.Controls.Add(this.NextFlightLabel);
            this.NextScheduleGroup.Controls.Add(this.NextDepartureLabel);
            this.NextScheduleGroup.Enabled = false;
            this.NextScheduleGroup.Location = new System.Drawing.Point(20, 406);
            this.NextScheduleGroup.Margin = new System.Windows.Forms.Padding(4);
            this.NextScheduleGroup.Name = "NextScheduleGroup";
            this.NextScheduleGroup.Padding = new System.Windows.Forms.Padding(4);
            this.NextScheduleGroup.Size = new System.Drawing.Size(587, 128);
            this.NextScheduleGroup.TabIndex = 4;
            this.NextScheduleGroup.TabStop = false;
            this.NextScheduleGroup.Text = "Following Schedule";
            // 
            // NextArrivalData
            // 
            this.NextArrivalData.AutoSize = true;
            this.NextArrivalData.Location = new System.Drawing.Point(123, 92);
            this.NextArrivalData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NextArrivalData.Name = "NextArrivalData";
            this.NextArrivalData.Size = new System.Drawing.Size(0, 17);
            this.NextArrivalData.TabIndex = 13;
            // 
            // NextFlightData
            // 
            this.NextFlightData.AutoSize = true;
            this.NextFlightData.Enabled = false;
            this.NextFlightData.Location = new System.Drawing.Point(123, 34);
            this.NextFlightData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NextFlightData.Name = "NextFlightData";
            this.NextFlightData.Size = new System.Drawing.Size(0, 17);
            this.NextFlightData.TabIndex = 13;
            // 
            // NextArrivalLabel
            // 
            this.NextArrivalLabel.AutoSize = true;
            this.NextArrivalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextArrivalLabel.Location = new System.Drawing.Point(8, 92);
            this.NextArrivalLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NextArrivalLabel.Name = "NextArrivalLabel";
            this.NextArrivalLabel.Size = new System.Drawing.Size(55, 17);
            this.NextArrivalLabel.TabIndex = 12;
            this.NextArrivalLabel.Text = "Arrival";
            // 
            // NextDepartureData
            // 
            this.NextDepartureData.AutoSize = true;
            this.NextDepartureData.Enabled = false;
            this.NextDepartureData.Location = new System.Drawing.Point(123, 65);
            this.NextDepartureData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NextDepartureData.Name = "NextDepartureData";
            this.NextDepartureData.Size = new System.Drawing.Size(0, 17);
            this.NextDepartureData.TabIndex = 5;
            // 
            // NextFlightLabel
            // 
            this.NextFlightLabel.AutoSize = true;
            this.NextFlightLabel.Enabled = false;
            this.NextFlightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextFlightLabel.Location = new System.Drawing.Point(8, 34);
            this.NextFlightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NextFlightLabel.Name = "NextFlightLabel";
            this.NextFlightLabel.Size = new System.Drawing.Size(48, 17);
            this.NextFlightLabel.TabIndex = 12;
            this.NextFlightLabel.Text = "Flight";
            // 
            // NextDepartureLabel
            // 
            this.NextDepartureLabel.AutoSize = true;
            this.NextDepartureLabel.Enabled = false;
            this.NextDepartureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextDepartureLabel.Location = new System.Drawing.Point(8, 65);
            this.NextDepartureLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NextDepartureLabel.Name = "NextDepartureLabel";
            this.NextDepartureLabel.Size = new System.Drawing.Size(81, 17);
            this.NextDepartureLabel.TabIndex = 5;
            this.NextDepartureLabel.Text = "Departure";
            // 
            // AircraftLabel
            // 
            this.AircraftLabel.AutoSize = true;
            this.AircraftLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AircraftLabel.Location = new System.Drawing.Point(16, 90);
            this.AircraftLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AircraftLabel.Name = "AircraftLabel";
            this.AircraftLabel.Size = new System.Drawing.Size(61, 17);
            this.AircraftLabel.TabIndex = 5;
            this.AircraftLabel.Text = "Aircraft";
            // 
            // AircraftData
            // 
            this.AircraftData.AutoSize = true;
            this.AircraftData.Location = new System.Drawing.Point(131, 90);
            this.AircraftData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AircraftData.Name = "AircraftData";
            this.AircraftData.Size = new System.Drawing.Size(83, 17);
            this.AircraftData.TabIndex = 6;
            this.AircraftData.Text = "AircraftData";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(507, 544);
            this.OKButton.Margin = new System.Windows.Forms.Padding(4);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(100, 28);
            this.OKButton.TabIndex = 7;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // AirlineData
            // 
            this.AirlineData.AutoSize = true;
            this.AirlineData.Location = new System.Drawing.Point(131, 63);
            this.AirlineData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AirlineData.Name = "AirlineData";
            this.AirlineData.Size = new System.Drawing.Size(77, 17);
            this.AirlineData.TabIndex = 9;
            this.AirlineData.Text = "AirlineData";
            // 
            // AirlineLabel
            // 
            this.AirlineLabel.AutoSize = true;
            this.AirlineLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AirlineLabel.Location = new System.Drawing.Point(16, 63);
            this.AirlineLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AirlineLabel.Name = "AirlineLabel";
            this.AirlineLabel.Size = new System.Drawing.Size(54, 17);
            this.AirlineLabel.TabIndex = 8;
            this.AirlineLabel.Text = "Airline";
            // 
            // FlightLabel
            // 
            this.FlightLabel.AutoSize = true;
            this.FlightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FlightLabel.Location = new System.Drawing.Point(8, 36);
            this.FlightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FlightLabel.Name = "FlightLabel";
            this.FlightLabel.Size = new System.Drawing.Size(48, 17);
            this.FlightLabel.TabIndex = 10;
            this.FlightLabel.Text = "Flight";
            // 
            // FlightData
            // 
            this.FlightData.AutoSize = true;
            this.FlightData.Location = new System.Drawing.Point(123, 36);
            this.FlightData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FlightData.Name = "FlightData";
            this.FlightData.Size = new System.Drawing.Size(82, 17);
            this.FlightData.TabIndex = 11;
            this.FlightData.Text = "FlightData";
            // 
            // AircraftTitleData
            // 
            this.AircraftTitleData.AutoSize = true;
            this.AircraftTitleData.Location = new System.Drawing.Point(131, 119);
            this.AircraftTitleData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AircraftTitleData.Name = "AircraftTitleData";
            this.AircraftTitleData.Size = new System.Drawing.Size(110, 17);
            this.AircraftTitleData.TabIndex = 12;
            this.AircraftTitleData.Text = "AircraftTitleData";
            // 
            // PreviousScheduleGroup
            // 
            this.PreviousScheduleGroup.Controls.Add(this.PreviousArrivalData);
            this.PreviousScheduleGroup.Controls.Add(this.PreviousFlightData);
            this.PreviousScheduleGroup.Controls.Add(this.PreviousArrivalLabel);
            this.PreviousScheduleGroup.Controls.Add(this.PreviousDepartureData);
            this.PreviousScheduleGroup.Controls.Add(this.PreviousFlightLabel);
            this.PreviousScheduleGroup.Controls.Add(this.PreviousDepartureLabel);
            this.PreviousScheduleGroup.Enabled = false;
            this.PreviousScheduleGroup.Location = new System.Drawing.Point(20, 150);
            this.PreviousScheduleGroup.Margin = new System.Windows.Forms.Padding(4);
            this.PreviousScheduleGroup.Name = "PreviousScheduleGroup";
            this.PreviousScheduleGroup.Padding = new System.Windows.Forms.Padding(4);
            this.PreviousScheduleGroup.Size = new System.Drawing.Size(587, 121);
            this.PreviousScheduleGroup.TabIndex = 14;
            this.PreviousScheduleGroup.TabStop = false;
            this.PreviousScheduleGroup.Text = "Preceeding Schedule";
            // 
            // PreviousArrivalData
            // 
            this.PreviousArrivalData.AutoSize = true;
            this.PreviousArrivalData.Location = new System.Drawing.Point(123, 92);
            this.PreviousArrivalData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PreviousArrivalData.Name = "PreviousArrivalData";
            this.PreviousArrivalData.Size = new System.Drawing.Size(0, 17);
            this.PreviousArrivalData.TabIndex = 13;
            // 
            // PreviousFlightData
            // 
            this.PreviousFlightData.AutoSize = true;
            this.PreviousFlightData.Enabled = false;
            this.PreviousFlightData.Location = new System.Drawing.Point(123, 34);
            this.PreviousFlightData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PreviousFlightData.Name = "PreviousFlightData";
            this.PreviousFlightData.Size = new System.Drawing.Size(0, 17);
            this.PreviousFlightData.TabIndex = 13;
            // 
            // PreviousArrivalLabel
            // 
            this.PreviousArrivalLabel.AutoSize = true;
            this.PreviousArrivalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousArrivalLabel.Location = new System.Drawing.Point(8, 92);
            this.PreviousArrivalLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PreviousArrivalLabel.Name = "PreviousArrivalLabel";
            this.PreviousArrivalLabel.Size = new System.Drawing.Size(55, 17);
            this.PreviousArrivalLabel.TabIndex = 12;
            this.PreviousArrivalLabel.Text = "Arrival";
            // 
            // PreviousDepartureData
            // 
            this.PreviousDepartureData.AutoSize = true;
            this.PreviousDepartureData.Enabled = false;
            this.PreviousDepartureData.Location = new System.Drawing.Point(123, 65);
            this.PreviousDepartureData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PreviousDepartureData.Name = "PreviousDepartureData";
            this.PreviousDepartureData.Size = new System.Drawing.Size(0, 17);
            this.PreviousDepartureData.TabIndex = 5;
            // 
            // PreviousFlightLabel
            // 
            this.PreviousFlightLabel.AutoSize = true;
            this.PreviousFlightLabel.Enabled = false;
            this.PreviousFlightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousFlightLabel.Location = new System.Drawing.Point(8, 34);
            this.PreviousFlightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PreviousFlightLabel.Name = "PreviousFlightLabel";
            this.PreviousFlightLabel.Size = new System.Drawing.Size(48, 17);
            this.PreviousFlightLabel.TabIndex = 12;
            this.PreviousFlightLabel.Text = "Flight";
            // 
            // PreviousDepartureLabel
            // 
            this.PreviousDepartureLabel.AutoSize = true;
            this.PreviousDepartureLabel.Enabled = false;
            this.PreviousDepartureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousDepartureLabel.Location = new System.Drawing.Point(8, 65);
            this.PreviousDepartureLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PreviousDepartureLabel.Name = "PreviousDepartureLabel";
            this.PreviousDepartureLabel.Size = new System.Drawing.Size(81, 17);
            this.PreviousDepartureLabel.TabIndex = 5;
            this.PreviousDepartureLabel.Text = "Departure";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.FlightLabel);
            this.groupBox1.Controls.Add(this.DepartureLabel);
            this.groupBox1.Controls.Add(this.FlightData);
            this.groupBox1.Controls.Add(this.DepartureData);
            this.groupBox1.Controls.Add(this.ArrivalLabel);
            this.groupBox1.Controls.Add(this.ArrivalData);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(20, 278);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(587, 121);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Selected Schedule";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Location = new System.Drawing.Point(111, 65);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 17);
            this.label4.TabIndex = 5;
            // 
            // airlineLogo
            // 
            this.airlineLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.airlineLogo.Location = new System.Drawing.Point(33, 15);
            this.airlineLogo.Margin = new System.Windows.Forms.Padding(4);
            this.airlineLogo.Name = "airlineLogo";
            this.airlineLogo.Size = new System.Drawing.Size(167, 31);
            this.airlineLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.airlineLogo.TabIndex = 16;
            this.airlineLogo.TabStop = false;
            // 
            // StbOpFlight
            // 
            this.StbOpFlight.AutoSize = true;
            this.StbOpFlight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StbOpFlight.Location = new System.Drawing.Point(469, 23);
            this.StbOpFlight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.StbOpFlight.Name = "StbOpFlight";
            this.StbOpFlight.Size = new System.Drawing.Size(137, 17);
            this.StbOpFlight.TabIndex = 17;
            this.StbOpFlight.Text = "STB Operated Flight";
            this.StbOpFlight.Visible = false;
            // 
            // FlightDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 585);
            this.Controls.Add(this.StbOpFlight);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.PreviousScheduleGroup);
            this.Controls.Add(this.AircraftTitleData);
            this.Controls.Add(this.AirlineData);
            this.Controls.Add(this.AirlineLabel);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AircraftData);
            this.Controls.Add(this.AircraftLabel);
            this.Controls.Add(this.NextScheduleGroup);
            this.Controls.Add(this.airlineLogo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(640, 630);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 630);
            this.Name = "FlightDetailsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flight Details";
            this.NextScheduleGroup.ResumeLayout(false);
            this.NextScheduleGroup.PerformLayout();
            this.PreviousScheduleGroup.ResumeLayout(false);
            this.PreviousScheduleGroup.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.airlineLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
