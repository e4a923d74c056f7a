// Stand-in for the traffic add-on UT2 (its UT2Services.exe), which these machines lack: it pushes
// UT2's live traffic to the board's service the way the add-on does, one IUT2Data.TransferData
// call over net.tcp with security None. The traffic is that of a UT2 schedule database at a given
// minute of its period: an aircraft flying a leg at that minute is in the air, any other waits on
// the ground for its next leg.
//   mono Ut2Sender.exe <UT2 database file> <minute of the day or week> [address]
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using ExternalSharing;
using Mono.Data.Sqlite;

namespace Ut2Sender
{
    public static class Program
    {
        private const string DefaultAddress = "net.tcp://localhost:31123/UT2Data";

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: Ut2Sender.exe <UT2 database file> <minute> [address]");
                return 1;
            }
            string database = args[0];
            int minute = int.Parse(args[1]);
            string address = args.Length > 2 ? args[2] : DefaultAddress;

            UT2ExternalData data = new UT2ExternalData { DailyTrafficDensity = 100, WeeklyTrafficDensity = 100 };
            foreach (List<PlaneInfo> legs in ReadLegsByAircraft(database))
            {
                int leg = legs.FindIndex(l => l.DepTime <= minute && minute < l.ArrTime);
                if (leg >= 0)
                {
                    legs[leg].AirportICAO = legs[leg].AirportICAO.Split(',')[1];
                    data.InAir.Add(Link(legs, leg));
                }
                else
                {
                    leg = Math.Max(0, legs.FindIndex(l => l.DepTime > minute));
                    legs[leg].AirportICAO = legs[leg].AirportICAO.Split(',')[0];
                    // On the ground the next leg is the one it waits for, the previous the one it came by.
                    PlaneInfo plane = Link(legs, leg);
                    plane.NextDBFlightID = plane.DBFlightID;
                    data.OnGround.Add(plane);
                }
            }

            ChannelFactory<IUT2Data> factory = new ChannelFactory<IUT2Data>(new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
            IUT2Data channel = factory.CreateChannel();
            channel.TransferData(data);
            ((IClientChannel)channel).Close();
            factory.Close();
            Console.WriteLine("Sent {0} aircraft in the air and {1} on the ground to {2}.", data.InAir.Count, data.OnGround.Count, address);
            return 0;
        }

        // The legs before and after one of an aircraft's legs; its schedule repeats.
        private static PlaneInfo Link(List<PlaneInfo> legs, int leg)
        {
            PlaneInfo plane = legs[leg];
            plane.PrevDBFlightID = legs.Count == 1 ? -1 : legs[(leg + legs.Count - 1) % legs.Count].DBFlightID;
            plane.NextDBFlightID = legs.Count == 1 ? -1 : legs[(leg + 1) % legs.Count].DBFlightID;
            return plane;
        }

        private static IEnumerable<List<PlaneInfo>> ReadLegsByAircraft(string database)
        {
            string name = Path.GetFileName(database);
            Dictionary<long, List<PlaneInfo>> aircraft = new Dictionary<long, List<PlaneInfo>>();
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database + ";Version=3;FailIfMissing=True"))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(
                    "SELECT ac.id, f.id, f.number, al.name, ac.type, ac.registration, f.depAirport, f.arrAirport, f.depTime, f.arrTime " +
                    "FROM flights f JOIN aircraft ac ON ac.id = f.aircraft JOIN airlines al ON al.id = ac.airline ORDER BY ac.id, f.depTime",
                    connection);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        long id = reader.GetInt64(0);
                        if (!aircraft.ContainsKey(id))
                            aircraft[id] = new List<PlaneInfo>();
                        aircraft[id].Add(new PlaneInfo
                        {
                            FSXObjectID = (uint)(100 + id),
                            DBFlightID = reader.GetInt32(1),
                            PublicFlightNumber = reader.GetString(2),
                            PublicCarrierName = reader.GetString(3),
                            AircraftTypeName = reader.GetString(4),
                            TailNumber = reader.GetString(5),
                            AirportICAO = reader.GetString(6) + "," + reader.GetString(7),
                            DepTime = reader.GetInt32(8),
                            ArrTime = reader.GetInt32(9),
                            DBPath = name,
                            IsWeekly = name.StartsWith("UT2W")
                        });
                    }
                }
            }
            return aircraft.Values;
        }
    }
}
