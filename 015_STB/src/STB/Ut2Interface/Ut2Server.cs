/*
 * WCF service implementation of IUT2Data that UT2 calls to push runtime traffic. Each TransferData
 * logs the snapshot, offers it to the shared broker, and signals the traffic board that it was
 * accepted or dropped. Any exception is reported through the broker and rethrown to the caller.
 */
using System;
using System.ServiceModel;

using ExternalSharing;

using STB.Board;

namespace STB.Ut2Interface {
	public class Ut2Server:IUT2Data {
        private Ut2StbBroker _broker = Ut2StbBroker.Instance;

		public Ut2Server () {

		}
		public void TransferData (UT2ExternalData data) {
			Ut2TraceLog log = Ut2TraceLog.Instance;
			try {
				if ( log.isActive ) {
					log.Write (String.Format ("Ut2Server.TransferData: Received Data from UT2, running on thread {0}", AppDomain.GetCurrentThreadId ()));
					log.Write (String.Format ("Ut2Server.TransferData: Daily Traffic Density:{0}, Weekly Traffic Density {1}.", 
						data.DailyTrafficDensity, data.WeeklyTrafficDensity));
                    log.Write (String.Format("Ut2Server.TransferData: Airbourne AI:{0}, Ground AI:{1}", data.InAir.Count, data.OnGround.Count));
				}
				// The broker holds only one snapshot. A second push before the board calls Clear
				// is refused, and the board receives the dropped event instead.
				if ( _broker.Set (data) ) {
					if ( log.isActive )
						log.Write ("Ut2Server.TransferData: Traffic Board Singleton Updated with UT2 data.");
					_broker.SignalTB (false);
				} else {
					if ( log.isActive )
						log.Write ("Ut2Server.TransferData: SPOT Unable to update Traffic Board Singleton with UT2 data as previous data was not consumed.");
					_broker.SignalTB (true);
				}
            } catch (Exception exception) {
                // ReportMessage itself throws ArgumentException when no traffic board is
                // registered.
                _broker.ReportMessage (exception.ToString ());
                if ( log.isActive )
			Ut2TraceLog.Instance.Write (String.Format("UT2Server.TransferData: Exception {0}", exception));

                throw (exception);
            }
		}
    }
}
