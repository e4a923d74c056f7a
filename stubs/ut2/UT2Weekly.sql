-- Stand-in: a sample weekly schedule of the traffic add-on UT2 between the stand-in simulator's
-- airports (invented), flown by an aircraft that the stand-in simulator has. Built with schema.sql
-- into UT2Weekly.db.
INSERT INTO airlines VALUES (1, 'CHL', 'Charlie Cargo', 'CHARLIE');
INSERT INTO aircraft VALUES (1, 1, 'Test Jet Bravo Air', 'B737-800', 'N401CC');
INSERT INTO flights VALUES
  (1, 1, '401', 'KAAA', 'KCCC', 120, 300, 20),
  (2, 1, '402', 'KCCC', 'KAAA', 3000, 3180, 20),
  (3, 1, '403', 'KAAA', 'KBBB', 8580, 8700, 20);
