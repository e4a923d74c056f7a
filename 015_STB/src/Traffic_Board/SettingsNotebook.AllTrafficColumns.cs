/*
 * Event handlers for the settings form. They copy control values into the shared _settings object
 * and mark it as having unsaved changes. Most checkbox handlers first check _supressEvents, then
 * change a setting, set unSavedValues and call SetUnSavedValuesVisibility(true). Some also call
 * SetFSReconnectState to ask for a reconnect or a restart, with a strength chosen per setting. The
 * "ShowAll" handlers each toggle the visible flag of one entry in _settings.allColProps, picked by
 * a fixed index. The rest cover colour and font pickers, the simulator host address, the AI logo
 * package choice and the form's disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using STB.Common;
using STB.Components;
using STB.Interface;
using STB.NikXmlStructures;
using STB.SharedComponents;

namespace Traffic_Board
{
    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// Shows or hides the column kept at index 30 of allColProps. This index has to stay in
        /// step with the position of that column's properties in the list.
        /// </summary>
        private void ShowAllHeadingCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // While _supressEvents is true, the toggle changes nothing and does not mark the
            // settings as unsaved.
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllHeadingCtrl_CheckedChanged()");

            // The element must be an AIColumnProperties, or the cast throws. Only its visible flag
            // changes here; the rest of the column's properties stay as they are.
            var aProps = (AIColumnProperties)_settings.allColProps[30];
            aProps.visible = ShowAllHeadingCtrl.Checked;
            // The flag is set before the indicator is refreshed, so the indicator and the saved
            // state agree.
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllHeadingCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern as the heading toggle, for the column at index 16.
        /// </summary>
        private void ShowAllFsIdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllFsIdCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[16];
            aProps.visible = ShowAllFsIdCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllFsIdCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern, for the column at index 23.
        /// </summary>
        private void ShowAllFsStateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllFsStateCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[23];
            aProps.visible = ShowAllFsStateCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllFsStateCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern, for the column at index 36.
        /// </summary>
        private void ShowAllUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllUt2IdCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[36];
            aProps.visible = ShowAllUt2IdCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllUt2IdCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern, for the column at index 9. The exit trace for this one does not log the
        /// new visibility.
        /// </summary>
        private void ShowAllArrStateDescCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllArrStateDescCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[9];
            aProps.visible = ShowAllArrStateDescCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllArrStateDescCtrl_CheckedChanged()");
        }

        /// <summary>
        /// Same pattern, for the column at index 7.
        /// </summary>
        private void ShowAllArrAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllArrAirportNameCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[7];
            aProps.visible = ShowAllArrAirportNameCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllArrAirportNameCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern, for the column at index 17.
        /// </summary>
        private void ShowAllArrAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write(">  ShowAllArrAirportCodesCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[17];
            aProps.visible = ShowAllArrAirportCodesCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllArrAirportCodesCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern, for the column at index 11. Like index 9, its exit trace leaves out the
        /// visibility value.
        /// </summary>
        private void ShowAllArrGateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllArrGateCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[11];
            aProps.visible = ShowAllArrGateCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllArrGateCtrl_CheckedChanged()");
        }

        /// <summary>
        /// Same pattern, for the column at index 13.
        /// </summary>
        private void ShowAllArrRunwayCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllArrRunwayCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[13];
            aProps.visible = ShowAllArrRunwayCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllArrRunwayCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Same pattern, for the column at index 26.
        /// </summary>
        private void ShowAllArrDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            if (TraceLog.isActive) TraceLog.Write("> ShowAllArrDistCtrl_CheckedChanged()");

            var aProps = (AIColumnProperties)_settings.allColProps[26];
            aProps.visible = ShowAllArrDistCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);

            if (TraceLog.isActive) TraceLog.Write("< ShowAllArrDistCtrl_CheckedChanged() Visible:" + aProps.visible);
        }

        /// <summary>
        /// Has no _supressEvents guard, so any text change marks the settings as unsaved. The text
        /// itself is not copied into _settings here.
        /// </summary>
        private void DelayClosedFlightControl_TextChanged(object sender, EventArgs e)
        {
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Like the handler above, but it also reports that a reconnect is optional, not required.
        /// </summary>
        private void FinalCallExtendedCtrl_TextChanged(object sender, EventArgs e)
        {
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
        }

        /// <summary>
        /// Puts the current heading colour into the dialog before showing it. If the dialog is
        /// cancelled, the swatch and the setting are left unchanged.
        /// </summary>
        private void FlightsHeadingBackColorButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.flightHeadingBackColour;

            var res = aColourDialogue.ShowDialog(this);
            // Only an OK result updates the sample swatch, the stored colour and the unsaved flag.
            if (res.Equals(DialogResult.OK))
            {
                FlightsHeadingBackColorSample.BackColor = aColourDialogue.Color;
                _settings.flightHeadingBackColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Gives the font helper the display control and the current font. A null result leaves
        /// fsTimeFont as it was.
        /// </summary>
        private void FSTimeFontButton_Click(object sender, EventArgs e)
        {
            var aFont = FontButton_Click(FSTimeFontCtrl, _settings.fsTimeFont);
            if (aFont != null) _settings.fsTimeFont = aFont;
        }

        /// <summary>
        /// Same as the time font: the message box font is replaced only when the helper returns a
        /// font.
        /// </summary>
        private void MsgBoxFontButton_Click(object sender, EventArgs e)
        {
            var aFont = FontButton_Click(MsgBoxFontCtrl, _settings.msgBoxFont);
            if (aFont != null) _settings.msgBoxFont = aFont;
        }

        /// <summary>
        /// Copies the text straight into the setting on every change. There is no _supressEvents
        /// guard.
        /// </summary>
        private void AirportSampleCtrl_TextChanged(object sender, EventArgs e)
        {
            _settings.airportSample = AirportSampleCtrl.Text;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Stores the new auto layout value even when it is switched off.
        /// </summary>
        private void AutoLayoutCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            _settings.autoLayout = AutoLayoutCtrl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            // Only switching auto layout off shows the save-and-restart warning. Switching it on
            // shows nothing.
            if (!_settings.autoLayout)
                MessageBox.Show(this, "Please save your settings and restart Super Traffic Board to apply your changes.",
                    "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// A click on the sample swatch opens the same colour picker as the button.
        /// </summary>
        private void FlightsHeadingBackColorSample_Click(object sender, EventArgs e)
        {
            FlightsHeadingBackColorButton_Click(sender, e);
        }

        /// <summary>
        /// Fills the simulator host box from whatever address FileHelper.GetSimAddress returns.
        /// </summary>
        private void LoadSimConnectCfgButton_Click(object sender, EventArgs e)
        {
            if (TraceLog.isActive) TraceLog.Write("> LoadSimConnectCfgButton_Click");

            var aSimAddress = FileHelper.GetSimAddress();
            // A result of "localhost" is taken to mean the configuration could not be used, so the
            // user is told about it.
            if (aSimAddress == "localhost")
            {
                var aWarning = "Unable to configure STB for remote connection as the SiMConnect configuration file could not be found or contained invalid content.";
                MessageBox.Show(this, aWarning, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (TraceLog.isActive) TraceLog.Write("LoadSimConnectCfgButton_Click: " + aWarning);
            }

            // The host box is written even after the warning, so it ends up showing "localhost".
            SimHostNameCtrl.Text = aSimAddress;

            if (TraceLog.isActive) TraceLog.Write("< LoadSimConnectCfgButton_Click: Using " + aSimAddress);
        }

        /// <summary>
        /// The logo package handlers act only for the control that has just become checked. When
        /// the choice moves between controls, the handler of the control being unchecked does
        /// nothing, so aiPackage is set once.
        /// </summary>
        private void myTrafficXLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (myTrafficXLogoCtrl.Checked)
            {
                // A change of logo package needs a reconnect, not just a save.
                _settings.aiPackage = StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Same rule for the UT2 package: act only when checked, then require a reconnect.
        /// </summary>
        private void ut2AiLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (ut2AiLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.UT2;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Same rule for the Traffic X package.
        /// </summary>
        private void trafficXLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (trafficXLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.TRAFFIC_X;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Same rule for the ORBX FTX package.
        /// </summary>
        private void orbxLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (orbxLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.ORBX_FTX;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Same rule for the WOAI package.
        /// </summary>
        private void woaiLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (woaiLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.WOAI;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Choosing no logo package also forces a reconnect.
        /// </summary>
        private void noAiLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (noAiLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.NONE;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Same rule for the combined MTX and UT2 package.
        /// </summary>
        private void mtxUt2LogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            if (mtxUt2LogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.MTX_UT2;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// Copies the checkbox state into _settings and marks it unsaved. It asks for no reconnect.
        /// </summary>
        private void disposeSimConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents)
                return;
            _settings.disposeSimConnect = disposeSimConnect.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Marks the settings unsaved only while events are not suppressed. The distance text is
        /// not stored here.
        /// </summary>
        private void FollowAIInitialDistanceControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Same guard and behaviour as the follow distance field. The flaps text is not stored
        /// here.
        /// </summary>
        private void DefaultDepartureFlapsCtrl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Changing shadow AI support asks for a restart of the board, not just a reconnect.
        /// </summary>
        private void enableShadowAI_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            _settings.isShadowSupported = enableShadowAI.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
        }

        /// <summary>
        /// Stores transparency as a fraction of the slider's range.
        /// </summary>
        private void TransparencySlider_ValueChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // The float casts avoid integer division, which would give 0 for every position below
            // the maximum. Example: Value 40 with Maximum 100 gives 0.4. If Maximum were 0, float
            // division would give NaN or Infinity rather than throwing.
            _settings.transparency = (float)TransparencySlider.Value / (float)TransparencySlider.Maximum;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose (disposing is true). The
        /// base Form cleanup runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
