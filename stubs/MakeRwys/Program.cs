// STAND-IN of the outside program MakeRwys.exe (it reads the simulator's scenery and writes its
// airports, runways and parking as runways.xml, r5.csv, g5.csv and f5.csv). This stand-in reads the
// plain listing airports.txt of the simulator folder it runs in (its working folder) and writes
// those four files there, in the columns that FSObjects' AirportCompiler reads.
//   airport,ICAO,name,city,latitude,longitude,altitude
//   runway,ICAO,designator (e.g. 09, 27L),start latitude,start longitude,heading,centre latitude,centre longitude[,CT|CL]
//   stand,ICAO,kind (Park, Dock, Pk<prefix> = ramp; else the gate prefix),number,latitude,longitude
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;

namespace MakeRwys
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string listing = Path.Combine(Environment.CurrentDirectory, "airports.txt");
            if (!File.Exists(listing))
            {
                Console.Error.WriteLine("MakeRwys: no airports.txt in " + Environment.CurrentDirectory);
                return 1;
            }

            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n<data>\n");
            StringBuilder runways = new StringBuilder();
            StringBuilder stands = new StringBuilder();
            StringBuilder facilities = new StringBuilder();
            foreach (string line in File.ReadAllLines(listing))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split(',');
                switch (f[0])
                {
                    case "airport":
                        xml.AppendFormat("<ICAO id=\"{0}\">\n<ICAOName>{1}</ICAOName>\n<City>{2}</City>\n" +
                            "<Latitude>{3}</Latitude>\n<Longitude>{4}</Longitude>\n<Altitude>{5}</Altitude>\n</ICAO>\n",
                            f[1], SecurityElement.Escape(f[2]), SecurityElement.Escape(f[3]), f[4], f[5], f[6]);
                        facilities.AppendFormat("{0},{1}\n", f[1], f[2]);
                        break;
                    case "runway":
                        // r5.csv: ICAO, code (0 + number + qualifier 0..4 = none/L/R/C/W), start lat/lon,
                        // altitude, heading, length, width, ILS, ILS heading, centre lat/lon, surface, closure.
                        runways.AppendFormat("{0},{1},{2},{3},0,{4},5000,150,0,0,{5},{6},1,{7}\n",
                            f[1], RunwayCode(f[2]), f[3], f[4], f[5], f[6], f[7], f.Length > 8 ? f[8] : "");
                        break;
                    case "stand":
                        stands.AppendFormat("{0},{1},{2},{3},{4},0,20\n", f[1], f[2], f[3], f[4], f[5]);
                        break;
                    default:
                        Console.Error.WriteLine("MakeRwys: unknown line " + line);
                        return 2;
                }
            }
            xml.Append("</data>\n");

            File.WriteAllText("runways.xml", xml.ToString(), Encoding.GetEncoding("ISO-8859-1"));
            File.WriteAllText("r5.csv", runways.ToString());
            File.WriteAllText("g5.csv", stands.ToString());
            File.WriteAllText("f5.csv", facilities.ToString());
            return 0;
        }

        private static string RunwayCode(string designator)
        {
            string number = designator.TrimEnd('L', 'R', 'C', 'W');
            string qualifier = designator.Substring(number.Length);
            return "0" + number.PadLeft(2, '0') + " LRCW".IndexOf(qualifier.Length == 0 ? ' ' : qualifier[0]);
        }
    }
}
