using System;
using System.Drawing;
using System.Windows.Forms;
using FSObjects;

namespace STB.Board
{
    /// <summary>
    /// "Arrive now" (TrafficBoard.ApproachNow): the user picks how far out from the arrival airport
    /// the cloned AI appears. OK builds the FlightPlanner: distance to arrival (nm), glide slope
    /// altitude there, the position along the plan, and the distance from the user's aircraft; okClicked tells the board to go on.
    /// </summary>
    internal class ApproachNowDialogue : Form
    {
        private readonly NumericUpDown _distanceControl;
        private Aircraft.SIMPLE_VECTOR _userVector;

        public FlightPlanner FlightPlanner { get; private set; }
        public bool okClicked { get; private set; }

        public ApproachNowDialogue(Airport departure, Airport arrival, Aircraft.SIMPLE_VECTOR userVector)
        {
            _userVector = userVector;
            FlightPlanner = new FlightPlanner(departure, arrival);

            Label route = new Label { Location = new Point(12, 12), Size = new Size(296, 20),
                Text = string.Format("{0} - {1}", departure.icaoCode, arrival.icaoCode) };
            Label distanceLabel = new Label { Text = "Distance from arrival (nm):", Location = new Point(12, 40), Size = new Size(200, 20) };
            _distanceControl = new NumericUpDown { Location = new Point(218, 38), Size = new Size(90, 20), Minimum = 1, Maximum = 500, Value = 30 };
            Button okButton = new Button { Text = "OK", Location = new Point(152, 72), DialogResult = DialogResult.OK };
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(233, 72), DialogResult = DialogResult.Cancel };

            ClientSize = new Size(320, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { route, distanceLabel, _distanceControl, okButton, cancelButton });
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            FlightPlanner.distanceToArrival = (uint)_distanceControl.Value;
            FlightPlanner.SetGlideScopeAltitude();
            // Where on the plan (departure 0, arrival 1) the simulator creates the aircraft.
            FlightPlanner.position = 1 - FlightPlanner.distanceToArrival / FlightPlanner.totalDistance;
            FlightPlanner.SetUserDistance(ref _userVector);
            okClicked = true;
            Close();
        }
    }
}
