/*
 * Handles the settings form's control events, mostly by copying a control's new value into the
 * shared _settings object and calling SetUnSavedValuesVisibility(true) to show that there are
 * unsaved edits. Most handlers first check _supressEvents, so filling the controls from code does
 * not count as a user edit. The AI logo options also call SetFSReconnectState with
 * RECONNECT_MANDATORY, so a change of package calls for a new simulator connection. The handlers
 * differ in whether they also set _settings.unSavedValues themselves, and a few only raise the
 * flag without storing the control's value.
 */
using STB.Messages;

namespace STB.Board
{
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        #region Event Handler

        private void MsgBoxFontButton_Click(object sender, System.EventArgs e)
        {
            // FontButton_Click gets the sample control and the current font, and a null result
            // means no new font was chosen, so the stored font is kept. This handler sets no
            // unsaved flag itself.
            System.Drawing.Font selectedFont = FontButton_Click(MsgBoxFontCtrl, _settings.msgBoxFont);
            if (selectedFont != null)
            {
                _settings.msgBoxFont = selectedFont;
            }   // if (selectedFont != null)
        }   // private void MsgBoxFontButton_Click ()



        /// <summary>
        /// This handler does not check _supressEvents, so setting this text from code also marks
        /// the settings as unsaved.
        /// </summary>
        private void AirportSampleCtrl_TextChanged(object sender, System.EventArgs e)
        {
            _settings.airportSample = AirportSampleCtrl.Text;
            _settings.unSavedValues = true;

            SetUnSavedValuesVisibility(true);
        }   // private void AirportSampleCtrl_TextChanged ()

        private void AutoLayoutCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            // While _supressEvents is set, the checkbox can change without touching _settings or
            // the unsaved indicator.
            if (!_supressEvents)
            {
                _settings.autoLayout = AutoLayoutCtrl.Checked;
                _settings.unSavedValues = true;

                SetUnSavedValuesVisibility(true);

                // Only turning auto layout off shows the save-and-restart prompt. Turning it on
                // shows no message.
                if (!_settings.autoLayout)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Please save your settings and restart Super Traffic Board to apply your changes.",
                                                         "SuperTrafficBoard", System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Exclamation);
                }   // if (!_settings.autoLayout)
            }   // if (!_supressEvents)
        }   // private void AutoLayoutCtrl_CheckedChanged ()

        private void FlightsHeadingBackColorSample_Click(object sender, System.EventArgs e)
        {
            // Clicking the colour sample passes the same sender and arguments to the colour button
            // handler, so both controls open the same colour choice.
            FlightsHeadingBackColorButton_Click(sender, e);
        }   // private void FlightsHeadingBackColorSample_Click ()

        private void LoadSimConnectCfgButton_Click(object sender, System.EventArgs e)
        {
            const string METHOD_NAME = "LoadSimConnectCfgButton_Click";
            if (TraceLog.isActive) TraceLog.Write("> " + METHOD_NAME);
            string hostName = STB.Utilities.FileHelper.GetSimAddress();
            // The code treats a result of "localhost" as meaning no usable remote configuration
            // was found, and warns the user before falling back to it.
            if (hostName == "localhost")
            {
                string message = "Unable to configure STB for remote connection as the SiMConnect configuration file could not be found or contained invalid content.";
                System.Windows.Forms.MessageBox.Show(this, message, "SuperTrafficBoard",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Information);
                if (TraceLog.isActive) TraceLog.Write(METHOD_NAME + ": " + message);
            }   // if (hostName == "localhost")
            // This runs in both cases, so on failure the host name box is overwritten with
            // "localhost" instead of being left as it was.
            SimHostNameCtrl.Text = hostName;
            if (TraceLog.isActive) TraceLog.Write("< " + METHOD_NAME + ": Using " + hostName);
        }   // private void LoadSimConnectCfgButton_Click ()

        private void myTrafficXLogoCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            // Each AI package handler follows this pattern: it returns at once during suppressed
            // updates, and unchecking an option does nothing. Only the option that becomes checked
            // writes aiPackage, so one change of selection stores the package value once.
            if (_supressEvents) return;
            if (myTrafficXLogoCtrl.Checked)
            {
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
                // The AI package handlers call SetUnSavedValuesVisibility but never set
                // _settings.unSavedValues directly, unlike the auto layout and disposeSimConnect
                // handlers.
                SetUnSavedValuesVisibility(true);
                // A package change marks a reconnect as mandatory rather than optional.
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (myTrafficXLogoCtrl.Checked)
        }   // private void myTrafficXLogoCtrl_CheckedChanged ()

        private void ut2AiLogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (ut2AiLogosCtrl.Checked)
            {
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.UT2;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (ut2AiLogosCtrl.Checked)
        }   // private void ut2AiLogosCtrl_CheckedChanged ()

        private void trafficXLogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (trafficXLogosCtrl.Checked)
            {
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.TRAFFIC_X;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (trafficXLogosCtrl.Checked)
        }   // private void trafficXLogosCtrl_CheckedChanged ()

        private void orbxLogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (orbxLogosCtrl.Checked)
            {
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.ORBX_FTX;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (orbxLogosCtrl.Checked)
        }   // private void orbxLogosCtrl_CheckedChanged ()

        private void woaiLogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (woaiLogosCtrl.Checked)
            {
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.WOAI;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (woaiLogosCtrl.Checked)
        }   // private void woaiLogosCtrl_CheckedChanged ()

        private void noAiLogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (noAiLogosCtrl.Checked)
            {
                // Choosing no logo package still counts as a package change, so it also forces a
                // reconnect.
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.NONE;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (noAiLogosCtrl.Checked)
        }   // private void noAiLogosCtrl_CheckedChanged ()

        private void mtxUt2LogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (mtxUt2LogosCtrl.Checked)
            {
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.MTX_UT2;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (mtxUt2LogosCtrl.Checked)
        }   // private void mtxUt2LogosCtrl_CheckedChanged ()

        private void disposeSimConnect_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                // Storing the flag here only records the choice; this handler does not trigger a
                // reconnect.
                _settings.disposeSimConnect = disposeSimConnect.Checked;
                _settings.unSavedValues = true;

                SetUnSavedValuesVisibility(true);
            }   // if (!_supressEvents)
        }   // private void disposeSimConnect_CheckedChanged ()

        private void FollowAIInitialDistanceControl_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!_supressEvents)
            {
                // The distance text itself is not copied into _settings here; this handler only
                // raises the unsaved flag and shows the indicator.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }   // if (!_supressEvents)
        }   // private void FollowAIInitialDistanceControl_TextChanged ()

        private void DefaultDepartureFlapsCtrl_TextChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                // As with the distance field, the flaps text is not stored by this handler, only
                // flagged as unsaved.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }   // if (!_supressEvents)
        }   // private void DefaultDepartureFlapsCtrl_TextChanged ()

        private void DefaultNonBglDepTimesCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                // The setting is stored and the indicator shown, but _settings.unSavedValues is
                // not set here.
                _settings.defaultNonBglDepTime = DefaultNonBglDepTimesCtrl.Checked;
                SetUnSavedValuesVisibility(true);
            }   // if (!_supressEvents)
        }   // private void DefaultNonBglDepTimesCtrl_CheckedChanged ()

        private void DefaultNonBglArrTimesCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_supressEvents)
            {
                // Same as the departure-time handler: the value is stored and the indicator shown
                // without setting unSavedValues.
                _settings.defaultNonBglArrTime = DefaultNonBglArrTimesCtrl.Checked;
                SetUnSavedValuesVisibility(true);
            }   // if (!_supressEvents)
        }   // private void DefaultNonBglArrTimesCtrl_CheckedChanged ()

        private void trafficGlobalLogosCtrl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_supressEvents) return;
            if (trafficGlobalLogosCtrl.Checked)
            {
                // Uses the same check-only pattern as the other AI package options, so unchecking
                // this option leaves aiPackage as set by whichever option became checked.
                _settings.aiPackage = STB.Board.StbSettings.AI_PACKAGE.JF_TRAFFIC_GLOBAL;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }   // if (trafficGlobalLogosCtrl.Checked)
        }   // private void trafficGlobalLogosCtrl_CheckedChanged ()

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the form holds designer components, and it is
            // released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }   // if (disposing && components != null)
            // The base Form.Dispose must always run, whatever the value of disposing, so that the
            // form's window and its controls are released.
            base.Dispose(disposing);
        }   // protected override void Dispose ()
    }   // public sealed partial class SettingsNotebook
}   // namespace STB.Board
