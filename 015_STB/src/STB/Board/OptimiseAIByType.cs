/*
 * Gathers choices only: the caller shows the form modally and, after OK, reads the public check
 * boxes, the minutes box and the ticked airports. The form deletes nothing and has no handlers of
 * its own; OK and Cancel close it through their DialogResult values.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace STB.Board
{
    /// <summary>
    /// Choice of the AI categories that "Optimise traffic volumes" deletes (TrafficBoard.OptimizeTraffic):
    /// local sleeping departures beyond LocalDepartureLimit minutes, local taxiing flights, remote parked
    /// and remote taxiing flights; remote airports checked in ExcludedAirportList are spared.
    /// </summary>
    internal class OptimiseAIByType : Form
    {
        /// <summary>
        /// Public so the caller can read them once ShowDialog returns OK. Every box starts
        /// unticked, so no category is chosen unless the user ticks it.
        /// </summary>
        public CheckBox DeleteLocalDepartingAI;
        public CheckBox DeleteLocalTaxis;
        public CheckBox DeleteRemoteParkedAi;
        public CheckBox DeleteRemoteTaxiAi;
        public CheckedListBox ExcludedAirportList;
        public NumericUpDown LocalDepartureLimit;

        public OptimiseAIByType(ICollection airports)
        {
            DeleteLocalDepartingAI = new CheckBox { Text = "Local departures later than (minutes):", Location = new Point(12, 12), Size = new Size(230, 20) };
            // The minimum stays at the NumericUpDown default of 0, so the range is 0 to 1440
            // minutes, starting at 60. The board casts the value to ushort, which holds the whole
            // range.
            LocalDepartureLimit = new NumericUpDown { Location = new Point(248, 12), Size = new Size(60, 20), Maximum = 1440, Value = 60 };
            DeleteLocalTaxis = new CheckBox { Text = "Local taxiing flights", Location = new Point(12, 36), Size = new Size(296, 20) };
            DeleteRemoteParkedAi = new CheckBox { Text = "Remote parked flights", Location = new Point(12, 60), Size = new Size(296, 20) };
            DeleteRemoteTaxiAi = new CheckBox { Text = "Remote taxiing flights", Location = new Point(12, 84), Size = new Size(296, 20) };
            Label excluded = new Label { Text = "Spare the remote airports:", Location = new Point(12, 110), Size = new Size(296, 20) };
            // CheckOnClick makes a single click tick an airport, rather than a first click that
            // only selects it.
            ExcludedAirportList = new CheckedListBox { Location = new Point(12, 132), Size = new Size(296, 120), CheckOnClick = true };
            // Each object is listed by its ToString text. An empty collection leaves the list
            // empty, so no airport is spared.
            foreach (object airport in airports)
            {
                ExcludedAirportList.Items.Add(airport);
            }
            Button okButton = new Button { Text = "OK", Location = new Point(152, 262), DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(233, 262), DialogResult = DialogResult.Cancel };

            ClientSize = new Size(320, 297);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            // Enter acts as OK and Escape as Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { DeleteLocalDepartingAI, LocalDepartureLimit, DeleteLocalTaxis, DeleteRemoteParkedAi,
                DeleteRemoteTaxiAi, excluded, ExcludedAirportList, okButton, cancelButton });
        }
    }
}
