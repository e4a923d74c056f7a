/*
 * Owns the WCF ServiceHost that exposes Ut2Server to UT2, and lets the application start it, stop
 * it and query its state. Each operation sends exceptions to the traffic board through the broker,
 * logs them if tracing is on, and rethrows. Start has to be called before UT2 can deliver data,
 * and Stop closes the host.
 */
using System;
using System.ServiceModel;

using STB.Board;

namespace STB.Ut2Interface {
    public class Ut2ServiceManager {
        private Ut2TraceLog ut2Logger = Ut2TraceLog.Instance;
        /// <summary>
        /// Built from the type, so the host creates its own Ut2Server instances for incoming calls.
        /// Endpoints and bindings come from the application configuration, since none are added
        /// here.
        /// </summary>
        private ServiceHost _ut2Host = new ServiceHost(typeof(Ut2Server));
        private Ut2StbBroker _broker = Ut2StbBroker.Instance;
        /// <summary>
        /// Exposed through ut2Server; calls made by the host do not use this instance.
        /// </summary>
        private Ut2Server _server = new Ut2Server();

        public Ut2Server ut2Server {
            get { return _server; }
        }

        public Ut2ServiceManager() {
        }

        public void Start() {
            try {
                if (ut2Logger.isActive)
                    ut2Logger.Write(String.Format("UT2ServerManager.Start: Starting via server manager thread {0}", AppDomain.GetCurrentThreadId()));
                // Opening makes the service reachable; it throws if the endpoint configuration is
                // missing or invalid.
                _ut2Host.Open();
                if (ut2Logger.isActive)
                    ut2Logger.Write("UT2ServerManager.Start: Started Server.");
            } catch (Exception exception) {
                _broker.ReportMessage(exception.ToString());
                if (ut2Logger.isActive)
                    ut2Logger.Write(String.Format("UT2ServerManager.Start: Exception {0}", exception));
                throw (exception);
            }
        }
        public void Stop() {
            try {
                if (ut2Logger.isActive)
                    ut2Logger.Write("UT2ServerManager.Stop: Stopping.");
                // Close moves the host to the Closed state, and a closed ServiceHost cannot be
                // opened again.
                _ut2Host.Close();
                if (ut2Logger.isActive)
                    ut2Logger.Write("UT2ServerManager.Stop: Stopped Server.");
            } catch (Exception exception) {
                _broker.ReportMessage(exception.ToString());
                if (ut2Logger.isActive)
                    ut2Logger.Write(String.Format("UT2ServerManager.Stop: Exception {0}", exception));
                throw (exception);
            }
        }

        /// <summary>
        /// Returns the host's CommunicationState, such as Created, Opened, Closed or Faulted, so
        /// callers can check it before calling Start or Stop.
        /// </summary>
        public CommunicationState ReportState() {
            try {
                return _ut2Host.State;
            } catch (Exception exception) {
                _broker.ReportMessage(exception.ToString());
                    if (ut2Logger.isActive)
                    ut2Logger.Write(String.Format("UT2ServerManager.ReportState: Exception {0}", exception));
                throw (exception);
            }
        }
    }
}
