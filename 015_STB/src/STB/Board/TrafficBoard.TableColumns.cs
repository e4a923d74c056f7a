/*
 * Builds the schema of the AI traffic DataTable, switches grid columns between the arrivals,
 * departures and all-traffic layouts, and builds the row filter for a flight view.
 * CreateDataTables adds the traffic table to _aiDataSet next to the airline logos table, links the
 * two by a relation, and derives each row's logo from it. The ordinals fixed there are the indexes
 * that the Show methods and the primary key code later reach through (int)AI_DATA_TABLE_COLUMNS
 * casts, on the table and on the grid alike. The Show methods swap paired arrival and departure
 * columns and add or remove header prefixes on the upper grid. ApplyDataFilter reads
 * _selectedAirportCode, _liveSettings and the custom filter controls, writes a DataView RowFilter,
 * and then puts the sort glyph back on a visible column.
 */
using System;
using System.Windows.Forms;
using System.Data;

using STB.Utilities;
using STB.Messages;

using ExternalSharing;
using FSObjects;
using static FSObjects.Aircraft;
using static FSObjects.Flights;

namespace STB.Board {
	/// <summary>
	/// The main Traffic Board user interface form.
	/// </summary>
	public abstract partial class TrafficBoard : Form {
		/// <summary>
		/// Create the data table columns to be used by the data table.
		/// </summary>
		private void CreateDataTables() {
			// The logos table is built first because the relation set up below looks up
			// _aiDataSet.Tables["Airline Logos"] by name. If that table were not in the set yet,
			// the lookup would return null and the Columns access would throw.
			this.CreateLogosTable();

			// Data Table
			this._aiDataTable = new DataTable("AI Traffic Data");
			// The table has to be in the same DataSet as the logos table before the relation is
			// added, since a DataRelation only links columns whose tables share one DataSet.
			this._aiDataSet.Tables.Add(this._aiDataTable);

			// Every column follows the same pattern: create it, add it, then call SetOrdinal.
			// Columns are added in ordinal order, so SetOrdinal leaves each one where Add put it.
			// Positions 0 to 37 are what the other methods index by casting AI_DATA_TABLE_COLUMNS
			// to int, so inserting or reordering a column here changes which column those casts
			// reach.
			DataColumn col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME.ToString();
			col.Caption = "Scheduled Departure Time as local time (<Day> HH:MM).";
			col.DataType = Type.GetType("System.String");
			col.ReadOnly = false;
			col.Unique = false;
			// New rows start with DBNull here rather than an empty string, so a time that was
			// never set can be told apart from a blank one.
			col.DefaultValue = DBNull.Value;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(0);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME.ToString();
			col.Caption = "Scheduled Arrival Time as local time (<Day> HH:MM).";
			col.DataType = Type.GetType("System.String");
			col.ReadOnly = false;
			col.Unique = false;
			col.DefaultValue = DBNull.Value;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(1);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME.ToString();
			col.Caption = "ICAO Callsign associated with the flight operator/airline.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(2);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME.ToString();
			col.Caption = "Real world name associated with the flight operator/airline.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(3);

			//lookup logo from logos table
			DataColumn parentCol = this._aiDataSet.Tables["AI Traffic Data"].Columns[2]; 
			// Both link columns are chosen by position. At this point the traffic table holds only
			// four columns, so index 2 is ATC_AIRLINE_NAME, and index 0 is the first column of the
			// logos table. Moving any of the first four columns above would link a different
			// column to the logos.
			DataColumn childCol = this._aiDataSet.Tables["Airline Logos"].Columns[0]; 
			// The DataRelation constructor takes the parent column before the child, so whatever
			// the local names say, the logos column is the parent and the airline name column is
			// the child. With the default constraints, the logos column must hold unique values,
			// and a traffic row whose airline has no logo row is rejected while constraints are
			// enforced, unless the airline is DBNull. The relation must exist before the logo
			// column below is added, because that column's expression names it.
			this._aiDataSet.Relations.Add(new DataRelation("AirlineRelationship", childCol, parentCol)); 

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO.ToString();
			col.Caption = "A Graphical logo representing the flight operator/airline.";
			col.DataType = Type.GetType("System.Byte[]");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = true;
			col.Unique = false;
			// For each traffic row, the expression takes the "Airline Logo" value from the logos
			// row whose key matches the airline column, so that name must exist in the logos
			// table. A row with no matching parent gets DBNull. As a computed column, it changes
			// whenever the parent row or the airline value changes.
			col.Expression = "Parent(AirlineRelationship).[Airline Logo]";
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(4);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER.ToString();
			col.Caption = "Flight Code.  Content depends on the flight operator role, for example passenger flights use the IATA code and Flight Number.  May also contain NLS enabled words.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(5);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION.ToString();
			col.Caption = "Real World Departure Airport Name";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			// A ReadOnly column accepts a value only while the row is not yet in the table.
			// Assigning it after the row has been added throws a ReadOnlyException, so this
			// description must be filled in before Rows.Add.
			col.ReadOnly = true;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(6);

			col = new DataColumn();
			col.DataType = Type.GetType("System.String");
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION.ToString();
			col.Caption = "Real World Arrival Airport Name";
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(7);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION.ToString();
			col.Caption = "Flight state from the point of view of the departure airport.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(8);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION.ToString();
			col.Caption = "Flight state from the point of view of the arrival airport.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(9);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING.ToString();
			col.Caption = "Parking space (gate, ramp, etc.) allocated to the aircraft prior to departure.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(10);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING.ToString();
			col.Caption = "Parking space (gate, ramp, etc.) allocated to the aircraft prior on arrival.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(11);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY.ToString();
			col.Caption = "Runway allocated to the aircraft for departure.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(12);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY.ToString();
			col.Caption = "Runway allocated to the aircraft for arrival.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(13);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE.ToString();
			col.Caption = "Aircraft Make and Model.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(14);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ATC_ID.ToString();
			col.Caption = "Typically the aircraft registration (e.g. G-YACC)";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(15);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString();
			col.Caption = "Unique ID for every AI object, initially allocated by the simulator.";
			// The UInt32 object ID is unique, so adding a second row with an ID already in the
			// table throws a ConstraintException. The same column becomes the primary key at the
			// end of this method.
			col.DataType = Type.GetType("System.UInt32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = true;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(16);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO.ToString();
			col.Caption = "ICAO code for Arrival Airport.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(17);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO.ToString();
			col.Caption = "ICAO code for Departure Airport.";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			// Like the departure description, this ReadOnly ICAO code must be set before the row
			// is added to the table.
			col.ReadOnly = true;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(18);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME.ToString();
			col.Caption = "Scheduled Arrival Time measured in Simulator Absolute Seconds.";
			// The absolute times are numeric, so they sort in true time order. The "<Day> HH:MM"
			// strings in columns 0 and 1 only sort as text, which is why ApplyDataFilter maps a
			// sort on these hidden columns onto the visible local time headers.
			col.DataType = Type.GetType("System.UInt32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(19);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME.ToString();
			col.Caption = "Scheduled Departure Time measured in Simulator Absolute Seconds.";
			col.DataType = Type.GetType("System.UInt32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(20);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK.ToString();
			col.Caption = "Scheduled departure day of the week (in simulator days, 0=Sunday and local time zone).";
			// UInt16 holds the simulator day index described in the caption. Negative values
			// cannot be stored, and setting one raises a conversion error.
			col.DataType = Type.GetType("System.UInt16");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(21);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK.ToString();
			col.Caption = "Scheduled arrival day of the week (in simulator days, 0=Sunday, and local time zone).";
			col.DataType = Type.GetType("System.UInt16");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(22);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.NLS_FS_STATE.ToString();
			col.Caption = "NLS Translated Simulator State";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(23);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE.ToString();
			col.DataType = Type.GetType("System.String");
			col.Caption = "Flight Category, as defined by the aircraft operator.";
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(24);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE.ToString();
			col.Caption = "Aircraft Title, as defined by aircraft.cfg";
			col.DataType = Type.GetType("System.String");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(25);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE.ToString();
			col.Caption = "The distance in nautical miles between the aircraft and the arrival airport.";
			// Double keeps fractional nautical miles. The grid or view decides how the value is
			// rounded for display.
			col.DataType = Type.GetType("System.Double");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(26);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE.ToString();
			col.Caption = "The distance in nautical miles between the aircraft and the destination airport.";
			col.DataType = Type.GetType("System.Double");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(27);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.SPEED.ToString();
			col.Caption = "Speed";
			col.DataType = Type.GetType("System.Int32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(28);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.ALTITUDE.ToString();
			col.Caption = "Altitude";
			col.DataType = Type.GetType("System.Int32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(29);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.HEADING.ToString();
			col.Caption = "Heading";
			col.DataType = Type.GetType("System.Int32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(30);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW.ToString();
			col.Caption = "Departed From View";
			col.DataType = Type.GetType("System.Boolean");
			col.ReadOnly = false;
			col.Unique = false;
			// The Boolean flags default to false rather than DBNull, so a row added without
			// setting them counts as not departed. A filter on false then matches it, which it
			// would not do with DBNull.
			col.DefaultValue = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(31);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE.ToString();
			col.Caption = "Is this flight a duplicate of another flight?";
			col.DataType = Type.GetType("System.Boolean");
			col.ReadOnly = false;
			col.Unique = false;
			// Defaults to false for the same reason: a new row counts as not a duplicate until
			// something marks it.
			col.DefaultValue = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(32);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS.ToString();
			col.Caption = "Internal Flight Details";
			// typeof is used here because Type.GetType with a bare type name only searches the
			// calling assembly and the core library. The cell stores the InternalData instance
			// itself.
			col.DataType = typeof(FSObjects.Flights.InternalData);
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(33);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY.ToString();
			col.Caption = "COM1 Frequency";
			col.DataType = Type.GetType("System.Int32");
			col.DefaultValue = DBNull.Value;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(34);

			col = new DataColumn();
			col.ColumnName = AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE.ToString();
			col.Caption = "Flight Category, as defined by the aircraft operator.";
			col.DataType = typeof(FSObjects.Aircraft.FLIGHT_TYPE);
			// The enum column defaults to NO_VALUE instead of DBNull, so every row carries a
			// FLIGHT_TYPE that can be compared without a null check.
			col.DefaultValue = FSObjects.Aircraft.FLIGHT_TYPE.NO_VALUE;
			col.ReadOnly = false;
			col.Unique = false;
			this._aiDataTable.Columns.Add(col);
			col.SetOrdinal(35);

            col = new DataColumn();
            col.ColumnName = AI_DATA_TABLE_COLUMNS.UT2_DB_ID.ToString();
            col.Caption = "UT2 Database ID";
            col.DataType = Type.GetType("System.Int32");
            col.DefaultValue = DBNull.Value;
            col.ReadOnly = false;
            col.Unique = false;
            this._aiDataTable.Columns.Add(col);
            col.SetOrdinal(36);

            col = new DataColumn();
            col.ColumnName = AI_DATA_TABLE_COLUMNS.UT2_ORPHAN.ToString();
            col.Caption = "Does the flight have a UT2 schedule.";
            col.DataType = Type.GetType("System.Boolean");
            // False by default, so a row counts as not orphaned unless it is marked otherwise.
            col.DefaultValue = false;
            col.ReadOnly = false;
            col.Unique = false;
            this._aiDataTable.Columns.Add(col);
            col.SetOrdinal(37);

			// Setting PrimaryKey also sets AllowDBNull to false on the ID column. Despite its
			// DBNull default, every row must therefore be given an ID before it is added, and rows
			// can then be located with Rows.Find by ID.
			DataColumn[] PrimaryKeyColumn = new DataColumn[1];
			// The key column is found by casting the enum to an index, so this relies on the
			// FS_OBJECT_ID enum value equalling the ordinal 16 set above.
			PrimaryKeyColumn[0] = this._aiDataTable.Columns[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			this._aiDataTable.PrimaryKey = PrimaryKeyColumn;
		}

		/// <summary>
		/// Show the columns used by arrivals lists in the specidfied <see cref="DataGridView"/> instance.
		/// </summary>
		/// <param name="dataGridView">A <see cref="DataGridView"/> instance on which to operate on.</param>
		private void ShowArrivalsColumns(DataGridView dataGridView) {
			//this is done rather inelegantly updating specific column indexes
			//the column indexes can only be changed at design time
			//
			//1st toggle arrival or departure ports
			//don't update upperGrid as the descriptions will be updated automatically by the departure and arrival tables
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Visible) {
				// A pair is touched only when at least one of its two columns is visible, so a
				// pair the user has hidden entirely stays hidden. Otherwise the arrivals layout
				// shows the departure airport description and hides the arrival one. For example,
				// with the arrival description visible and the departure one hidden, the two swap.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION].Visible = false;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Visible = true;
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO].Visible) {
				// The ICAO pair follows the same rule: if either column is visible, the departure
				// airport code is shown and the arrival code is hidden.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Visible = false;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO].Visible = true;
			}

			//2nd toggle arrival or departure states
			if (dataGridView == this._upperView.grid) {
				// Prefixes are stripped only on the upper grid, the one where
				// ShowAllFlightsColumns adds them. RemoveAllFlightsColPrefix strips a prefix only
				// when it is present, so calling it on headers that are already bare does no harm.
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION], ARRIVALS_PREFIX);
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION], DEPARTURES_PREFIX);
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION].Visible) {
				// For arrivals, the arrival state column is the one shown, the reverse of the
				// airport pairs above. It happens only if either state column was visible.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION].Visible = true;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION].Visible = false;
			}

			//3rd toggle arrival or departure parking
			if (dataGridView == this._upperView.grid) {
				// The parking headers lose their prefixes on the upper grid before the visibility
				// swap, just as the state headers do.
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING], ARRIVALS_PREFIX);
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING], DEPARTURES_PREFIX);
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING].Visible) {
				// If either parking column was visible, arrival parking is shown and departure
				// parking is hidden.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING].Visible = true;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING].Visible = false;
			}

			//4th toggle arrival or departure runways
			if (dataGridView == this._upperView.grid) {
				// The runway headers lose their prefixes in the same way.
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY], ARRIVALS_PREFIX);
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY], DEPARTURES_PREFIX);
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY].Visible) {
				// If either runway column was visible, the arrival runway is shown and the
				// departure runway is hidden.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Visible = true;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY].Visible = false;
			}

			//5th toggle arrival or departure distance
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE].Visible) {
				// The distance headers are never prefixed, so only the visibility swap applies to
				// them.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE].Visible = true;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE].Visible = false;
			}

			//6th toggle arrival and scheduled times
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME].Visible = true;
			// Unlike the pairs above, the two time columns are set unconditionally. The arrival
			// time is shown even if the user had hidden it, and the departure time is always
			// hidden.
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME].Visible = false;
		}

		/// <summary>
		/// Show the columns used by departures lists in the specidfied <see cref="DataGridView"/> instance.
		/// </summary>
		/// <param name="dataGridView">A <see cref="DataGridView"/> instance on which to operate on.</param>
		private void ShowDeparturesColumns(DataGridView dataGridView) {
			//this is done rather inelegantly updating specific column indexes
			//the column indexes can only be changed at design time
			//
			//1st toggle arrival or departure ports
			//don't update upperGrid as the descriptions will be updated automatically by the departure and arrival tables
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Visible) {
				// This mirrors ShowArrivalsColumns: if either airport description is visible, the
				// arrival airport is shown and the departure airport is hidden.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION].Visible = true;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Visible = false;
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO].Visible) {
				// The ICAO pair follows the same rule as the descriptions above: the arrival code
				// is shown and the departure code hidden.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Visible = true;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO].Visible = false;
			}

			//2nd toggle arrival or departure states
			if (dataGridView == this._upperView.grid) {
				// As in the arrivals layout, prefixes are removed only on the upper grid, and only
				// where they are present.
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION], ARRIVALS_PREFIX);
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION], DEPARTURES_PREFIX);
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION].Visible) {
				// For departures, the departure state is shown and the arrival state is hidden,
				// provided either one was visible.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION].Visible = false;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION].Visible = true;
			}

			//3rd toggle arrival or departure parking
			if (dataGridView == this._upperView.grid) {
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING], ARRIVALS_PREFIX);
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING], DEPARTURES_PREFIX);
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING].Visible) {
				// Departure parking is shown and arrival parking hidden, provided either one was
				// visible.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING].Visible = false;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING].Visible = true;
			}

			//4th toggle arrival or departure runways
			if (dataGridView == this._upperView.grid) {
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY], ARRIVALS_PREFIX);
				this.RemoveAllFlightsColPrefix(dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY], DEPARTURES_PREFIX);
			}
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY].Visible) {
				// The departure runway is shown and the arrival runway hidden, provided either one
				// was visible.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Visible = false;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY].Visible = true;
			}

			//5th toggle arrival or departure distance
			if (dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE].Visible ||
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE].Visible) {
				// The departure distance is shown and the arrival distance hidden, provided either
				// one was visible.
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE].Visible = false;
				dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE].Visible = true;
			}

			//6th toggle arrival and scheduled times
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME].Visible = false;
			// The departure time is always shown and the arrival time always hidden, whatever
			// visibility the user had set.
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME].Visible = true;

		}

		/// <summary>
		/// Shows the columns used by the user-selectable lists ("All Traffic") in the upper grid.
		/// </summary>
		private void ShowAllFlightsColumns() {
            if (TraceLog.isActive) { TraceLog.Write("> ShowAllFlightsColumns()"); }

			//Show all flights columns
			this.AddAllFlightsColPrefix(upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION], ARRIVALS_PREFIX);
			// The six paired headers get their prefixes back, so the arrival and departure
			// versions are labelled apart when both appear in the all-traffic view.
			// AddAllFlightsColPrefix does not check for an existing prefix, so the headers carry a
			// single prefix only while each add follows a removal by one of the Show methods.
			this.AddAllFlightsColPrefix(upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION], DEPARTURES_PREFIX);
			this.AddAllFlightsColPrefix(upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING], ARRIVALS_PREFIX);
			this.AddAllFlightsColPrefix(upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING], DEPARTURES_PREFIX);
			this.AddAllFlightsColPrefix(upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY], ARRIVALS_PREFIX);
			this.AddAllFlightsColPrefix(upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY], DEPARTURES_PREFIX);

			// Both time columns become visible. Visibility of the other pairs is left as the
			// previous layout set it, so only the headers change for them.
			upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME].Visible = true;
			upperGrid.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME].Visible = true;

			//save the view
			this._liveSettings.CopySettingsToView(this._upperView);

            if (TraceLog.isActive) { TraceLog.Write("< ShowAllFlightsColumns()"); }
		}

		/// <summary>
		/// Add Arrival or Departure columns to a display, with the ability to restore them to the original when needed. Used mainly for restoring columns prior to saving a custom filter view.
		/// </summary>
		/// <param name="column">The <see cref="DataGridViewColumn"/> to add the prefix to, e.g. Parking to Arr. Parking</param>
		/// <param name="prefix">The Arrival of Departure prefix to add to the specified column.</param>
		private void AddAllFlightsColPrefix(DataGridViewColumn column, string prefix) {
			// The prefix is prepended without checking the header first, so calling this twice on
			// a column doubles the prefix. The trace logs the header before and after the change.
			if (TraceLog.isActive) { TraceLog.Write(string.Format("> AddAllFlightsColPrefix() Column:{0} Prefix:{1}", column.HeaderText, prefix)); }

			//Prepend the arrival or departure prefix to all column header fields
			column.HeaderText = prefix + column.HeaderText;

			if (TraceLog.isActive) { TraceLog.Write("< AddAllFlightsColPrefix() Result:" + column.HeaderText); }
		}

		/// <summary>
		/// A method to remove the specifed prefix as defined in the ARRIVALS_PREFIX and DEPARTURES_PREFIX constants in this class.
		/// </summary>
		/// <remarks>Added such that the All Traffic display respected the DEFAULT COLUMNS of flight state to Departed, or flight state to Arrival should these column labels differ from the AP classification to All Traffic. After it is toggled to either Departures or Arrivals only and then back to All Traffic it resets these labels to prefix the flight state columns header labels.</remarks>
		/// <param name="column">The <see cref="DataGridViewColumn"/> to add the prefix to, e.g. Parking to Arr. Parking</param>
		/// <param name="prefix">The Arrival of Departure prefix to remove from the specified column. Such that when the layout is toggled a column such as Arr. Parking, become Parking, then returns to Arr. Parking.</param>
		private void RemoveAllFlightsColPrefix(DataGridViewColumn column, string prefix) {
			if (TraceLog.isActive) { TraceLog.Write(string.Format("> RemoveAllFlightsColPrefix() Column:{0} Prefix:{1}", column.HeaderText, prefix)); }

			//if the prefix is prepended to the header get removed, else leave it be.
			if (column.HeaderText.StartsWith(prefix)) {
				// Only when the header starts with the prefix is exactly prefix.Length characters
				// cut from the front. For a prefix P, the header P + "Runway" becomes "Runway",
				// while a bare "Runway" is left unchanged, so a second call has no effect.
				column.HeaderText = column.HeaderText.Substring(prefix.Length);
			}

			if (TraceLog.isActive) { TraceLog.Write("< RemoveAllFlightsColPrefix() Result:" + column.HeaderText); }
		}

		/// <summary>
		/// Apply the current filter to the specified flight list.
		/// </summary>
		/// <param name="flights">The <see cref="FlightView"/> containin the flights to be filtered.</param>
		/// <param name="listType">The <see cref="VIEW_CONTEXT"/> required. Used to update the <see cref="FlightView.listType"/> 
		/// of the list, toggling between Traffic displayed or a specfic arrival of departure focused view.</param>
		private void ApplyDataFilter(FlightView flights, VIEW_CONTEXT listType) {
			if (TraceLog.isActive) { TraceLog.Write("> TrafficBoard.ApplyDataFilter()"); }

            // filter stays null whenever no case builds one, for example arrivals or departures
            // with no specific airport, or a listType outside the three cases.
            FilterBuilder filter = null;
			switch (listType) {
				case VIEW_CONTEXT.ARRIVALS:
					// A filter is built only for a specific airport. A null code or "_ALL" skips
					// it, but listType is still switched below.
					if (this._selectedAirportCode != null &&  this._selectedAirportCode != "_ALL") {
						filter = new FilterBuilder();
						filter.SetFlightContext(VIEW_CONTEXT.ARRIVALS, this._selectedAirportCode);
						// In this branch, showTodaysDataOnly takes precedence over hideIncomplete:
						// when today's arrivals are selected, the incomplete filter is not added.
						// The ALL branch, by contrast, applies both.
						if (this._liveSettings.showTodaysDataOnly) {
							filter.ShowTodaysArrivals(this._fsLocalWeekDay);
						} else if (this._liveSettings.hideIncomplete) {
							filter.HideIncompleteFlights();
						}
						if (this._liveSettings.hideDuplicates) { filter.HideDuplicates(); }
						if (this._liveSettings.hideNotInService) { filter.HideNotInServiceAircraft(); }
					}
					// listType is set whether or not a filter was built, so the view context
					// follows the request even with no airport chosen.
					flights.listType = VIEW_CONTEXT.ARRIVALS;
					break;
				case VIEW_CONTEXT.DEPARTURES:
					if (this._selectedAirportCode != null &&  this._selectedAirportCode != "_ALL") {
						filter = new FilterBuilder();
						filter.SetFlightContext(VIEW_CONTEXT.DEPARTURES, this._selectedAirportCode);
						if (this._liveSettings.showTodaysDataOnly) {
							filter.ShowTodaysDepartures(this._fsLocalWeekDay);
						} else if (this._liveSettings.hideIncomplete) {
							filter.HideIncompleteFlights();
						}
						// Only the departures and all-traffic branches can hide flights that have
						// already departed. The arrivals branch never adds that filter.
						if (this._liveSettings.hideDepartedDepartures) { filter.HideDepartedDepartures(); }
						if (this._liveSettings.hideDuplicates) { filter.HideDuplicates(); }
						if (this._liveSettings.hideNotInService) { filter.HideNotInServiceAircraft(); }
					}
					flights.listType = VIEW_CONTEXT.DEPARTURES;
					break;
				case VIEW_CONTEXT.ALL:
                    // The all-traffic branch always builds a filter, whatever airport is selected,
                    // and leaves flights.listType unchanged. Both of today's filters are added,
                    // and hideIncomplete applies independently of showTodaysDataOnly.
                    filter = new FilterBuilder();

					if (this._liveSettings.showTodaysDataOnly) {
						filter.ShowTodaysDepartures(this._fsLocalWeekDay);
						filter.ShowTodaysArrivals(this._fsLocalWeekDay);
					}
					if (this._liveSettings.hideIncomplete) { filter.HideIncompleteFlights(); }
					if (this._liveSettings.hideDepartedDepartures) { filter.HideDepartedDepartures(); }
					if (this._liveSettings.hideDuplicates) { filter.HideDuplicates(); }
					if (this._liveSettings.hideNotInService) { filter.HideNotInServiceAircraft(); }
					break;
			}

			// The custom filter applies only when an airport code is set and the control is
			// checked. If no filter was built yet, as with arrivals for "_ALL", a new one is
			// created so these restrictions still take effect.
			if (this._selectedAirportCode != null && this.ActivateCustomFilterControl.Checked) {
				if (filter == null) { filter = new FilterBuilder();  }
				// The user's COM1 frequency is cast to int before it is passed on, which matches
				// the Int32 COM1_FREQUENCY column.
				if (this._customFilterProperties.GetSameATCEnabled()) { filter.RestrictByUserRadio((int)this._userAircraft.com1Frequency); }
				if (this._customFilterProperties.GetFlightTypeEnabled()) { filter.RestrictByFlightType(this._customFilterProperties.GetFlightTypes()); }
			}

			// Defend against filter being called when this._selectedAirportCode is null.
			if (this._selectedAirportCode != null) {
				// When an airport is selected but no case built a filter and the custom filter is
				// off, filter is still null here, for example arrivals with "_ALL" selected, so an
				// empty filter is used.
				flights.list.RowFilter = (filter ?? new FilterBuilder()).GetFilter();
			} else {
				// With no airport code, the list shows nothing at all, even in the all-traffic
				// case where a filter was built above.
				flights.list.RowFilter = FilterBuilder.NoRows();
			}

			// When the view is sorted on a hidden column, the glyph goes on the visible column
			// that shows the same order. The arrival absolute time maps to column 1, the departure
			// absolute time to column 0, and the public airline name to column 4. These are fixed
			// grid positions, so reordering the grid columns moves where the glyph appears.
			if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME) {
				flights.grid.Columns[1].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
			} else if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME) {
				flights.grid.Columns[0].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
			} else if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME) {
				flights.grid.Columns[4].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
			}

			// list.Count is read after the filter has been set, so the trace reports how many rows
			// passed it.
			if (TraceLog.isActive) { TraceLog.Write(string.Format("TrafficBoard.ApplyDataFilterData Filter  {0} applied to {1}, yielding {2} flights.", flights.list.RowFilter, flights.description, flights.list.Count)); }

			// The page summary is refreshed only for the upper view, and only when scroll bars are
			// off.
			if (flights == this._upperView && !this._liveSettings.areScrollBarsEnabled) { this.UpdatePageSummary(); }

			if (TraceLog.isActive) { TraceLog.Write("< TrafficBoard.ApplyDataFilter."); }
		}
	}
}
