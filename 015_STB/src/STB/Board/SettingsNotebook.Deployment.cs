/*
 * Builds the settings form's aircraft and airline data tables, and handles the form's deployment,
 * UT2/STB connection, display and colour controls. Most handlers copy a control's value into the
 * shared _settings object, mark it as unsaved and show the unsaved indicator. They skip that while
 * _supressEvents is set, though some handlers have no such guard. The deployment buttons call
 * Deploy or Remove on the invisible user aircraft or the STB server, then rerun
 * UpdateDeploymentLabelsVisibilty so labels and buttons match the new state. DeployUt2StbChanges
 * checks the port, hotkey and host fields in order and writes the configuration only when every
 * check passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using FSObjects;
using STB.Simulator;
using STB.Utilities;
using STB.Messages;
using STB.UacConfigurator;

namespace STB.Board
{
  public sealed partial class SettingsNotebook : Form
  {
    #region Class methods.

    /// <summary>
    /// Creates _aircraftDataTable with five typed columns in a fixed order: model name, ICAO code,
    /// and three unsigned 16-bit numeric columns. Column names come from Language.GetNLSText, so
    /// they follow the current language.
    /// </summary>
    private void CreateAircraftTable()
    {
      if (TraceLog.isActive) TraceLog.Write("SettingsNotebook: Creating Aircraft Table.");

      _aircraftDataTable = new DataTable("Aircraft Data");
      // String comparisons in this table, including the primary key's uniqueness check, respect
      // case, so "B737" and "b737" are two separate keys.
      _aircraftDataTable.CaseSensitive = true;
      DataColumn[] keys = new DataColumn[1];

      DataColumn nameColumn = new DataColumn();
      nameColumn.DataType = System.Type.GetType("System.String");
      nameColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT_MODEL);
      nameColumn.ReadOnly = false;
      // The model name is both Unique and the sole primary key, so adding a second row with an
      // identical name raises a ConstraintException.
      nameColumn.Unique = true;
      _aircraftDataTable.Columns.Add(nameColumn);
      // SetOrdinal pins each column to a fixed position, 0 for the name up to 4 for endurance.
      nameColumn.SetOrdinal(0);
      keys[0] = nameColumn;
      _aircraftDataTable.PrimaryKey = keys;

      DataColumn icaoColumn = new DataColumn();
      icaoColumn.DataType = System.Type.GetType("System.String");
      icaoColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.ICAO_CODE);
      icaoColumn.ReadOnly = false;
      icaoColumn.Unique = false;
      _aircraftDataTable.Columns.Add(icaoColumn);
      icaoColumn.SetOrdinal(1);

      DataColumn wtColumn = new DataColumn();
      // Typed as UInt16, so stored values must fall between 0 and 65535; each of the three numeric
      // defaults below fits that range.
      wtColumn.DataType = System.Type.GetType("System.UInt16");
      wtColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.WAKE_TURBULENCE);
      wtColumn.ReadOnly = false;
      wtColumn.Unique = false;
      // DefaultValue fills this cell when a new row is added without a value for it; the same
      // applies to the range and endurance defaults.
      wtColumn.DefaultValue = 3;
      _aircraftDataTable.Columns.Add(wtColumn);
      wtColumn.SetOrdinal(2);

      DataColumn rangeColumn = new DataColumn();
      rangeColumn.DataType = System.Type.GetType("System.UInt16");
      rangeColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.MAX_RANGE);
      rangeColumn.ReadOnly = false;
      rangeColumn.Unique = false;
      rangeColumn.DefaultValue = 10000;
      _aircraftDataTable.Columns.Add(rangeColumn);
      rangeColumn.SetOrdinal(3);

      DataColumn endurColumn = new DataColumn();
      endurColumn.DataType = System.Type.GetType("System.UInt16");
      endurColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.ENDURANCE);
      endurColumn.ReadOnly = false;
      endurColumn.Unique = false;
      endurColumn.DefaultValue = 300;
      _aircraftDataTable.Columns.Add(endurColumn);
      endurColumn.SetOrdinal(4);

    }//method: CreateAircraftTable

    /// <summary>
    /// Creates _airlinesDataTable the same way as the aircraft table: a case-sensitive, unique
    /// airline-name primary key, then four more columns at fixed ordinals 1 to 4.
    /// </summary>
    private void CreateAirlinesTable()
    {
      if (TraceLog.isActive) TraceLog.Write("SettingsNotebook: Creating Airlines Table.");

      _airlinesDataTable = new DataTable("Airline Data");
      _airlinesDataTable.CaseSensitive = true;
      DataColumn[] keys = new DataColumn[1];

      DataColumn nameColumn = new DataColumn();
      nameColumn.DataType = System.Type.GetType("System.String");
      nameColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.AIRLINE_NAME);
      nameColumn.ReadOnly = false;
      nameColumn.Unique = true;
      _airlinesDataTable.Columns.Add(nameColumn);
      nameColumn.SetOrdinal(0);
      keys[0] = nameColumn;
      _airlinesDataTable.PrimaryKey = keys;

      DataColumn telColumn = new DataColumn();
      telColumn.DataType = System.Type.GetType("System.String");
      telColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.CONNECTION_CODE);
      telColumn.ReadOnly = false;
      telColumn.Unique = false;
      _airlinesDataTable.Columns.Add(telColumn);
      telColumn.SetOrdinal(1);

      DataColumn iataColumn = new DataColumn();
      iataColumn.DataType = System.Type.GetType("System.String");
      // Unlike the other columns, the IATA and ICAO column names are fixed literals, so they stay
      // the same whatever language Language.GetNLSText is using.
      iataColumn.ColumnName = "IATA Code";
      iataColumn.ReadOnly = false;
      iataColumn.Unique = false;
      _airlinesDataTable.Columns.Add(iataColumn);
      iataColumn.SetOrdinal(2);

      DataColumn icaoColumn = new DataColumn();
      icaoColumn.DataType = System.Type.GetType("System.String");
      icaoColumn.ColumnName = "ICAO Code";
      icaoColumn.ReadOnly = false;
      icaoColumn.Unique = false;
      _airlinesDataTable.Columns.Add(icaoColumn);
      icaoColumn.SetOrdinal(3);

      DataColumn flightTypeColumn = new DataColumn();
      // This column is typed with the Aircraft.FLIGHT_TYPE enum rather than a string, so its cells
      // hold enum values.
      flightTypeColumn.DataType = typeof(Aircraft.FLIGHT_TYPE);
      flightTypeColumn.ColumnName = Language.GetNLSText(Language.STRING_KEYS.FLIGHT_TYPE);
      flightTypeColumn.ReadOnly = false;
      flightTypeColumn.Unique = false;
      _airlinesDataTable.Columns.Add(flightTypeColumn);
      flightTypeColumn.SetOrdinal(4);

    }//method: CreateAirlinesTable

    /// <summary>
    /// The setting is copied only when events aren't suppressed, but the reconnect state and the
    /// unsaved flag below are set on every call.
    /// </summary>
    private void FoldToUpperControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents) _settings.foldToUpperCase = FoldToUpperControl.Checked;
      SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
      _settings.unSavedValues = true;
      SetUnSavedValuesVisibility(true);
    }//method: FoldToUpperControl_CheckedChanged

    /// <summary>
    /// A change to this option marks an FS reconnect as optional, not mandatory.
    /// </summary>
    private void RecoverTaxiInKillControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.recoverTaxiInKill = RecoverTaxiInKillControl.Checked;
        SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: RecoverTaxiInKillControl_CheckedChanged

    /// <summary>
    /// Rereads the mode radio buttons and turns the prediction controls off for detailed mode;
    /// _displayModeChanged tells the rest of the form that the display mode changed.
    /// </summary>
    private void DetailedModeButton_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        InterpretModeButtons();
        SetPredictionControlsState(false);
        _displayModeChanged = true;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }

      // Runs even while events are suppressed, so the two period controls are enabled after every
      // mode change.
      SetTerminatedVisibility(true);
    }//method: DetailedModeButton_CheckedChanged

    /// <summary>
    /// Enables or disables both the terminated-arrivals and the remove-departures period controls
    /// together.
    /// </summary>
    private void SetTerminatedVisibility(bool enabled)
    {
      TerminatedArrivalPeriodControl.Enabled = enabled;
      RemoveDeparturesPeriodControl.Enabled = enabled;
    }

    /// <summary>
    /// Only marks settings as unsaved; the period value itself is not copied into _settings here.
    /// </summary>
    private void RemoveDeparturesPeriodControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: RemoveDeparturesPeriodControl_TextChanged

    /// <summary>
    /// While _supressEvents is set, the checkbox state is not written to _settings.
    /// </summary>
    private void RecoverStuckAircraftControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.recoverStuckAircraft = RecoverStuckAircraftControl.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: RecoverStuckAircraftControl_CheckedChanged

    /// <summary>
    /// Copies the shadow view-switch option into _settings unless events are suppressed.
    /// </summary>
    private void SwitchOnShadowControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.switchViewForShadow = SwitchOnShadowControl.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: SwitchOnShadowControl_CheckedChanged

    /// <summary>
    /// Sets the deployability and deployement status visibilities.
    /// </summary>
    private void UpdateDeploymentLabelsVisibilty()
    {
      // Both IsDeployable calls receive this variable by reference and can write a reason into it;
      // the text is not shown here.
      string msg = null;

      // When the invisible aircraft can't be deployed, the whole group is disabled and the no-FS
      // icon and label are shown. The installed labels and buttons inside keep whatever state they
      // had.
      if (_invisibleUserAircraft.IsDeployable(ref msg))
      {
        InvisibleAircraftGroup.Enabled = true;
        IANoFSIcon.Visible = false;
        IANoFSLabel.Visible = false;

        // Installed and not-installed states are mutually exclusive: only one label is visible,
        // and only Remove or Deploy is enabled, never both.
        if (_invisibleUserAircraft.IsDeployed())
        {
          IAInstalledLabel.Visible = true;
          IANotInstalledLabel.Visible = false;
          IADeployButton.Enabled = false;
          IARemoveButton.Enabled = true;
        }
        else
        {
          IAInstalledLabel.Visible = false;
          IANotInstalledLabel.Visible = true;
          IADeployButton.Enabled = true;
          IARemoveButton.Enabled = false;
        }
      }
      else
      {
        // Disabling the group makes every control inside it inactive.
        InvisibleAircraftGroup.Enabled = false;
        IANoFSIcon.Visible = true;
        IANoFSLabel.Visible = true;
      }

      // The STB server section follows the same pattern, but its installed state is read through
      // SetStbPluginControlsState.
      if (_stbServer.IsDeployable(ref msg))
      {
        STBServerGroup.Enabled = true;
        SSNoFSIcon.Visible = false;
        SSNoFSLabel.Visible = false;
        // Called only when the server is deployable; otherwise the plugin labels and buttons are
        // left as they were.
        SetStbPluginControlsState();
      }
      else
      {
        STBServerGroup.Enabled = false;
        SSNoFSIcon.Visible = true;
        SSNoFSLabel.Visible = true;
      }
    }//method: UpdateDeploymentLabelsVisibilty

    /// <summary>
    /// Shows the STB plugin's installed or not-installed state and enables the matching button,
    /// plus the C run-time install control when installed. The "&gt; " and "&lt; " trace lines mark
    /// entry and exit.
    /// </summary>
    private void SetStbPluginControlsState()
    {
      if (TraceLog.isActive) TraceLog.Write("> WizardStatus.SetStbPluginControlsState");
      // IsDeployed can throw; the catch reports the error instead of letting it leave this method.
      try
      {
        if (_stbServer.IsDeployed())
        {
          SSInstalledLabel.Visible = true;
          SSNotInstalledLabel.Visible = false;
          SSDeployButton.Enabled = false;
          SSRemoveButton.Enabled = true;
          InstallCRunTimeControl.Enabled = true;
        }
        else
        {
          SSInstalledLabel.Visible = false;
          SSNotInstalledLabel.Visible = true;
          SSDeployButton.Enabled = true;
          SSRemoveButton.Enabled = false;
          // The run-time install button is available only while the plugin is installed.
          InstallCRunTimeControl.Enabled = false;
        }
      }
      catch (Exception err)
      {
        string message = "An error occurred while checking the " + FlightSimulator.GetSimulatorName() +
                         " dll.xml file, located in " + FileHelper.Instance.GetSimAppDataFolder() +
                         ".  The file may have an incorrect structure.  As a result of this error, the deployment status " +
                         "of the STB Simulator Plugin cannot be determined which may lead to incorrect" +
                         " scheduled flight predictions and problems deleting AI aircraft." +
                         "  The details of the error are:\n\n" + err.ToString();

        MessageBox.Show(this, message, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
        if (TraceLog.isActive) TraceLog.Write("WizardStatus.SetStbPluginControlsState: " + message);
        // After an error both status labels are hidden and both buttons disabled, so neither state
        // is shown. InstallCRunTimeControl keeps its previous state.
        SSInstalledLabel.Visible = false;
        SSNotInstalledLabel.Visible = false;
        SSDeployButton.Enabled = false;
        SSRemoveButton.Enabled = false;
      }

      if (TraceLog.isActive) TraceLog.Write("< WizardStatus.SetStbPluginControlsState");
    }//method: SetStbPluginControlsState

    #endregion Class methods.

    #region Event handlers

    /// <summary>
    /// On success the labels are refreshed and a simulator restart is flagged; on failure only the
    /// reason from Deploy is shown and the panel is left unchanged.
    /// </summary>
    private void IADeployButton_Click(object sender, EventArgs e)
    {
      string msg = null;

      if (_invisibleUserAircraft.Deploy(ref msg))
      {
        UpdateDeploymentLabelsVisibilty();
        SetRestartFSState(true);
      }
      else
      {
        // msg holds the failure reason Deploy wrote through its ref parameter.
        Language.Dialogue("The WeltaTor Invisible User Aircraft cannot be deployed for the following reason:\n" + msg);
      }
    }//method: IADeployButton_Click

    /// <summary>
    /// Remove returns no result, so the labels are always refreshed and a restart is always flagged
    /// afterwards.
    /// </summary>
    private void IARemoveButton_Click(object sender, EventArgs e)
    {
      _invisibleUserAircraft.Remove();
      UpdateDeploymentLabelsVisibilty();
      SetRestartFSState(true);
    }//method: IARemoveButton_Click

    /// <summary>
    /// Called whenever the deployment button is pushed on the 'Status' panel.
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">Event</param>
    private void SSDeployButton_Click(object sender, EventArgs e)
    {
      string msg = null;
      // Same flow as the invisible-aircraft deploy: refresh labels and flag a restart only when
      // Deploy returns true.
      if (_stbServer.Deploy(ref msg))
      {
        UpdateDeploymentLabelsVisibilty();
        SetRestartFSState(true);
      }
      else
      {
        Language.Dialogue("The STB Simulator Plug-in cannot be deployed for the following reason:\n" + msg);
      }
    }//method: SSDeployButton_Click

    /// <summary>
    /// Called when the uninstall button is pushed on the 'Status' panel of the settings notebook.
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">Event</param>
    private void SSRemoveButton_Click(object sender, EventArgs e)
    {
      // The panel is refreshed after removal whatever Remove did, because
      // UpdateDeploymentLabelsVisibilty queries the actual deployed state again.
      _stbServer.Remove();
      UpdateDeploymentLabelsVisibilty();
      SetRestartFSState(true);
    }//method: SSRemoveButton_Click

    /// <summary>
    /// Called when the C 2008 run-time needs to be installed.
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">Event</param>
    private void InstallC2008Control_Click(object sender, EventArgs e)
    {
      // A simulator restart is flagged after the run-time installer is started.
      Platform.InstallC2008();
      SetRestartFSState(true);
    }//method: InstallC2008Control_Click

    /// <summary>
    /// Besides marking unsaved values, this change shows the FS reconnect indicator.
    /// </summary>
    private void UseSTBServerDeleteAIControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.useSTBServerForDeleteAI = UseSTBServerDeleteAIControl.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
        // Uses SetFSReconnectVisibility directly rather than SetFSReconnectState like the other
        // handlers.
        SetFSReconnectVisibility(true);
      }
    }//method: UseSTBServerDeleteAIControl_CheckedChanged

    /// <summary>
    /// Mirrors DetailedModeButton_CheckedChanged, except that the prediction controls are enabled.
    /// </summary>
    private void PredictionButton_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        InterpretModeButtons();
        SetPredictionControlsState(true);
        _displayModeChanged = true;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }

      SetTerminatedVisibility(true);
    }//method: PredictionButton_CheckedChanged

    /// <summary>
    /// FontButton_Click updates the given sample control and returns the chosen font. A null result
    /// leaves the stored font as it was.
    /// </summary>
    private void RadioAndIndicatorsFontButton_Click(object sender, EventArgs e)
    {
      Font newFont = FontButton_Click(RadioAndIndicatorsFontControl, _settings.rbiFont);

      // The same null check guards the date and airport font handlers below.
      if (newFont != null) _settings.rbiFont = newFont;
    }//method: RadioAndIndicatorsFontButton_Click

    private void FSDateFontButton_Click(object sender, EventArgs e)
    {
      Font newFont = FontButton_Click(FSDateFontCtrl, _settings.fsDateFont);

      if (newFont != null) _settings.fsDateFont = newFont;
    }//method: FSDateFontButton_Click

    private void AirportFontButton_Click(object sender, EventArgs e)
    {
      Font newFont = FontButton_Click(AirportFontControl, _settings.airportSelectionFont);

      if (newFont != null) _settings.airportSelectionFont = newFont;
    }//method: AirportFontButton_Click

    /// <summary>
    /// Called whenever the UT2 Deploy Changes button is pushed.  The UT2 and STB values are
    /// checked and, when valid, deployed.
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">Event</param>
    private void ut2DeployButton_Click(object sender, EventArgs e)
    {
      if (!_supressEvents) DeployUt2StbChanges();
    }//method: ut2DeployButton_Click

    /// <summary>
    /// Called when the UT2 values are to be deployed without saving the whole settings file.
    /// Checks the validity of all entries and prompts the user with an appropriate message.
    /// </summary>
    /// <returns>True if the change was deployed, false otherwise.</returns>
    private bool DeployUt2StbChanges()
    {
      // Checks run in a fixed order: UT2 port, hotkey, host name, STB data server port. The first
      // failure shows a dialogue and returns false before anything is written.
      int port = 0;

      // TryParse rejects non-numeric text, and the bounds keep 1 to 65535. For example "0" and
      // "70000" are refused, while "8000" passes.
      if (!int.TryParse(ut2XmitPortControl.Text, out port) || port < 1 || port > UInt16.MaxValue)
      {
        Language.Dialogue("Value " + ut2XmitPortControl.Text + " is invalid for the UT2 Transmission " +
                          "port number.  Please select a value between 1 and 65535.");
        return false;
      }

      // The hotkey is required only while its control is enabled; Trim makes a value of only
      // spaces count as blank.
      if (ut2HotKeyControl.Enabled && ut2HotKeyControl.Text.Trim() == "")
      {
        Language.Dialogue("You must specify a non-blank value for the UT2 Start Transmission Hotkey.");
        return false;
      }

      // The trimmed host name is what gets written to the configuration below.
      string simHost = SimHostNameCtrl.Text.Trim();
      if (SimHostNameCtrl.Enabled && simHost == "")
      {
        Language.Dialogue("You must specify a non-blank value for the " + FlightSimulator.GetSimulatorName()  +
                          " Computer Name.");

        return false;
      }

      //STB Data Server port.
      int sdsPort = 0;

      // Same range rule as the UT2 port: 1 to UInt16.MaxValue.
      if (!int.TryParse(StbDsPortControl.Text, out sdsPort) || sdsPort < 1 || sdsPort > UInt16.MaxValue)
      {
        Language.Dialogue("Value " + StbDsPortControl.Text + " is invalid for the STB Data Server port number.  " +
                          "Please select a value between 1 and 65535.");
        return false;
      }

      //Values valid.  Send...
      string uacCommand = "";
      // The UT2 part runs only when FindSimConnect returns null. In that case the UT2 hotkey and
      // port are set and deployed locally.
      if (FileHelper.FindSimConnect() == null)
      {
        _ut2.Set(ut2HotKeyControl.Text, port);
        string msg = null;
        // The failure text written into msg, and Deploy's result, are not examined here.
        _ut2.Deploy(ref msg);
        // The UT2 part of the elevated command is built only when the reported OS version is above
        // 5; on other systems uacCommand stays empty.
        if (Platform.GetOsVersion() > 5)
          uacCommand = Helper.BuildUt2DeploymentString(ut2HotKeyControl.Text, "localhost", port);
      }

      // The STB executable configuration is updated on every valid call, whether or not UT2 was
      // deployed.
      _stbExeConfig.Update(port, simHost, sdsPort);
      // The STB string is appended after any UT2 string, so one ApplyConfiguration call carries
      // both parts. On OS version 5 or lower no elevated command is sent.
      if (Platform.GetOsVersion() > 5)
      {
        uacCommand += Helper.BuildStbDeploymentString(simHost, sdsPort, port);
        UacElevated.ApplyConfiguration(uacCommand);
      }

      // True means the values passed validation and were handed on; the deploy and update calls
      // above don't change it.
      return  true;
    }//method: DeployUt2StbChanges
    /// <summary>
    /// Editing the hotkey sets _ut2Updated and flags a simulator restart.
    /// </summary>
    private void ut2HotKeyControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _ut2Updated = true;
        SetRestartFSState(true);
      }
    }//method: ut2HotKeyControl_TextChanged

    /// <summary>
    /// A port change requires a board restart. When no SimConnect is found, the local UT2 also
    /// needs a simulator restart.
    /// </summary>
    private void ut2XmitPortControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _ut2Updated = true;
        SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
        //No UT2 Version.
        if (FileHelper.FindSimConnect() == null) SetRestartFSState(true);
      }
    }//method: ut2XmitPortControl_TextChanged

    /// <summary>
    /// A host-name change sets _ut2Updated and requires restarting the board.
    /// </summary>
    private void FsxHostnameControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _ut2Updated = true;
        SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
      }
    }//method: FsxHostnameControl_TextChanged

    private void StbDsPortControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _ut2Updated = true;
        SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
      }
    }//method: StbDsPortControl_TextChanged

    /// <summary>
    /// Toggles the visible flag of the departure column-properties entry at index 36, then marks
    /// settings unsaved.
    /// </summary>
    private void ShowDepUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        if (TraceLog.isActive) TraceLog.Write("> ShowDepUt2IdCtrl_CheckedChanged()");

        //Get a reference to our column.
        AIColumnProperties column = (AIColumnProperties)_settings.depColProps[36];

        //Change the state.
        column.visible = ShowDepUt2IdCtrl.Checked;

        //Save the changes.
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);

        if (TraceLog.isActive) TraceLog.Write("< ShowDepUt2IdCtrl_CheckedChanged() Visible:" + column.visible);
      }
    }//method: ShowDepUt2IdCtrl_CheckedChanged

    /// <summary>
    /// Copies the checkbox state and shows the unsaved indicator; _settings.unSavedValues is not
    /// set here.
    /// </summary>
    private void hideNISAircraftControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.hideNotInService = hideNISAircraftControl.Checked;
        SetUnSavedValuesVisibility(true);
      }
    }//method: hideNISAircraftControl_CheckedChanged

    private void HideIncompleteFlightsControl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.hideIncomplete = HideIncompleteFlightsControl.Checked;
        SetUnSavedValuesVisibility(true);
      }
    }//method: HideIncompleteFlightsControl_CheckedChanged

    /// <summary>
    /// Empty text is skipped, so clearing the box leaves the previous period in _settings.
    /// </summary>
    private void PredictionPeriodControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents && PredictionPeriodControl.Text != "")
      {
        UInt32 value = Convert.ToUInt32(PredictionPeriodControl.Text);

        // The entry is read as hours and stored as seconds: "2" becomes 2 × 3600 = 7200.
        _settings.predictionPeriod = value * 3600; //Convert to seconds.
        _displayModeChanged = true;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: PredictionPeriodControl_TextChanged

    private void AirportThresholdControl_TextChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: AirportThresholdControl_TextChanged

    /// <summary>
    /// Stores AirportRealityBubbleControl's state in listAirportsOutsideBubble, whatever this
    /// handler's name says.
    /// </summary>
    private void checkBox8_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.listAirportsOutsideBubble = AirportRealityBubbleControl.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: checkBox8_CheckedChanged

    private void checkBox9_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.showTodaysDataOnly = ShowTodaysDataOnly.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: checkBox9_CheckedChanged

    /// <summary>
    /// After storing the flag, SetUt2ControlState updates the UT2 controls to match.
    /// </summary>
    private void EnableUT2Support_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.ut2Enabled = EnableUT2Support.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
        SetUt2ControlState();
      }
    }//method: EnableUT2Support_CheckedChanged

    /// <summary>
    /// Only flags that the display mode changed; the value is read in the TextChanged handler.
    /// </summary>
    private void PredictionPeriodControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _displayModeChanged = true;
      }
    }//method: PredictionPeriodControl_SelectedIndexChanged

    /// <summary>
    /// Sets _displayModeChanged and shows the unsaved indicator; the VFR handler below does the
    /// same.
    /// </summary>
    private void HonourIfrSliders_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.honourIfrSliders = HonourIfrSliders.Checked;
        _displayModeChanged = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: HonourIfrSliders_CheckedChanged

    private void HonourVfrSliders_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        _settings.honourVfrSliders = HonourVfrSliders.Checked;
        _displayModeChanged = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: HonourVfrSliders_CheckedChanged

    /// <summary>
    /// Enables or disables the alternate-colour swatch and its button together.
    /// </summary>
    private void SetCacControlState(bool enabled)
    {
      CAC_Colour.Enabled = enabled;
      CAC_ColourButton.Enabled = enabled;
    }

    /// <summary>
    /// These radio handlers don't test Checked or _supressEvents, so each one runs the same whether
    /// its button was checked or unchecked. Only Off disables the colour picker.
    /// </summary>
    private void CAC_Off_CheckedChanged(object sender, EventArgs e)
    {
      SetCacControlState(false);
      _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.OFF;
    }//method: CAC_Off_CheckedChanged

    private void CAC_Airport_CheckedChanged(object sender, EventArgs e)
    {
      SetCacControlState(true);
      _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS;
    }//method: CAC_Airport_CheckedChanged

    private void CAC_Schedule_CheckedChanged(object sender, EventArgs e)
    {
      SetCacControlState(true);
      _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES;
    }//method: CAC_Schedule_CheckedChanged

    private void CAC_Code_CheckedChanged(object sender, EventArgs e)
    {
      SetCacControlState(true);
      _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER;
    }//method: CAC_Code_CheckedChanged

    private void CAC_Remark_CheckedChanged(object sender, EventArgs e)
    {
      SetCacControlState(true);
      _settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.STATES;
    }//method: CAC_Remark_CheckedChanged

    /// <summary>
    /// The dialogue opens with the stored colour. Only OK updates the swatch and the setting;
    /// cancelling leaves both unchanged.
    /// </summary>
    private void CAC_ColourButton_Click(object sender, EventArgs e)
    {
      aColourDialogue.Color = _settings.alternateColumnColour;

      if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
      {
        CAC_Colour.BackColor = aColourDialogue.Color;
        _settings.alternateColumnColour = aColourDialogue.Color;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: CAC_ColourButton_Click

    /// <summary>
    /// Clicking the swatch itself behaves exactly like the colour button.
    /// </summary>
    private void CAC_Colour_Click(object sender, EventArgs e)
    {
      CAC_ColourButton_Click(sender, e);
    }//method: CAC_Colour_Click

    /// <summary>
    /// The context-colour controls are enabled or disabled before the suppression check, so they
    /// follow the checkbox even while the form is filling in its values.
    /// </summary>
    private void CC_EnableControl_CheckedChanged(object sender, EventArgs e)
    {
      SetContextColourControlsState();

      if (!_supressEvents)
      {
        _settings.enableContextColours = CC_EnableControl.Checked;
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
      }
    }//method: CC_EnableControl_CheckedChanged

    /// <summary>
    /// Sets all 25 context-colour controls (label, sample, text button, fill button and transparent
    /// box for each of five states) to the enable checkbox's state.
    /// </summary>
    private void SetContextColourControlsState()
    {
      CC_ArrivedFillButton.Enabled = CC_EnableControl.Checked;
      CC_ArrivedLabel.Enabled = CC_EnableControl.Checked;
      CC_ArrivedSample.Enabled = CC_EnableControl.Checked;
      CC_ArrivedTextButton.Enabled = CC_EnableControl.Checked;
      CC_ArrivedTFill.Enabled = CC_EnableControl.Checked;
      CC_BoardingFillButton.Enabled = CC_EnableControl.Checked;
      CC_BoardingLabel.Enabled = CC_EnableControl.Checked;
      CC_BoardingSample.Enabled = CC_EnableControl.Checked;
      CC_BoardingTextButton.Enabled = CC_EnableControl.Checked;
      CC_BoardingTFill.Enabled = CC_EnableControl.Checked;
      CC_CancelledFillButton.Enabled = CC_EnableControl.Checked;
      CC_CancelledLabel.Enabled = CC_EnableControl.Checked;
      CC_CancelledSample.Enabled = CC_EnableControl.Checked;
      CC_CancelledTextButton.Enabled = CC_EnableControl.Checked;
      CC_CancelledTFill.Enabled = CC_EnableControl.Checked;
      CC_DelayedFillButton.Enabled = CC_EnableControl.Checked;
      CC_DelayedLabel.Enabled = CC_EnableControl.Checked;
      CC_DelayedSample.Enabled = CC_EnableControl.Checked;
      CC_DelayedTextButton.Enabled = CC_EnableControl.Checked;
      CC_DelayedTFill.Enabled = CC_EnableControl.Checked;
      CC_DepartedLabel.Enabled = CC_EnableControl.Checked;
      CC_DepartedSample.Enabled = CC_EnableControl.Checked;
      CC_DepartedTextButton.Enabled = CC_EnableControl.Checked;
      CC_DepartedFillButton.Enabled = CC_EnableControl.Checked;
      CC_DepartedTFill.Enabled = CC_EnableControl.Checked;
    }//method: SetContextColourControlsState

    /// <summary>
    /// currentColour is passed by reference, so the assignments below change the _settings field
    /// the caller named directly. isForeColour chooses between the text colour and the fill colour.
    /// </summary>
    private void PresentCCDialogue(ref StbSettings.TextColour currentColour, TextBox sample, Boolean isForeColour)
    {
      if (isForeColour) aColourDialogue.Color = currentColour.fore;
      else aColourDialogue.Color = currentColour.fill;

      // Only OK changes anything; the sample is updated together with the stored colour so the
      // preview matches the setting.
      if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
      {
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);
        if (isForeColour)
        {
          sample.ForeColor = aColourDialogue.Color;
          currentColour.fore = aColourDialogue.Color;
        }
        else
        {
          sample.BackColor = aColourDialogue.Color;
          currentColour.fill = aColourDialogue.Color;
        }
      }
    }//method: PresentCCDialogue

    private void CC_BoardingTextButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.boardingTextColours, CC_BoardingSample, true);
    }//method: CC_BoardingTextButton_Click

    private void CC_BoardingFillButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.boardingTextColours, CC_BoardingSample, false);
    }//method: CC_BoardingFillButton_Click

    /// <summary>
    /// When transparent fill is on, the sample shows row1BackColour and the fill button is
    /// disabled. The stored fill colour is kept, so unchecking restores it. The departed, arrived,
    /// delayed and cancelled handlers below follow the same pattern.
    /// </summary>
    private void CC_BoardingTFill_CheckedChanged(object sender, EventArgs e)
    {
      _settings.boardingTextColours.transparentFill = CC_BoardingTFill.Checked;
      if (CC_BoardingTFill.Checked)
      {
        CC_BoardingSample.BackColor = _settings.row1BackColour;
        CC_BoardingFillButton.Enabled = false;
      }
      else
      {
        CC_BoardingSample.BackColor = _settings.boardingTextColours.fill;
        CC_BoardingFillButton.Enabled = true;
      }
    }//method: CC_BoardingTFill_CheckedChanged

    private void CC_DepartedTextButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.departedTextColours, CC_DepartedSample, true);
    }//method: CC_DepartedTextButton_Click

    private void CC_DepartedFillButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.departedTextColours, CC_DepartedSample, false);
    }//method: CC_DepartedFillButton_Click

    private void CC_DepartedTFill_CheckedChanged(object sender, EventArgs e)
    {
      _settings.departedTextColours.transparentFill = CC_DepartedTFill.Checked;
      if (CC_DepartedTFill.Checked)
      {
        CC_DepartedSample.BackColor = _settings.row1BackColour;
        CC_DepartedFillButton.Enabled = false;
      }
      else
      {
        CC_DepartedSample.BackColor = _settings.departedTextColours.fill;
        CC_DepartedFillButton.Enabled = true;
      }
    }//method: CC_DepartedTFill_CheckedChanged

    private void CC_ArrivedText_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.arrivedTextColours, CC_ArrivedSample, true);
    }//method: CC_ArrivedText_Click

    private void CC_ArrivedFill_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.arrivedTextColours, CC_ArrivedSample, false);
    }//method: CC_ArrivedFill_Click

    private void CC_ArrivedTFill_CheckedChanged(object sender, EventArgs e)
    {
      _settings.arrivedTextColours.transparentFill = CC_ArrivedTFill.Checked;
      if (CC_ArrivedTFill.Checked)
      {
        CC_ArrivedSample.BackColor = _settings.row1BackColour;
        CC_ArrivedFillButton.Enabled = false;
      }
      else
      {
        CC_ArrivedSample.BackColor = _settings.arrivedTextColours.fill;
        CC_ArrivedFillButton.Enabled = true;
      }
    }//method: CC_ArrivedTFill_CheckedChanged

    private void CC_DelayedTextButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.delayedTextColours, CC_DelayedSample, true);
    }//method: CC_DelayedTextButton_Click

    private void CC_DelayedFillButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.delayedTextColours, CC_DelayedSample, false);
    }//method: CC_DelayedFillButton_Click

    private void CC_DelayedTFill_CheckedChanged(object sender, EventArgs e)
    {
      _settings.delayedTextColours.transparentFill = CC_DelayedTFill.Checked;
      if (CC_DelayedTFill.Checked)
      {
        CC_DelayedSample.BackColor = _settings.row1BackColour;
        CC_DelayedFillButton.Enabled = false;
      }
      else
      {
        CC_DelayedSample.BackColor = _settings.delayedTextColours.fill;
        CC_DelayedFillButton.Enabled = true;
      }
    }//method: CC_DelayedTFill_CheckedChanged

    private void CC_CancelledTextButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.cancelledTextColours, CC_CancelledSample, true);
    }//method: CC_CancelledTextButton_Click

    private void CC_CancelledFillButton_Click(object sender, EventArgs e)
    {
      PresentCCDialogue(ref _settings.cancelledTextColours, CC_CancelledSample, false);
    }//method: CC_CancelledFillButton_Click

    private void CC_CancelledTFill_CheckedChanged(object sender, EventArgs e)
    {
      _settings.cancelledTextColours.transparentFill = CC_CancelledTFill.Checked;
      if (CC_CancelledTFill.Checked)
      {
        CC_CancelledSample.BackColor = _settings.row1BackColour;
        CC_CancelledFillButton.Enabled = false;
      }
      else
      {
        CC_CancelledSample.BackColor = _settings.cancelledTextColours.fill;
        CC_CancelledFillButton.Enabled = true;
      }
    }//method: CC_CancelledTFill_CheckedChanged

    /// <summary>
    /// No suppression check: the auto-dock flag is stored and marked unsaved on every change,
    /// including changes made in code.
    /// </summary>
    private void AutoDock_CheckedChanged(object sender, EventArgs e)
    {
      if (TraceLog.isActive) TraceLog.Write("> AutoDock_CheckedChanged()");

      _settings.autoDock = AutoDock.Checked;
      _settings.unSavedValues = true;
      SetUnSavedValuesVisibility(true);

      if (TraceLog.isActive) TraceLog.Write("< AutoDock_CheckedChanged() Autodock:" + AutoDock.Checked);
    }//method: AutoDock_CheckedChanged

    private void AvionicsFinalCall_CheckedChanged(object sender, EventArgs e)
    {
      if (TraceLog.isActive) TraceLog.Write("> AvionicsFinalCall_CheckedChanged()");

      // The final-call event takes one of two values: the avionics switch when checked, otherwise
      // the seatbelt switch.
      if (AvionicsFinalCall.Checked)
      {
        _settings.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;
        if (TraceLog.isActive) TraceLog.Write("> AvionicsFinalCall_CheckedChanged() Avionics Switch.");
      }
      else
      {
        _settings.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH;
        if (TraceLog.isActive) TraceLog.Write("> AvionicsFinalCall_CheckedChanged() Seatbelt Switch.");
      }
      _settings.unSavedValues = true;
      SetUnSavedValuesVisibility(true);

      if (TraceLog.isActive) TraceLog.Write("< AvionicsFinalCall_CheckedChanged()");
    }//method: AvionicsFinalCall_CheckedChanged

    /// <summary>
    /// Sets the visible flag of the arrival column-properties entry at index 5 from the checkbox,
    /// then marks settings unsaved.
    /// </summary>
    private void ShowArrFlightNumCtl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        if (TraceLog.isActive) TraceLog.Write("> ShowArrFlightNumCtl_CheckedChanged()");

        //Get a reference to our column.
        AIColumnProperties column =
         (AIColumnProperties)_settings.arrColProps[5];

        //Change the state.
        column.visible = ShowArrFlightNumCtrl.Checked;

        //Save the changes.
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);

        if (TraceLog.isActive) TraceLog.Write("< ShowArrFlightNumCtl_CheckedChanged() Visible:" + column.visible);
      }//if not suppressed.
    }//method: ShowArrFlightNumCtl_CheckedChanged

    /// <summary>
    /// Same as the flight-number handler, but for the arrival column-properties entry at index 24.
    /// </summary>
    private void ShowArrFlightTypeCtrl_CheckedChanged(object sender, EventArgs e)
    {
      if (!_supressEvents)
      {
        if (TraceLog.isActive) TraceLog.Write("> ShowArrFlightTypeCtrl_CheckedChanged()");

        //Get a reference to our column.
        AIColumnProperties column =
         (AIColumnProperties)_settings.arrColProps[24];

        //Change the state.
        column.visible = ShowArrFlightTypeCtrl.Checked;

        //Save the changes.
        _settings.unSavedValues = true;
        SetUnSavedValuesVisibility(true);

        if (TraceLog.isActive) TraceLog.Write("< ShowArrFlightTypeCtrl_CheckedChanged() Visible:" + column.visible);
      }//if not suppressed.
    }//method: ShowArrFlightTypeCtrl_CheckedChanged

    #endregion Event handlers
  }
}
