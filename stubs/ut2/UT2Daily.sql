-- Stand-in: a sample daily schedule of the traffic add-on UT2 between the stand-in simulator's
-- airports KAAA, KBBB and KCCC (invented), flown by aircraft that the stand-in simulator has
-- (stubs/sim/FSX/SimObjects titles). Built with schema.sql into UT2Daily.db.
INSERT INTO airlines VALUES (1, 'ALA', 'Alpha Air', 'ALPHA'), (2, 'BRV', 'Bravo Lines', 'BRAVO');
INSERT INTO aircraft VALUES
  (1, 1, 'Test Jet Alpha Air', 'B737-800', 'N101AA'),
  (2, 2, 'Test Jet Bravo Air', 'B737-800', 'N202BL'),
  (3, 1, 'Test Jet Alpha Air', 'B737-800', 'N303AA');
INSERT INTO flights VALUES
  (1, 1, '101', 'KAAA', 'KBBB', 480, 570, 10),
  (2, 1, '102', 'KBBB', 'KAAA', 630, 720, 10),
  (3, 1, '103', 'KAAA', 'KCCC', 900, 1020, 60),
  (4, 1, '104', 'KCCC', 'KAAA', 1080, 1200, 60),
  (5, 2, '201', 'KBBB', 'KCCC', 420, 500, 30),
  (6, 2, '202', 'KCCC', 'KBBB', 1320, 1400, 30),
  (7, 3, '301', 'KAAA', 'KCCC', 1380, 1430, 10);
