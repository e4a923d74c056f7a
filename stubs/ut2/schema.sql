-- Stand-in: the tables of a schedule database of the traffic add-on UT2, as STB reads them
-- (STB.Ut2SqliteApi). Times are minutes from the start of the repeat period: of the day in the
-- daily databases (UT2D...), of the week (Monday 00:00 zulu) in the weekly ones (UT2W...).
-- A leg flies when its density (percent) is within the add-on's traffic density slider.
CREATE TABLE airlines (id INTEGER PRIMARY KEY, code TEXT NOT NULL, name TEXT NOT NULL, callsign TEXT NOT NULL);
CREATE TABLE aircraft (id INTEGER PRIMARY KEY, airline INTEGER NOT NULL REFERENCES airlines(id),
  title TEXT NOT NULL, type TEXT NOT NULL, registration TEXT NOT NULL);
CREATE TABLE flights (id INTEGER PRIMARY KEY, aircraft INTEGER NOT NULL REFERENCES aircraft(id), number TEXT NOT NULL,
  depAirport TEXT NOT NULL, arrAirport TEXT NOT NULL, depTime INTEGER NOT NULL, arrTime INTEGER NOT NULL, density INTEGER NOT NULL);
