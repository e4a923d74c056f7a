namespace Traffic_Board
{
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        private void InitializeComponentPart4() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
            this.ShowAllArrDistCtrl.CheckedChanged += new System.EventHandler(this.ShowAllArrDistCtrl_CheckedChanged);
            // 
            // ShowAllArrRunwayCtrl
            // 
            this.ShowAllArrRunwayCtrl.AutoSize = true;
            this.ShowAllArrRunwayCtrl.Location = new System.Drawing.Point(8, 487);
            this.ShowAllArrRunwayCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllArrRunwayCtrl.Name = "ShowAllArrRunwayCtrl";
            this.ShowAllArrRunwayCtrl.Size = new System.Drawing.Size(107, 21);
            this.ShowAllArrRunwayCtrl.TabIndex = 102;
            this.ShowAllArrRunwayCtrl.Text = "Arr. Runway";
            this.ShowAllArrRunwayCtrl.UseVisualStyleBackColor = true;
            this.ShowAllArrRunwayCtrl.CheckedChanged += new System.EventHandler(this.ShowAllArrRunwayCtrl_CheckedChanged);
            // 
            // ShowAllArrGateCtrl
            // 
            this.ShowAllArrGateCtrl.AutoSize = true;
            this.ShowAllArrGateCtrl.Location = new System.Drawing.Point(8, 459);
            this.ShowAllArrGateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllArrGateCtrl.Name = "ShowAllArrGateCtrl";
            this.ShowAllArrGateCtrl.Size = new System.Drawing.Size(174, 21);
            this.ShowAllArrGateCtrl.TabIndex = 101;
            this.ShowAllArrGateCtrl.Text = "Arr. Gate/Parking Data";
            this.ShowAllArrGateCtrl.UseVisualStyleBackColor = true;
            this.ShowAllArrGateCtrl.CheckedChanged += new System.EventHandler(this.ShowAllArrGateCtrl_CheckedChanged);
            // 
            // ShowAllArrAirportCodesCtrl
            // 
            this.ShowAllArrAirportCodesCtrl.AutoSize = true;
            this.ShowAllArrAirportCodesCtrl.Location = new System.Drawing.Point(8, 361);
            this.ShowAllArrAirportCodesCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllArrAirportCodesCtrl.Name = "ShowAllArrAirportCodesCtrl";
            this.ShowAllArrAirportCodesCtrl.Size = new System.Drawing.Size(136, 21);
            this.ShowAllArrAirportCodesCtrl.TabIndex = 100;
            this.ShowAllArrAirportCodesCtrl.Text = "Arr. Airport Code";
            this.ShowAllArrAirportCodesCtrl.UseVisualStyleBackColor = true;
            this.ShowAllArrAirportCodesCtrl.CheckedChanged += new System.EventHandler(this.ShowAllArrAirportCodesCtrl_CheckedChanged);
            // 
            // ShowAllArrAirportNameCtrl
            // 
            this.ShowAllArrAirportNameCtrl.AutoSize = true;
            this.ShowAllArrAirportNameCtrl.Location = new System.Drawing.Point(8, 332);
            this.ShowAllArrAirportNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllArrAirportNameCtrl.Name = "ShowAllArrAirportNameCtrl";
            this.ShowAllArrAirportNameCtrl.Size = new System.Drawing.Size(140, 21);
            this.ShowAllArrAirportNameCtrl.TabIndex = 99;
            this.ShowAllArrAirportNameCtrl.Text = "Arr. Airport Name";
            this.ShowAllArrAirportNameCtrl.UseVisualStyleBackColor = true;
            this.ShowAllArrAirportNameCtrl.CheckedChanged += new System.EventHandler(this.ShowAllArrAirportNameCtrl_CheckedChanged);
            // 
            // ShowAllArrStateDescCtrl
            // 
            this.ShowAllArrStateDescCtrl.AutoSize = true;
            this.ShowAllArrStateDescCtrl.Location = new System.Drawing.Point(8, 229);
            this.ShowAllArrStateDescCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllArrStateDescCtrl.Name = "ShowAllArrStateDescCtrl";
            this.ShowAllArrStateDescCtrl.Size = new System.Drawing.Size(165, 21);
            this.ShowAllArrStateDescCtrl.TabIndex = 98;
            this.ShowAllArrStateDescCtrl.Text = "Arr. State Description";
            this.ShowAllArrStateDescCtrl.UseVisualStyleBackColor = true;
            this.ShowAllArrStateDescCtrl.CheckedChanged += new System.EventHandler(this.ShowAllArrStateDescCtrl_CheckedChanged);
            // 
            // ShowAllLogoCtrl
            // 
            this.ShowAllLogoCtrl.AutoSize = true;
            this.ShowAllLogoCtrl.Location = new System.Drawing.Point(8, 80);
            this.ShowAllLogoCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllLogoCtrl.Name = "ShowAllLogoCtrl";
            this.ShowAllLogoCtrl.Size = new System.Drawing.Size(105, 21);
            this.ShowAllLogoCtrl.TabIndex = 97;
            this.ShowAllLogoCtrl.Text = "Airline Logo";
            this.ShowAllLogoCtrl.UseVisualStyleBackColor = true;
            this.ShowAllLogoCtrl.CheckedChanged += new System.EventHandler(this.ShowAllLogoCtrl_CheckedChanged);
            // 
            // ShowAllDepGateCtrl
            // 
            this.ShowAllDepGateCtrl.AutoSize = true;
            this.ShowAllDepGateCtrl.Location = new System.Drawing.Point(8, 402);
            this.ShowAllDepGateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllDepGateCtrl.Name = "ShowAllDepGateCtrl";
            this.ShowAllDepGateCtrl.Size = new System.Drawing.Size(147, 21);
            this.ShowAllDepGateCtrl.TabIndex = 90;
            this.ShowAllDepGateCtrl.Text = "Dep. Gate/Parking";
            this.ShowAllDepGateCtrl.UseVisualStyleBackColor = true;
            this.ShowAllDepGateCtrl.CheckedChanged += new System.EventHandler(this.ShowAllDepGateCtrl_CheckedChanged);
            // 
            // ShowAllUt2IdCtrl
            // 
            this.ShowAllUt2IdCtrl.AutoSize = true;
            this.ShowAllUt2IdCtrl.Location = new System.Drawing.Point(212, 357);
            this.ShowAllUt2IdCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllUt2IdCtrl.Name = "ShowAllUt2IdCtrl";
            this.ShowAllUt2IdCtrl.Size = new System.Drawing.Size(139, 21);
            this.ShowAllUt2IdCtrl.TabIndex = 91;
            this.ShowAllUt2IdCtrl.Text = "UT2 Database ID";
            this.ShowAllUt2IdCtrl.UseVisualStyleBackColor = true;
            this.ShowAllUt2IdCtrl.CheckedChanged += new System.EventHandler(this.ShowAllUt2IdCtrl_CheckedChanged);
            // 
            // ShowAllCallSignCtrl
            // 
            this.ShowAllCallSignCtrl.AutoSize = true;
            this.ShowAllCallSignCtrl.Location = new System.Drawing.Point(8, 52);
            this.ShowAllCallSignCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllCallSignCtrl.Name = "ShowAllCallSignCtrl";
            this.ShowAllCallSignCtrl.Size = new System.Drawing.Size(85, 21);
            this.ShowAllCallSignCtrl.TabIndex = 96;
            this.ShowAllCallSignCtrl.Text = "Call Sign";
            this.ShowAllCallSignCtrl.UseVisualStyleBackColor = true;
            this.ShowAllCallSignCtrl.CheckedChanged += new System.EventHandler(this.ShowAllCallSignCtrl_CheckedChanged);
            // 
            // ShowAllDepStateDescCtrl
            // 
            this.ShowAllDepStateDescCtrl.AutoSize = true;
            this.ShowAllDepStateDescCtrl.Location = new System.Drawing.Point(8, 201);
            this.ShowAllDepStateDescCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllDepStateDescCtrl.Name = "ShowAllDepStateDescCtrl";
            this.ShowAllDepStateDescCtrl.Size = new System.Drawing.Size(172, 21);
            this.ShowAllDepStateDescCtrl.TabIndex = 89;
            this.ShowAllDepStateDescCtrl.Text = "Dep. State Description";
            this.ShowAllDepStateDescCtrl.UseVisualStyleBackColor = true;
            this.ShowAllDepStateDescCtrl.CheckedChanged += new System.EventHandler(this.ShowAllDepStateDescCtrl_CheckedChanged);
            // 
            // ShowAllDepAirportCodesCtrl
            // 
            this.ShowAllDepAirportCodesCtrl.AutoSize = true;
            this.ShowAllDepAirportCodesCtrl.Location = new System.Drawing.Point(8, 304);
            this.ShowAllDepAirportCodesCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllDepAirportCodesCtrl.Name = "ShowAllDepAirportCodesCtrl";
            this.ShowAllDepAirportCodesCtrl.Size = new System.Drawing.Size(143, 21);
            this.ShowAllDepAirportCodesCtrl.TabIndex = 87;
            this.ShowAllDepAirportCodesCtrl.Text = "Dep. Airport Code";
            this.ShowAllDepAirportCodesCtrl.UseVisualStyleBackColor = true;
            this.ShowAllDepAirportCodesCtrl.CheckedChanged += new System.EventHandler(this.ShowAllDepAirportCodesCtrl_CheckedChanged);
            // 
            // ShowAllAirlineNameCtrl
            // 
            this.ShowAllAirlineNameCtrl.AutoSize = true;
            this.ShowAllAirlineNameCtrl.Location = new System.Drawing.Point(8, 23);
            this.ShowAllAirlineNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllAirlineNameCtrl.Name = "ShowAllAirlineNameCtrl";
            this.ShowAllAirlineNameCtrl.Size = new System.Drawing.Size(110, 21);
            this.ShowAllAirlineNameCtrl.TabIndex = 95;
            this.ShowAllAirlineNameCtrl.Text = "Airline Name";
            this.ShowAllAirlineNameCtrl.UseVisualStyleBackColor = true;
            this.ShowAllAirlineNameCtrl.CheckedChanged += new System.EventHandler(this.ShowAllAirlineNameCtrl_CheckedChanged);
            // 
            // ShowAllFlightTypeCtrl
            // 
            this.ShowAllFlightTypeCtrl.AutoSize = true;
            this.ShowAllFlightTypeCtrl.Location = new System.Drawing.Point(8, 158);
            this.ShowAllFlightTypeCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllFlightTypeCtrl.Name = "ShowAllFlightTypeCtrl";
            this.ShowAllFlightTypeCtrl.Size = new System.Drawing.Size(100, 21);
            this.ShowAllFlightTypeCtrl.TabIndex = 88;
            this.ShowAllFlightTypeCtrl.Text = "Flight Type";
            this.ShowAllFlightTypeCtrl.UseVisualStyleBackColor = true;
            this.ShowAllFlightTypeCtrl.CheckedChanged += new System.EventHandler(this.ShowAllFlightTypeCtrl_CheckedChanged);
            // 
            // ShowAllAircraftRegCtrl
            // 
            this.ShowAllAircraftRegCtrl.AutoSize = true;
            this.ShowAllAircraftRegCtrl.Location = new System.Drawing.Point(212, 80);
            this.ShowAllAircraftRegCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllAircraftRegCtrl.Name = "ShowAllAircraftRegCtrl";
            this.ShowAllAircraftRegCtrl.Size = new System.Drawing.Size(155, 21);
            this.ShowAllAircraftRegCtrl.TabIndex = 94;
            this.ShowAllAircraftRegCtrl.Text = "Aircraft Registration";
            this.ShowAllAircraftRegCtrl.UseVisualStyleBackColor = true;
            this.ShowAllAircraftRegCtrl.CheckedChanged += new System.EventHandler(this.ShowAllAircraftRegCtrl_CheckedChanged);
            // 
            // ShowAllFsStateCtrl
            // 
            this.ShowAllFsStateCtrl.AutoSize = true;
            this.ShowAllFsStateCtrl.Location = new System.Drawing.Point(212, 330);
            this.ShowAllFsStateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllFsStateCtrl.Name = "ShowAllFsStateCtrl";
            this.ShowAllFsStateCtrl.Size = new System.Drawing.Size(63, 21);
            this.ShowAllFsStateCtrl.TabIndex = 90;
            this.ShowAllFsStateCtrl.Text = "State";
            this.ShowAllFsStateCtrl.UseVisualStyleBackColor = true;
            this.ShowAllFsStateCtrl.CheckedChanged += new System.EventHandler(this.ShowAllFsStateCtrl_CheckedChanged);
            // 
            // ShowAllFlightNumCtrl
            // 
            this.ShowAllFlightNumCtrl.AutoSize = true;
            this.ShowAllFlightNumCtrl.Location = new System.Drawing.Point(8, 129);
            this.ShowAllFlightNumCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllFlightNumCtrl.Name = "ShowAllFlightNumCtrl";
            this.ShowAllFlightNumCtrl.Size = new System.Drawing.Size(118, 21);
            this.ShowAllFlightNumCtrl.TabIndex = 76;
            this.ShowAllFlightNumCtrl.Text = "Flight Number";
            this.ShowAllFlightNumCtrl.UseVisualStyleBackColor = true;
            this.ShowAllFlightNumCtrl.CheckedChanged += new System.EventHandler(this.ShowAllFlightNumCtrl_CheckedChanged);
            // 
            // ShowAllAircraftTitleCtrl
            // 
            this.ShowAllAircraftTitleCtrl.AutoSize = true;
            this.ShowAllAircraftTitleCtrl.Location = new System.Drawing.Point(212, 52);
            this.ShowAllAircraftTitleCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllAircraftTitleCtrl.Name = "ShowAllAircraftTitleCtrl";
            this.ShowAllAircraftTitleCtrl.Size = new System.Drawing.Size(106, 21);
            this.ShowAllAircraftTitleCtrl.TabIndex = 93;
            this.ShowAllAircraftTitleCtrl.Text = "Aircraft Title";
            this.ShowAllAircraftTitleCtrl.UseVisualStyleBackColor = true;
            this.ShowAllAircraftTitleCtrl.CheckedChanged += new System.EventHandler(this.ShowAllAircraftTitleCtrl_CheckedChanged);
            // 
            // ShowAllDepAirportNameCtrl
            // 
            this.ShowAllDepAirportNameCtrl.AutoSize = true;
            this.ShowAllDepAirportNameCtrl.Location = new System.Drawing.Point(8, 276);
            this.ShowAllDepAirportNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllDepAirportNameCtrl.Name = "ShowAllDepAirportNameCtrl";
            this.ShowAllDepAirportNameCtrl.Size = new System.Drawing.Size(147, 21);
            this.ShowAllDepAirportNameCtrl.TabIndex = 86;
            this.ShowAllDepAirportNameCtrl.Text = "Dep. Airport Name";
            this.ShowAllDepAirportNameCtrl.UseVisualStyleBackColor = true;
            this.ShowAllDepAirportNameCtrl.CheckedChanged += new System.EventHandler(this.ShowAllDepAirportNameCtrl_CheckedChanged);
            // 
            // ShowAllDepRunwayCtrl
            // 
            this.ShowAllDepRunwayCtrl.AutoSize = true;
            this.ShowAllDepRunwayCtrl.Location = new System.Drawing.Point(8, 431);
            this.ShowAllDepRunwayCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllDepRunwayCtrl.Name = "ShowAllDepRunwayCtrl";
            this.ShowAllDepRunwayCtrl.Size = new System.Drawing.Size(114, 21);
            this.ShowAllDepRunwayCtrl.TabIndex = 81;
            this.ShowAllDepRunwayCtrl.Text = "Dep. Runway";
            this.ShowAllDepRunwayCtrl.UseVisualStyleBackColor = true;
            this.ShowAllDepRunwayCtrl.CheckedChanged += new System.EventHandler(this.ShowAllDepRunwayCtrl_CheckedChanged);
            // 
            // ShowAllFsIdCtrl
            // 
            this.ShowAllFsIdCtrl.AutoSize = true;
            this.ShowAllFsIdCtrl.Location = new System.Drawing.Point(212, 305);
            this.ShowAllFsIdCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllFsIdCtrl.Name = "ShowAllFsIdCtrl";
            this.ShowAllFsIdCtrl.Size = new System.Drawing.Size(88, 21);
            this.ShowAllFsIdCtrl.TabIndex = 89;
            this.ShowAllFsIdCtrl.Text = "Object ID";
            this.ShowAllFsIdCtrl.UseVisualStyleBackColor = true;
            this.ShowAllFsIdCtrl.CheckedChanged += new System.EventHandler(this.ShowAllFsIdCtrl_CheckedChanged);
            // 
            // ShowAllHeadingCtrl
            // 
            this.ShowAllHeadingCtrl.AutoSize = true;
            this.ShowAllHeadingCtrl.Location = new System.Drawing.Point(212, 245);
            this.ShowAllHeadingCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllHeadingCtrl.Name = "ShowAllHeadingCtrl";
            this.ShowAllHeadingCtrl.Size = new System.Drawing.Size(83, 21);
            this.ShowAllHeadingCtrl.TabIndex = 85;
            this.ShowAllHeadingCtrl.Text = "Heading";
            this.ShowAllHeadingCtrl.UseVisualStyleBackColor = true;
            this.ShowAllHeadingCtrl.CheckedChanged += new System.EventHandler(this.ShowAllHeadingCtrl_CheckedChanged);
            // 
            // ShowAllAircraftTypeCtrl
            // 
            this.ShowAllAircraftTypeCtrl.AutoSize = true;
            this.ShowAllAircraftTypeCtrl.Location = new System.Drawing.Point(212, 23);
            this.ShowAllAircraftTypeCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllAircraftTypeCtrl.Name = "ShowAllAircraftTypeCtrl";
            this.ShowAllAircraftTypeCtrl.Size = new System.Drawing.Size(111, 21);
            this.ShowAllAircraftTypeCtrl.TabIndex = 92;
            this.ShowAllAircraftTypeCtrl.Text = "Aircraft Type";
            this.ShowAllAircraftTypeCtrl.UseVisualStyleBackColor = true;
            this.ShowAllAircraftTypeCtrl.CheckedChanged += new System.EventHandler(this.ShowAllAircraftTypeCtrl_CheckedChanged);
            // 
            // ShowAllAltCtrl
            // 
            this.ShowAllAltCtrl.AutoSize = true;
            this.ShowAllAltCtrl.Location = new System.Drawing.Point(212, 217);
            this.ShowAllAltCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllAltCtrl.Name = "ShowAllAltCtrl";
            this.ShowAllAltCtrl.Size = new System.Drawing.Size(77, 21);
            this.ShowAllAltCtrl.TabIndex = 84;
            this.ShowAllAltCtrl.Text = "Altitude";
            this.ShowAllAltCtrl.UseVisualStyleBackColor = true;
            this.ShowAllAltCtrl.CheckedChanged += new System.EventHandler(this.ShowAllAltCtrl_CheckedChanged);
            // 
            // ShowAllSpeedCtrl
            // 
            this.ShowAllSpeedCtrl.AutoSize = true;
            this.ShowAllSpeedCtrl.Location = new System.Drawing.Point(212, 186);
            this.ShowAllSpeedCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllSpeedCtrl.Name = "ShowAllSpeedCtrl";
            this.ShowAllSpeedCtrl.Size = new System.Drawing.Size(71, 21);
            this.ShowAllSpeedCtrl.TabIndex = 83;
            this.ShowAllSpeedCtrl.Text = "Speed";
            this.ShowAllSpeedCtrl.UseVisualStyleBackColor = true;
            this.ShowAllSpeedCtrl.CheckedChanged += new System.EventHandler(this.ShowAllSpeedCtrl_CheckedChanged);
            // 
            // ShowAllDepDistCtrl
            // 
            this.ShowAllDepDistCtrl.AutoSize = true;
            this.ShowAllDepDistCtrl.Location = new System.Drawing.Point(212, 129);
            this.ShowAllDepDistCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowAllDepDistCtrl.Name = "ShowAllDepDistCtrl";
            this.ShowAllDepDistCtrl.Size = new System.Drawing.Size(119, 21);
            this.ShowAllDepDistCtrl.TabIndex = 82;
            this.ShowAllDepDistCtrl.Text = "Dep. Distance";
            this.ShowAllDepDistCtrl.UseVisualStyleBackColor = true;
            this.ShowAllDepDistCtrl.CheckedChanged += new System.EventHandler(this.ShowAllDepDistCtrl_CheckedChanged);
            // 
            // DepartureColumns
            // 
            this.DepartureColumns.Controls.Add(this.ShowDepDistCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepSpeedCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAltCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepHeadingCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAirlineNameCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAircraftRegCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepUt2IdCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepCallSignCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepFsIdCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepFsStateCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAirportCodesCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAircraftTypeCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepLogoCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAircraftTitleCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepAirportNameCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepRunwayCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepGateCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepFlightNumCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepFlightTypeCtrl);
            this.DepartureColumns.Controls.Add(this.ShowDepStateDescCtrl);
            this.DepartureColumns.Location = new System.Drawing.Point(441, 25);
            this.DepartureColumns.Margin = new System.Windows.Forms.Padding(4);
            this.DepartureColumns.Name = "DepartureColumns";
            this.DepartureColumns.Padding = new System.Windows.Forms.Padding(4);
            this.DepartureColumns.Size = new System.Drawing.Size(331, 394);
            this.DepartureColumns.TabIndex = 76;
            this.DepartureColumns.TabStop = false;
            this.DepartureColumns.Text = "Departures";
            // 
            // ShowDepDistCtrl
            // 
            this.ShowDepDistCtrl.AutoSize = true;
            this.ShowDepDistCtrl.Location = new System.Drawing.Point(176, 144);
            this.ShowDepDistCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepDistCtrl.Name = "ShowDepDistCtrl";
            this.ShowDepDistCtrl.Size = new System.Drawing.Size(85, 21);
            this.ShowDepDistCtrl.TabIndex = 14;
            this.ShowDepDistCtrl.Text = "Distance";
            this.ShowDepDistCtrl.UseVisualStyleBackColor = true;
            this.ShowDepDistCtrl.CheckedChanged += new System.EventHandler(this.ShowDepDistCtrl_CheckedChanged);
            // 
            // ShowDepSpeedCtrl
            // 
            this.ShowDepSpeedCtrl.AutoSize = true;
            this.ShowDepSpeedCtrl.Location = new System.Drawing.Point(176, 172);
            this.ShowDepSpeedCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepSpeedCtrl.Name = "ShowDepSpeedCtrl";
            this.ShowDepSpeedCtrl.Size = new System.Drawing.Size(71, 21);
            this.ShowDepSpeedCtrl.TabIndex = 15;
            this.ShowDepSpeedCtrl.Text = "Speed";
            this.ShowDepSpeedCtrl.UseVisualStyleBackColor = true;
            this.ShowDepSpeedCtrl.CheckedChanged += new System.EventHandler(this.ShowDepSpeedCtrl_CheckedChanged);
            // 
            // ShowDepAltCtrl
            // 
            this.ShowDepAltCtrl.AutoSize = true;
            this.ShowDepAltCtrl.Location = new System.Drawing.Point(176, 201);
            this.ShowDepAltCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAltCtrl.Name = "ShowDepAltCtrl";
            this.ShowDepAltCtrl.Size = new System.Drawing.Size(77, 21);
            this.ShowDepAltCtrl.TabIndex = 16;
            this.ShowDepAltCtrl.Text = "Altitude";
            this.ShowDepAltCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAltCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAltCtrl_CheckedChanged);
            // 
            // ShowDepHeadingCtrl
            // 
            this.ShowDepHeadingCtrl.AutoSize = true;
            this.ShowDepHeadingCtrl.Location = new System.Drawing.Point(176, 229);
            this.ShowDepHeadingCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepHeadingCtrl.Name = "ShowDepHeadingCtrl";
            this.ShowDepHeadingCtrl.Size = new System.Drawing.Size(83, 21);
            this.ShowDepHeadingCtrl.TabIndex = 17;
            this.ShowDepHeadingCtrl.Text = "Heading";
            this.ShowDepHeadingCtrl.UseVisualStyleBackColor = true;
            this.ShowDepHeadingCtrl.CheckedChanged += new System.EventHandler(this.ShowDepHeadingCtrl_CheckedChanged);
            // 
            // ShowDepAirlineNameCtrl
            // 
            this.ShowDepAirlineNameCtrl.AutoSize = true;
            this.ShowDepAirlineNameCtrl.Location = new System.Drawing.Point(8, 23);
            this.ShowDepAirlineNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAirlineNameCtrl.Name = "ShowDepAirlineNameCtrl";
            this.ShowDepAirlineNameCtrl.Size = new System.Drawing.Size(110, 21);
            this.ShowDepAirlineNameCtrl.TabIndex = 2;
            this.ShowDepAirlineNameCtrl.Text = "Airline Name";
            this.ShowDepAirlineNameCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAirlineNameCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAirlineNameCtrl_CheckedChanged);
            // 
            // ShowDepAircraftRegCtrl
            // 
            this.ShowDepAircraftRegCtrl.AutoSize = true;
            this.ShowDepAircraftRegCtrl.Location = new System.Drawing.Point(176, 80);
            this.ShowDepAircraftRegCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAircraftRegCtrl.Name = "ShowDepAircraftRegCtrl";
            this.ShowDepAircraftRegCtrl.Size = new System.Drawing.Size(155, 21);
            this.ShowDepAircraftRegCtrl.TabIndex = 14;
            this.ShowDepAircraftRegCtrl.Text = "Aircraft Registration";
            this.ShowDepAircraftRegCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAircraftRegCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAircraftRegCtrl_CheckedChanged);
            // 
            // ShowDepUt2IdCtrl
            // 
            this.ShowDepUt2IdCtrl.AutoSize = true;
            this.ShowDepUt2IdCtrl.Location = new System.Drawing.Point(176, 357);
            this.ShowDepUt2IdCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepUt2IdCtrl.Name = "ShowDepUt2IdCtrl";
            this.ShowDepUt2IdCtrl.Size = new System.Drawing.Size(139, 21);
            this.ShowDepUt2IdCtrl.TabIndex = 12;
            this.ShowDepUt2IdCtrl.Text = "UT2 Database ID";
            this.ShowDepUt2IdCtrl.UseVisualStyleBackColor = true;
            this.ShowDepUt2IdCtrl.CheckedChanged += new System.EventHandler(this.ShowDepUt2IdCtrl_CheckedChanged);
            // 
            // ShowDepCallSignCtrl
            // 
            this.ShowDepCallSignCtrl.AutoSize = true;
            this.ShowDepCallSignCtrl.Location = new System.Drawing.Point(8, 52);
            this.ShowDepCallSignCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepCallSignCtrl.Name = "ShowDepCallSignCtrl";
            this.ShowDepCallSignCtrl.Size = new System.Drawing.Size(85, 21);
            this.ShowDepCallSignCtrl.TabIndex = 1;
            this.ShowDepCallSignCtrl.Text = "Call Sign";
            this.ShowDepCallSignCtrl.UseVisualStyleBackColor = true;
            this.ShowDepCallSignCtrl.CheckedChanged += new System.EventHandler(this.ShowDepCallSignCtrl_CheckedChanged);
            // 
            // ShowDepFsIdCtrl
            // 
            this.ShowDepFsIdCtrl.AutoSize = true;
            this.ShowDepFsIdCtrl.Location = new System.Drawing.Point(176, 305);
            this.ShowDepFsIdCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepFsIdCtrl.Name = "ShowDepFsIdCtrl";
            this.ShowDepFsIdCtrl.Size = new System.Drawing.Size(88, 21);
            this.ShowDepFsIdCtrl.TabIndex = 0;
            this.ShowDepFsIdCtrl.Text = "Object ID";
            this.ShowDepFsIdCtrl.UseVisualStyleBackColor = true;
            this.ShowDepFsIdCtrl.CheckedChanged += new System.EventHandler(this.ShowDepFsIdCtrl_CheckedChanged);
            // 
            // ShowDepFsStateCtrl
            // 
            this.ShowDepFsStateCtrl.AutoSize = true;
            this.ShowDepFsStateCtrl.Location = new System.Drawing.Point(176, 331);
            this.ShowDepFsStateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepFsStateCtrl.Name = "ShowDepFsStateCtrl";
            this.ShowDepFsStateCtrl.Size = new System.Drawing.Size(63, 21);
            this.ShowDepFsStateCtrl.TabIndex = 11;
            this.ShowDepFsStateCtrl.Text = "State";
            this.ShowDepFsStateCtrl.UseVisualStyleBackColor = true;
            this.ShowDepFsStateCtrl.CheckedChanged += new System.EventHandler(this.ShowDepFsStateCtrl_CheckedChanged);
            // 
            // ShowDepAirportCodesCtrl
            // 
            this.ShowDepAirportCodesCtrl.AutoSize = true;
            this.ShowDepAirportCodesCtrl.Location = new System.Drawing.Point(7, 276);
            this.ShowDepAirportCodesCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAirportCodesCtrl.Name = "ShowDepAirportCodesCtrl";
            this.ShowDepAirportCodesCtrl.Size = new System.Drawing.Size(109, 21);
            this.ShowDepAirportCodesCtrl.TabIndex = 6;
            this.ShowDepAirportCodesCtrl.Text = "Airport Code";
            this.ShowDepAirportCodesCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAirportCodesCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAirportCodesCtrl_CheckedChanged);
            // 
            // ShowDepAircraftTypeCtrl
            // 
            this.ShowDepAircraftTypeCtrl.AutoSize = true;
            this.ShowDepAircraftTypeCtrl.Location = new System.Drawing.Point(176, 23);
            this.ShowDepAircraftTypeCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAircraftTypeCtrl.Name = "ShowDepAircraftTypeCtrl";
            this.ShowDepAircraftTypeCtrl.Size = new System.Drawing.Size(111, 21);
            this.ShowDepAircraftTypeCtrl.TabIndex = 10;
            this.ShowDepAircraftTypeCtrl.Text = "Aircraft Type";
            this.ShowDepAircraftTypeCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAircraftTypeCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAircraftTypeCtrl_CheckedChanged);
            // 
            // ShowDepLogoCtrl
            // 
            this.ShowDepLogoCtrl.AutoSize = true;
            this.ShowDepLogoCtrl.Location = new System.Drawing.Point(8, 80);
            this.ShowDepLogoCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepLogoCtrl.Name = "ShowDepLogoCtrl";
            this.ShowDepLogoCtrl.Size = new System.Drawing.Size(105, 21);
            this.ShowDepLogoCtrl.TabIndex = 3;
            this.ShowDepLogoCtrl.Text = "Airline Logo";
            this.ShowDepLogoCtrl.UseVisualStyleBackColor = true;
            this.ShowDepLogoCtrl.CheckedChanged += new System.EventHandler(this.ShowDepLogoCtrl_CheckedChanged);
            // 
            // ShowDepAircraftTitleCtrl
            // 
            this.ShowDepAircraftTitleCtrl.AutoSize = true;
            this.ShowDepAircraftTitleCtrl.Location = new System.Drawing.Point(176, 52);
            this.ShowDepAircraftTitleCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAircraftTitleCtrl.Name = "ShowDepAircraftTitleCtrl";
            this.ShowDepAircraftTitleCtrl.Size = new System.Drawing.Size(106, 21);
            this.ShowDepAircraftTitleCtrl.TabIndex = 13;
            this.ShowDepAircraftTitleCtrl.Text = "Aircraft Title";
            this.ShowDepAircraftTitleCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAircraftTitleCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAircraftTitleCtrl_CheckedChanged);
            // 
            // ShowDepAirportNameCtrl
            // 
            this.ShowDepAirportNameCtrl.AutoSize = true;
            this.ShowDepAirportNameCtrl.Location = new System.Drawing.Point(7, 247);
            this.ShowDepAirportNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepAirportNameCtrl.Name = "ShowDepAirportNameCtrl";
            this.ShowDepAirportNameCtrl.Size = new System.Drawing.Size(113, 21);
            this.ShowDepAirportNameCtrl.TabIndex = 5;
            this.ShowDepAirportNameCtrl.Text = "Airport Name";
            this.ShowDepAirportNameCtrl.UseVisualStyleBackColor = true;
            this.ShowDepAirportNameCtrl.CheckedChanged += new System.EventHandler(this.ShowDepAirportNameCtrl_CheckedChanged);
            // 
            // ShowDepRunwayCtrl
            // 
            this.ShowDepRunwayCtrl.AutoSize = true;
            this.ShowDepRunwayCtrl.Location = new System.Drawing.Point(8, 331);
            this.ShowDepRunwayCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepRunwayCtrl.Name = "ShowDepRunwayCtrl";
            this.ShowDepRunwayCtrl.Size = new System.Drawing.Size(80, 21);
            this.ShowDepRunwayCtrl.TabIndex = 9;
            this.ShowDepRunwayCtrl.Text = "Runway";
            this.ShowDepRunwayCtrl.UseVisualStyleBackColor = true;
            this.ShowDepRunwayCtrl.CheckedChanged += new System.EventHandler(this.ShowDepRunwayCtrl_CheckedChanged);
            // 
            // ShowDepGateCtrl
            // 
            this.ShowDepGateCtrl.AutoSize = true;
            this.ShowDepGateCtrl.Location = new System.Drawing.Point(8, 359);
            this.ShowDepGateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepGateCtrl.Name = "ShowDepGateCtrl";
            this.ShowDepGateCtrl.Size = new System.Drawing.Size(113, 21);
            this.ShowDepGateCtrl.TabIndex = 8;
            this.ShowDepGateCtrl.Text = "Gate/Parking";
            this.ShowDepGateCtrl.UseVisualStyleBackColor = true;
            this.ShowDepGateCtrl.CheckedChanged += new System.EventHandler(this.ShowDepGateCtrl_CheckedChanged);
            // 
            // ShowDepFlightNumCtrl
            // 
            this.ShowDepFlightNumCtrl.AutoSize = true;
            this.ShowDepFlightNumCtrl.Location = new System.Drawing.Point(8, 129);
            this.ShowDepFlightNumCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepFlightNumCtrl.Name = "ShowDepFlightNumCtrl";
            this.ShowDepFlightNumCtrl.Size = new System.Drawing.Size(118, 21);
            this.ShowDepFlightNumCtrl.TabIndex = 4;
            this.ShowDepFlightNumCtrl.Text = "Flight Number";
            this.ShowDepFlightNumCtrl.UseVisualStyleBackColor = true;
            this.ShowDepFlightNumCtrl.CheckedChanged += new System.EventHandler(this.ShowDepFlightNumCtrl_CheckedChanged);
            // 
            // ShowDepFlightTypeCtrl
            // 
            this.ShowDepFlightTypeCtrl.AutoSize = true;
            this.ShowDepFlightTypeCtrl.Location = new System.Drawing.Point(8, 158);
            this.ShowDepFlightTypeCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepFlightTypeCtrl.Name = "ShowDepFlightTypeCtrl";
            this.ShowDepFlightTypeCtrl.Size = new System.Drawing.Size(100, 21);
            this.ShowDepFlightTypeCtrl.TabIndex = 12;
            this.ShowDepFlightTypeCtrl.Text = "Flight Type";
            this.ShowDepFlightTypeCtrl.UseVisualStyleBackColor = true;
            this.ShowDepFlightTypeCtrl.CheckedChanged += new System.EventHandler(this.ShowDepFlightTypeCtrl_CheckedChanged);
            // 
            // ShowDepStateDescCtrl
            // 
            this.ShowDepStateDescCtrl.AutoSize = true;
            this.ShowDepStateDescCtrl.Location = new System.Drawing.Point(7, 201);
            this.ShowDepStateDescCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowDepStateDescCtrl.Name = "ShowDepStateDescCtrl";
            this.ShowDepStateDescCtrl.Size = new System.Drawing.Size(138, 21);
            this.ShowDepStateDescCtrl.TabIndex = 7;
            this.ShowDepStateDescCtrl.Text = "State Description";
            this.ShowDepStateDescCtrl.UseVisualStyleBackColor = true;
            this.ShowDepStateDescCtrl.CheckedChanged += new System.EventHandler(this.ShowDepStateDescCtrl_CheckedChanged);
            // 
            // UnsavedValuesLabel7
            // 
            this.UnsavedValuesLabel7.AutoSize = true;
            this.UnsavedValuesLabel7.Location = new System.Drawing.Point(75, 458);
            this.UnsavedValuesLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UnsavedValuesLabel7.Name = "UnsavedValuesLabel7";
            this.UnsavedValuesLabel7.Size = new System.Drawing.Size(201, 17);
            this.UnsavedValuesLabel7.TabIndex = 75;
            this.UnsavedValuesLabel7.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo7
            // 
            this.UnsavedValuesLogo7.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo7.Image")));
            this.UnsavedValuesLogo7.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo7.InitialImage")));
            this.UnsavedValuesLogo7.Location = new System.Drawing.Point(8, 439);
            this.UnsavedValuesLogo7.Margin = new System.Windows.Forms.Padding(4);
            this.UnsavedValuesLogo7.Name = "UnsavedValuesLogo7";
            this.UnsavedValuesLogo7.Size = new System.Drawing.Size(59, 49);
            this.UnsavedValuesLogo7.TabIndex = 74;
            this.UnsavedValuesLogo7.TabStop = false;
            // 
            // ReconnectStateLabel7
            // 
            this.ReconnectStateLabel7.AutoSize = true;
            this.ReconnectStateLabel7.Location = new System.Drawing.Point(75, 512);
            this.ReconnectStateLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ReconnectStateLabel7.Name = "ReconnectStateLabel7";
            this.ReconnectStateLabel7.Size = new System.Drawing.Size(467, 17);
            this.ReconnectStateLabel7.TabIndex = 73;
            this.ReconnectStateLabel7.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            // 
            // ReconnectStateLogo7
            // 
            this.ReconnectStateLogo7.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo7.Image")));
            this.ReconnectStateLogo7.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo7.InitialImage")));
            this.ReconnectStateLogo7.Location = new System.Drawing.Point(8, 496);
            this.ReconnectStateLogo7.Margin = new System.Windows.Forms.Padding(4);
            this.ReconnectStateLogo7.Name = "ReconnectStateLogo7";
            this.ReconnectStateLogo7.Size = new System.Drawing.Size(59, 49);
            this.ReconnectStateLogo7.TabIndex = 72;
            this.ReconnectStateLogo7.TabStop = false;
            // 
            // ArrivalsColumns
            // 
            this.ArrivalsColumns.Controls.Add(this.ShowArrLogoCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrUt2IdCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrCallSignCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAirportCodesCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAirlineNameCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAircraftRegCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrFsStateCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAircraftTitleCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAirportNameCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrRunwayCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrFsIdCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrHeadingCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrFlightTypeCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrGateCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAircraftTypeCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrFlightNumCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrAltCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrStateDescCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrSpeedCtrl);
            this.ArrivalsColumns.Controls.Add(this.ShowArrDistCtrl);
            this.ArrivalsColumns.Location = new System.Drawing.Point(21, 25);
            this.ArrivalsColumns.Margin = new System.Windows.Forms.Padding(4);
            this.ArrivalsColumns.Name = "ArrivalsColumns";
            this.ArrivalsColumns.Padding = new System.Windows.Forms.Padding(4);
            this.ArrivalsColumns.Size = new System.Drawing.Size(317, 394);
            this.ArrivalsColumns.TabIndex = 19;
            this.ArrivalsColumns.TabStop = false;
            this.ArrivalsColumns.Text = "Arrivals";
            // 
            // ShowArrLogoCtrl
            // 
            this.ShowArrLogoCtrl.AutoSize = true;
            this.ShowArrLogoCtrl.Location = new System.Drawing.Point(8, 80);
            this.ShowArrLogoCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrLogoCtrl.Name = "ShowArrLogoCtrl";
            this.ShowArrLogoCtrl.Size = new System.Drawing.Size(105, 21);
            this.ShowArrLogoCtrl.TabIndex = 97;
            this.ShowArrLogoCtrl.Text = "Airline Logo";
            this.ShowArrLogoCtrl.UseVisualStyleBackColor = true;
            this.ShowArrLogoCtrl.CheckedChanged += new System.EventHandler(this.ShowArrLogoCtrl_CheckedChanged);
            // 
            // ShowArrUt2IdCtrl
            // 
            this.ShowArrUt2IdCtrl.AutoSize = true;
            this.ShowArrUt2IdCtrl.Location = new System.Drawing.Point(164, 357);
            this.ShowArrUt2IdCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrUt2IdCtrl.Name = "ShowArrUt2IdCtrl";
            this.ShowArrUt2IdCtrl.Size = new System.Drawing.Size(139, 21);
            this.ShowArrUt2IdCtrl.TabIndex = 91;
            this.ShowArrUt2IdCtrl.Text = "UT2 Database ID";
            this.ShowArrUt2IdCtrl.UseVisualStyleBackColor = true;
            this.ShowArrUt2IdCtrl.CheckedChanged += new System.EventHandler(this.ShowArrUt2IdCtrl_CheckedChanged);
            // 
            // ShowArrCallSignCtrl
            // 
            this.ShowArrCallSignCtrl.AutoSize = true;
            this.ShowArrCallSignCtrl.Location = new System.Drawing.Point(8, 52);
            this.ShowArrCallSignCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrCallSignCtrl.Name = "ShowArrCallSignCtrl";
            this.ShowArrCallSignCtrl.Size = new System.Drawing.Size(85, 21);
            this.ShowArrCallSignCtrl.TabIndex = 96;
            this.ShowArrCallSignCtrl.Text = "Call Sign";
            this.ShowArrCallSignCtrl.UseVisualStyleBackColor = true;
            this.ShowArrCallSignCtrl.CheckedChanged += new System.EventHandler(this.ShowArrCallSignCtrl_CheckedChanged);
            // 
            // ShowArrAirportCodesCtrl
            // 
            this.ShowArrAirportCodesCtrl.AutoSize = true;
            this.ShowArrAirportCodesCtrl.Location = new System.Drawing.Point(8, 276);
            this.ShowArrAirportCodesCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAirportCodesCtrl.Name = "ShowArrAirportCodesCtrl";
            this.ShowArrAirportCodesCtrl.Size = new System.Drawing.Size(109, 21);
            this.ShowArrAirportCodesCtrl.TabIndex = 87;
            this.ShowArrAirportCodesCtrl.Text = "Airport Code";
            this.ShowArrAirportCodesCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAirportCodesCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAirportCodesCtrl_CheckedChanged);
            // 
            // ShowArrAirlineNameCtrl
            // 
            this.ShowArrAirlineNameCtrl.AutoSize = true;
            this.ShowArrAirlineNameCtrl.Location = new System.Drawing.Point(8, 23);
            this.ShowArrAirlineNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAirlineNameCtrl.Name = "ShowArrAirlineNameCtrl";
            this.ShowArrAirlineNameCtrl.Size = new System.Drawing.Size(110, 21);
            this.ShowArrAirlineNameCtrl.TabIndex = 95;
            this.ShowArrAirlineNameCtrl.Text = "Airline Name";
            this.ShowArrAirlineNameCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAirlineNameCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAirlineNameCtrl_CheckedChanged);
            // 
            // ShowArrAircraftRegCtrl
            // 
            this.ShowArrAircraftRegCtrl.AutoSize = true;
            this.ShowArrAircraftRegCtrl.Location = new System.Drawing.Point(164, 80);
            this.ShowArrAircraftRegCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAircraftRegCtrl.Name = "ShowArrAircraftRegCtrl";
            this.ShowArrAircraftRegCtrl.Size = new System.Drawing.Size(155, 21);
            this.ShowArrAircraftRegCtrl.TabIndex = 94;
            this.ShowArrAircraftRegCtrl.Text = "Aircraft Registration";
            this.ShowArrAircraftRegCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAircraftRegCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAircraftRegCtrl_CheckedChanged);
            // 
            // ShowArrFsStateCtrl
            // 
            this.ShowArrFsStateCtrl.AutoSize = true;
            this.ShowArrFsStateCtrl.Location = new System.Drawing.Point(164, 330);
            this.ShowArrFsStateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrFsStateCtrl.Name = "ShowArrFsStateCtrl";
            this.ShowArrFsStateCtrl.Size = new System.Drawing.Size(63, 21);
            this.ShowArrFsStateCtrl.TabIndex = 90;
            this.ShowArrFsStateCtrl.Text = "State";
            this.ShowArrFsStateCtrl.UseVisualStyleBackColor = true;
            this.ShowArrFsStateCtrl.CheckedChanged += new System.EventHandler(this.ShowArrFsStateCtrl_CheckedChanged);
            // 
            // ShowArrAircraftTitleCtrl
            // 
            this.ShowArrAircraftTitleCtrl.AutoSize = true;
            this.ShowArrAircraftTitleCtrl.Location = new System.Drawing.Point(164, 52);
            this.ShowArrAircraftTitleCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAircraftTitleCtrl.Name = "ShowArrAircraftTitleCtrl";
            this.ShowArrAircraftTitleCtrl.Size = new System.Drawing.Size(106, 21);
            this.ShowArrAircraftTitleCtrl.TabIndex = 93;
            this.ShowArrAircraftTitleCtrl.Text = "Aircraft Title";
            this.ShowArrAircraftTitleCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAircraftTitleCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAircraftTitleCtrl_CheckedChanged);
            // 
            // ShowArrAirportNameCtrl
            // 
            this.ShowArrAirportNameCtrl.AutoSize = true;
            this.ShowArrAirportNameCtrl.Location = new System.Drawing.Point(8, 247);
            this.ShowArrAirportNameCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAirportNameCtrl.Name = "ShowArrAirportNameCtrl";
            this.ShowArrAirportNameCtrl.Size = new System.Drawing.Size(113, 21);
            this.ShowArrAirportNameCtrl.TabIndex = 86;
            this.ShowArrAirportNameCtrl.Text = "Airport Name";
            this.ShowArrAirportNameCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAirportNameCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAirportNameCtrl_CheckedChanged);
            // 
            // ShowArrRunwayCtrl
            // 
            this.ShowArrRunwayCtrl.AutoSize = true;
            this.ShowArrRunwayCtrl.Location = new System.Drawing.Point(8, 359);
            this.ShowArrRunwayCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrRunwayCtrl.Name = "ShowArrRunwayCtrl";
            this.ShowArrRunwayCtrl.Size = new System.Drawing.Size(80, 21);
            this.ShowArrRunwayCtrl.TabIndex = 81;
            this.ShowArrRunwayCtrl.Text = "Runway";
            this.ShowArrRunwayCtrl.UseVisualStyleBackColor = true;
            this.ShowArrRunwayCtrl.CheckedChanged += new System.EventHandler(this.ShowArrRunwayCtrl_CheckedChanged);
            // 
            // ShowArrFsIdCtrl
            // 
            this.ShowArrFsIdCtrl.AutoSize = true;
            this.ShowArrFsIdCtrl.Location = new System.Drawing.Point(164, 305);
            this.ShowArrFsIdCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrFsIdCtrl.Name = "ShowArrFsIdCtrl";
            this.ShowArrFsIdCtrl.Size = new System.Drawing.Size(88, 21);
            this.ShowArrFsIdCtrl.TabIndex = 89;
            this.ShowArrFsIdCtrl.Text = "Object ID";
            this.ShowArrFsIdCtrl.UseVisualStyleBackColor = true;
            this.ShowArrFsIdCtrl.CheckedChanged += new System.EventHandler(this.ShowArrFsIdCtrl_CheckedChanged);
            // 
            // ShowArrHeadingCtrl
            // 
            this.ShowArrHeadingCtrl.AutoSize = true;
            this.ShowArrHeadingCtrl.Location = new System.Drawing.Point(164, 229);
            this.ShowArrHeadingCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrHeadingCtrl.Name = "ShowArrHeadingCtrl";
            this.ShowArrHeadingCtrl.Size = new System.Drawing.Size(83, 21);
            this.ShowArrHeadingCtrl.TabIndex = 85;
            this.ShowArrHeadingCtrl.Text = "Heading";
            this.ShowArrHeadingCtrl.UseVisualStyleBackColor = true;
            this.ShowArrHeadingCtrl.CheckedChanged += new System.EventHandler(this.ShowArrHeadingCtrl_CheckedChanged);
            // 
            // ShowArrFlightTypeCtrl
            // 
            this.ShowArrFlightTypeCtrl.AutoSize = true;
            this.ShowArrFlightTypeCtrl.Location = new System.Drawing.Point(8, 158);
            this.ShowArrFlightTypeCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrFlightTypeCtrl.Name = "ShowArrFlightTypeCtrl";
            this.ShowArrFlightTypeCtrl.Size = new System.Drawing.Size(100, 21);
            this.ShowArrFlightTypeCtrl.TabIndex = 78;
            this.ShowArrFlightTypeCtrl.Text = "Flight Type";
            this.ShowArrFlightTypeCtrl.UseVisualStyleBackColor = true;
            this.ShowArrFlightTypeCtrl.CheckedChanged += new System.EventHandler(this.ShowArrFlightTypeCtrl_CheckedChanged);
            // 
            // ShowArrGateCtrl
            // 
            this.ShowArrGateCtrl.AutoSize = true;
            this.ShowArrGateCtrl.Location = new System.Drawing.Point(8, 331);
            this.ShowArrGateCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrGateCtrl.Name = "ShowArrGateCtrl";
            this.ShowArrGateCtrl.Size = new System.Drawing.Size(113, 21);
            this.ShowArrGateCtrl.TabIndex = 80;
            this.ShowArrGateCtrl.Text = "Gate/Parking";
            this.ShowArrGateCtrl.UseVisualStyleBackColor = true;
            this.ShowArrGateCtrl.CheckedChanged += new System.EventHandler(this.ShowArrGateCtrl_CheckedChanged);
            // 
            // ShowArrAircraftTypeCtrl
            // 
            this.ShowArrAircraftTypeCtrl.AutoSize = true;
            this.ShowArrAircraftTypeCtrl.Location = new System.Drawing.Point(164, 23);
            this.ShowArrAircraftTypeCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAircraftTypeCtrl.Name = "ShowArrAircraftTypeCtrl";
            this.ShowArrAircraftTypeCtrl.Size = new System.Drawing.Size(111, 21);
            this.ShowArrAircraftTypeCtrl.TabIndex = 92;
            this.ShowArrAircraftTypeCtrl.Text = "Aircraft Type";
            this.ShowArrAircraftTypeCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAircraftTypeCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAircraftTypeCtrl_CheckedChanged);
            // 
            // ShowArrFlightNumCtrl
            // 
            this.ShowArrFlightNumCtrl.AutoSize = true;
            this.ShowArrFlightNumCtrl.Location = new System.Drawing.Point(8, 129);
            this.ShowArrFlightNumCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrFlightNumCtrl.Name = "ShowArrFlightNumCtrl";
            this.ShowArrFlightNumCtrl.Size = new System.Drawing.Size(118, 21);
            this.ShowArrFlightNumCtrl.TabIndex = 76;
            this.ShowArrFlightNumCtrl.Text = "Flight Number";
            this.ShowArrFlightNumCtrl.UseVisualStyleBackColor = true;
            this.ShowArrFlightNumCtrl.CheckedChanged += new System.EventHandler(this.ShowArrFlightNumCtl_CheckedChanged);
            // 
            // ShowArrAltCtrl
            // 
            this.ShowArrAltCtrl.AutoSize = true;
            this.ShowArrAltCtrl.Location = new System.Drawing.Point(164, 201);
            this.ShowArrAltCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrAltCtrl.Name = "ShowArrAltCtrl";
            this.ShowArrAltCtrl.Size = new System.Drawing.Size(77, 21);
            this.ShowArrAltCtrl.TabIndex = 84;
            this.ShowArrAltCtrl.Text = "Altitude";
            this.ShowArrAltCtrl.UseVisualStyleBackColor = true;
            this.ShowArrAltCtrl.CheckedChanged += new System.EventHandler(this.ShowArrAltCtrl_CheckedChanged);
            // 
            // ShowArrStateDescCtrl
            // 
            this.ShowArrStateDescCtrl.AutoSize = true;
            this.ShowArrStateDescCtrl.Location = new System.Drawing.Point(8, 201);
            this.ShowArrStateDescCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrStateDescCtrl.Name = "ShowArrStateDescCtrl";
            this.ShowArrStateDescCtrl.Size = new System.Drawing.Size(138, 21);
            this.ShowArrStateDescCtrl.TabIndex = 79;
            this.ShowArrStateDescCtrl.Text = "State Description";
            this.ShowArrStateDescCtrl.UseVisualStyleBackColor = true;
            this.ShowArrStateDescCtrl.CheckedChanged += new System.EventHandler(this.ShowArrStateDescCtrl_CheckedChanged);
            // 
            // ShowArrSpeedCtrl
            // 
            this.ShowArrSpeedCtrl.AutoSize = true;
            this.ShowArrSpeedCtrl.Location = new System.Drawing.Point(164, 172);
            this.ShowArrSpeedCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrSpeedCtrl.Name = "ShowArrSpeedCtrl";
            this.ShowArrSpeedCtrl.Size = new System.Drawing.Size(71, 21);
            this.ShowArrSpeedCtrl.TabIndex = 83;
            this.ShowArrSpeedCtrl.Text = "Speed";
            this.ShowArrSpeedCtrl.UseVisualStyleBackColor = true;
            this.ShowArrSpeedCtrl.CheckedChanged += new System.EventHandler(this.ShowArrSpeedCtrl_CheckedChanged);
            // 
            // ShowArrDistCtrl
            // 
            this.ShowArrDistCtrl.AutoSize = true;
            this.ShowArrDistCtrl.Location = new System.Drawing.Point(164, 144);
            this.ShowArrDistCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ShowArrDistCtrl.Name = "ShowArrDistCtrl";
            this.ShowArrDistCtrl.Size = new System.Drawing.Size(85, 21);
            this.ShowArrDistCtrl.TabIndex = 82;
            this.ShowArrDistCtrl.Text = "Distance";
            this.ShowArrDistCtrl.UseVisualStyleBackColor = true;
            this.ShowArrDistCtrl.CheckedChanged += new System.EventHandler(this.ShowArrDistCtrl_CheckedChanged);
            // 
            // ControlTab
            // 
            this.ControlTab.AutoScroll = true;
            this.ControlTab.Controls.Add(this.groupBox1);
            this.ControlTab.Controls.Add(this.AirportsGroup);
            this.ControlTab.Controls.Add(this.ApproachControlGroup);
            this.ControlTab.Controls.Add(this.UnsavedValuesLabel1);
            this.ControlTab.Controls.Add(this.UnsavedValuesLogo1);
            this.ControlTab.Controls.Add(this.ReconnectStateLabel1);
            this.ControlTab.Controls.Add(this.ReconnectStateLogo1);
            this.ControlTab.Controls.Add(this.WindowsBehaviourGroup);
            this.ControlTab.Controls.Add(this.FSKeystrokeForwardingGroup);
            this.ControlTab.Location = new System.Drawing.Point(4, 25);
            this.ControlTab.Margin = new System.Windows.Forms.Padding(4);
            this.ControlTab.Name = "ControlTab";
            this.ControlTab.Padding = new System.Windows.Forms.Padding(4);
            this.ControlTab.Size = new System.Drawing.Size(1253, 554);
            this.ControlTab.TabIndex = 0;
            this.ControlTab.Text = "Board Control";
            this.ControlTab.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.enableShadowAI);
            this.groupBox1.Location = new System.Drawing.Point(24, 335);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(264, 58);
            this.groupBox1.TabIndex = 80;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Shadow AI (Experimental)";
            // 
            // enableShadowAI
            // 
            this.enableShadowAI.AutoSize = true;
            this.enableShadowAI.Checked = true;
            this.enableShadowAI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableShadowAI.ForeColor = System.Drawing.Color.Black;
            this.enableShadowAI.Location = new System.Drawing.Point(12, 26);
            this.enableShadowAI.Margin = new System.Windows.Forms.Padding(4);
            this.enableShadowAI.Name = "enableShadowAI";
            this.enableShadowAI.Size = new System.Drawing.Size(144, 21);
            this.enableShadowAI.TabIndex = 45;
            this.enableShadowAI.Text = "Enable Shadow AI";
            this.enableShadowAI.UseVisualStyleBackColor = false;
            this.enableShadowAI.CheckedChanged += new System.EventHandler(this.enableShadowAI_CheckedChanged);
            // 
            // AirportsGroup
            // 
            this.AirportsGroup.Controls.Add(this.AirportRealityBubbleControl);
            this.AirportsGroup.Controls.Add(this.ShowTodaysDataOnly);
            this.AirportsGroup.Controls.Add(this.AirportMovementDisplayLabel);
            this.AirportsGroup.Controls.Add(this.AirportMovementThresholdControl);
            this.AirportsGroup.Controls.Add(this.AutoFollowAirportControl);
            this.AirportsGroup.Location = new System.Drawing.Point(895, 316);
            this.AirportsGroup.Margin = new System.Windows.Forms.Padding(4);
            this.AirportsGroup.Name = "AirportsGroup";
            this.AirportsGroup.Padding = new System.Windows.Forms.Padding(4);
            this.AirportsGroup.Size = new System.Drawing.Size(347, 212);
            this.AirportsGroup.TabIndex = 79;
            this.AirportsGroup.TabStop = false;
            this.AirportsGroup.Text = "Airports";
            // 
            // AirportRealityBubbleControl
            // 
            this.AirportRealityBubbleControl.AutoSize = true;
            this.AirportRealityBubbleControl.Checked = true;
            this.AirportRealityBubbleControl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AirportRealityBubbleControl.ForeColor = System.Drawing.Color.Black;
            this.AirportRealityBubbleControl.Location = new System.Drawing.Point(8, 97);
            this.AirportRealityBubbleControl.Margin = new System.Windows.Forms.Padding(4);
            this.AirportRealityBubbleControl.Name = "AirportRealityBubbleControl";
            this.AirportRealityBubbleControl.Size = new System.Drawing.Size(253, 21);
            this.AirportRealityBubbleControl.TabIndex = 44;
            this.AirportRealityBubbleControl.Text = "List Airports Outside Reality Bubble";
            this.AirportRealityBubbleControl.UseVisualStyleBackColor = false;
            this.AirportRealityBubbleControl.CheckedChanged += new System.EventHandler(this.checkBox8_CheckedChanged);
            // 
            // ShowTodaysDataOnly
            // 
            this.ShowTodaysDataOnly.AutoSize = true;
            this.ShowTodaysDataOnly.Checked = true;
            this.ShowTodaysDataOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowTodaysDataOnly.ForeColor = System.Drawing.Color.Black;
            this.ShowTodaysDataOnly.Location = new System.Drawing.Point(8, 126);
            this.ShowTodaysDataOnly.Margin = new System.Windows.Forms.Padding(4);
            this.ShowTodaysDataOnly.Name = "ShowTodaysDataOnly";
            this.ShowTodaysDataOnly.Size = new System.Drawing.Size(185, 21);
            this.ShowTodaysDataOnly.TabIndex = 43;
            this.ShowTodaysDataOnly.Text = "Show Today\'s Data Only";
            this.ShowTodaysDataOnly.UseVisualStyleBackColor = false;
            this.ShowTodaysDataOnly.CheckedChanged += new System.EventHandler(this.checkBox9_CheckedChanged);
            // 
            // AirportMovementDisplayLabel
            // 
            this.AirportMovementDisplayLabel.AutoSize = true;
            this.AirportMovementDisplayLabel.Location = new System.Drawing.Point(4, 31);
            this.AirportMovementDisplayLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AirportMovementDisplayLabel.Name = "AirportMovementDisplayLabel";
            this.AirportMovementDisplayLabel.Size = new System.Drawing.Size(237, 17);
            this.AirportMovementDisplayLabel.TabIndex = 42;
            this.AirportMovementDisplayLabel.Text = "Airport Movement Display Threshold";
            // 
            // AirportMovementThresholdControl
            // 
            this.AirportMovementThresholdControl.Location = new System.Drawing.Point(8, 50);
            this.AirportMovementThresholdControl.Margin = new System.Windows.Forms.Padding(4);
            this.AirportMovementThresholdControl.MaxLength = 2;
            this.AirportMovementThresholdControl.Multiline = false;
            this.AirportMovementThresholdControl.Name = "AirportMovementThresholdControl";
            this.AirportMovementThresholdControl.Size = new System.Drawing.Size(56, 27);
            this.AirportMovementThresholdControl.TabIndex = 41;
            this.AirportMovementThresholdControl.Text = "";
            this.AirportMovementThresholdControl.TextChanged += new System.EventHandler(this.AirportThresholdControl_TextChanged);
            // 
            // AutoFollowAirportControl
            // 
            this.AutoFollowAirportControl.AutoSize = true;
            this.AutoFollowAirportControl.ForeColor = System.Drawing.Color.Black;
            this.AutoFollowAirportControl.Location = new System.Drawing.Point(9, 180);
            this.AutoFollowAirportControl.Margin = new System.Windows.Forms.Padding(4);
            this.AutoFollowAirportControl.Name = "AutoFollowAirportControl";
            this.AutoFollowAirportControl.Size = new System.Drawing.Size(202, 21);
            this.AutoFollowAirportControl.TabIndex = 31;
            this.AutoFollowAirportControl.Text = "Auto Select Nearest Airport";
            this.AutoFollowAirportControl.UseVisualStyleBackColor = false;
            this.AutoFollowAirportControl.CheckedChanged += new System.EventHandler(this.AutoFollowAirportControl_CheckedChanged);
            // 
            // ApproachControlGroup
            // 
            this.ApproachControlGroup.Controls.Add(this.RecoverStuckAircraftControl);
            this.ApproachControlGroup.Controls.Add(this.RecoverTaxiInKillControl);
            this.ApproachControlGroup.Controls.Add(this.ApproachSeparationControl);
            this.ApproachControlGroup.Controls.Add(this.WarpDecisionPointLabel);
            this.ApproachControlGroup.Controls.Add(this.WarpDecisionPointControl);
            this.ApproachControlGroup.Controls.Add(this.MinimumSeparationLabel);
            this.ApproachControlGroup.Controls.Add(this.MinimumSeparationControl);
            this.ApproachControlGroup.Location = new System.Drawing.Point(895, 37);
            this.ApproachControlGroup.Margin = new System.Windows.Forms.Padding(4);
            this.ApproachControlGroup.Name = "ApproachControlGroup";
            this.ApproachControlGroup.Padding = new System.Windows.Forms.Padding(4);
            this.ApproachControlGroup.Size = new System.Drawing.Size(347, 234);
            this.ApproachControlGroup.TabIndex = 77;
            this.ApproachControlGroup.TabStop = false;
            this.ApproachControlGroup.Text = "Approach Control";
            // 
            // RecoverStuckAircraftControl
            // 
            this.RecoverStuckAircraftControl.AutoSize = true;
            this.RecoverStuckAircraftControl.Location = new System.Drawing.Point(23, 202);
            this.RecoverStuckAircraftControl.Margin = new System.Windows.Forms.Padding(4);
            this.RecoverStuckAircraftControl.Name = "RecoverStuckAircraftControl";
            this.RecoverStuckAircraftControl.Size = new System.Drawing.Size(171, 21);
            this.RecoverStuckAircraftControl.TabIndex = 70;
            this.RecoverStuckAircraftControl.Text = "Recover Stuck Aircraft";
            this.RecoverStuckAircraftControl.UseVisualStyleBackColor = true;
            this.RecoverStuckAircraftControl.CheckedChanged += new System.EventHandler(this.RecoverStuckAircraftControl_CheckedChanged);
            // 
            // RecoverTaxiInKillControl
            // 
            this.RecoverTaxiInKillControl.AutoSize = true;
            this.RecoverTaxiInKillControl.Location = new System.Drawing.Point(23, 174);
            this.RecoverTaxiInKillControl.Margin = new System.Windows.Forms.Padding(4);
            this.RecoverTaxiInKillControl.Name = "RecoverTaxiInKillControl";
            this.RecoverTaxiInKillControl.Size = new System.Drawing.Size(187, 21);
            this.RecoverTaxiInKillControl.TabIndex = 69;
            this.RecoverTaxiInKillControl.Text = "Recover Deleted Arrivals";
            this.RecoverTaxiInKillControl.UseVisualStyleBackColor = true;
            this.RecoverTaxiInKillControl.CheckedChanged += new System.EventHandler(this.RecoverTaxiInKillControl_CheckedChanged);
            // 
            // ApproachSeparationControl
            // 
            this.ApproachSeparationControl.AutoSize = true;
            this.ApproachSeparationControl.Location = new System.Drawing.Point(23, 28);
            this.ApproachSeparationControl.Margin = new System.Windows.Forms.Padding(4);
            this.ApproachSeparationControl.Name = "ApproachSeparationControl";
            this.ApproachSeparationControl.Size = new System.Drawing.Size(217, 21);
            this.ApproachSeparationControl.TabIndex = 1;
            this.ApproachSeparationControl.Text = "Enforce Approach Separation";
            this.ApproachSeparationControl.UseVisualStyleBackColor = true;
            this.ApproachSeparationControl.CheckedChanged += new System.EventHandler(this.ApproachSeparationControl_CheckedChanged);
            // 
            // WarpDecisionPointLabel
            // 
            this.WarpDecisionPointLabel.AutoSize = true;
            this.WarpDecisionPointLabel.Location = new System.Drawing.Point(19, 113);
            this.WarpDecisionPointLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.WarpDecisionPointLabel.Name = "WarpDecisionPointLabel";
            this.WarpDecisionPointLabel.Size = new System.Drawing.Size(169, 17);
            this.WarpDecisionPointLabel.TabIndex = 68;
            this.WarpDecisionPointLabel.Text = "Warp Decision Point (nm)";
            // 
            // WarpDecisionPointControl
            // 
            this.WarpDecisionPointControl.Location = new System.Drawing.Point(23, 133);
            this.WarpDecisionPointControl.Margin = new System.Windows.Forms.Padding(4);
            this.WarpDecisionPointControl.MaxLength = 4;
            this.WarpDecisionPointControl.Multiline = false;
            this.WarpDecisionPointControl.Name = "WarpDecisionPointControl";
            this.WarpDecisionPointControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.WarpDecisionPointControl.Size = new System.Drawing.Size(172, 25);
            this.WarpDecisionPointControl.TabIndex = 67;
            this.WarpDecisionPointControl.Text = "";
            this.WarpDecisionPointControl.TextChanged += new System.EventHandler(this.WarpDecisionPointControl_TextChanged);
            // 
            // MinimumSeparationLabel
            // 
            this.MinimumSeparationLabel.AutoSize = true;
            this.MinimumSeparationLabel.Location = new System.Drawing.Point(19, 55);
            this.MinimumSeparationLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MinimumSeparationLabel.Name = "MinimumSeparationLabel";
            this.MinimumSeparationLabel.Size = new System.Drawing.Size(169, 17);
            this.MinimumSeparationLabel.TabIndex = 66;
            this.MinimumSeparationLabel.Text = "Minimum Separation (nm)";
            // 
            // MinimumSeparationControl
            // 
            this.MinimumSeparationControl.Location = new System.Drawing.Point(23, 75);
            this.MinimumSeparationControl.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSeparationControl.MaxLength = 3;
            this.MinimumSeparationControl.Multiline = false;
            this.MinimumSeparationControl.Name = "MinimumSeparationControl";
            this.MinimumSeparationControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.MinimumSeparationControl.Size = new System.Drawing.Size(172, 27);
            this.MinimumSeparationControl.TabIndex = 65;
            this.MinimumSeparationControl.Text = "";
            this.MinimumSeparationControl.TextChanged += new System.EventHandler(this.MinimumSeparationControl_TextChanged);
            // 
            // UnsavedValuesLabel1
            // 
            this.UnsavedValuesLabel1.AutoSize = true;
            this.UnsavedValuesLabel1.Location = new System.Drawing.Point(75, 458);
            this.UnsavedValuesLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UnsavedValuesLabel1.Name = "UnsavedValuesLabel1";
            this.UnsavedValuesLabel1.Size = new System.Drawing.Size(201, 17);
            this.UnsavedValuesLabel1.TabIndex = 73;
            this.UnsavedValuesLabel1.Text = "Changes have not been saved";
            // 
            // UnsavedValuesLogo1
            // 
            this.UnsavedValuesLogo1.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo1.Image")));
            this.UnsavedValuesLogo1.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo1.InitialImage")));
            this.UnsavedValuesLogo1.Location = new System.Drawing.Point(8, 439);
            this.UnsavedValuesLogo1.Margin = new System.Windows.Forms.Padding(4);
            this.UnsavedValuesLogo1.Name = "UnsavedValuesLogo1";
            this.UnsavedValuesLogo1.Size = new System.Drawing.Size(59, 49);
            this.UnsavedValuesLogo1.TabIndex = 72;
            this.UnsavedValuesLogo1.TabStop = false;
            // 
            // ReconnectStateLabel1
            // 
            this.ReconnectStateLabel1.AutoSize = true;
            this.ReconnectStateLabel1.Location = new System.Drawing.Point(75, 512);
            this.ReconnectStateLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ReconnectStateLabel1.Name = "ReconnectStateLabel1";
            this.ReconnectStateLabel1.Size = new System.Drawing.Size(467, 17);
            this.ReconnectStateLabel1.TabIndex = 67;
        }
    }
}
