/*
 * Controls the lifetime of the WCF host that serves Ut2Server to UT2. The constructor only creates
 * the host; Start opens it, Stop closes it and ReportState returns its current communication
 * state. Each of the three sends any exception to Traffic Board through the broker, writes it to
 * the UT2 trace log if tracing is on, and rethrows it.
 */
using System;
using System.ServiceModel;
using ExternalSharing;

namespace Ut2Interface
{
    /// <summary>
    /// Server Manager
    /// </summary>
    public class Ut2ServiceManager
    {
        /// <summary>
        /// This returns the manager's own Ut2Server instance. The host is built from the type, so
        /// WCF creates its own service instances to answer UT2 calls.
        /// </summary>
        public Ut2Server ut2Server
        {
            get
            {
                return _server;
            }
        }

        #region Attributes

        private Ut2TraceLog ut2Logger = Ut2TraceLog.Instance;
        private ServiceHost _ut2Host = null;
        private Ut2StbBroker _broker = Ut2StbBroker.Instance;
        private Ut2Server _server = null;

        #endregion
        #region Public Methods

        public Ut2ServiceManager()
        {
            this._server = new Ut2Server();
            // Creating the host does not open it; nothing is served until Start is called.
            this._ut2Host = new ServiceHost(typeof(Ut2Server));
        }

        //
        // Start.
        //
        public void Start()
        {
            try
            {
                if (ut2Logger.isActive)
                {
                    ut2Logger.Write(string.Format("UT2ServerManager.Start: Starting via server manager thread {0}",
                        AppDomain.GetCurrentThreadId()));
                }

                // ServiceHost is a WCF communication object, so once it has been closed, opening
                // it again throws, and a new manager is needed for each restart.
                this._ut2Host.Open();

                if (ut2Logger.isActive)
                {
                    ut2Logger.Write("UT2ServerManager.Start: Started Server.");
                }
            }
            catch (Exception ex)
            {
                // ReportMessage throws when no Traffic Board is registered with the broker, so the
                // board must be registered first for the original exception to be logged and
                // rethrown.
                _broker.ReportMessage(ex.ToString());

                if (ut2Logger.isActive)
                {
                    ut2Logger.Write(string.Format("UT2ServerManager.Start: Exception {0}", ex));
                }

                throw ex;
            }
        }

        //
        // Stop.
        //
        public void Stop()
        {
            try
            {
                if (ut2Logger.isActive)
                {
                    ut2Logger.Write("UT2ServerManager.Stop: Stopping.");
                }

                // Closing lets the host shut down gracefully, and after it closes the host cannot
                // be reopened.
                this._ut2Host.Close();

                if (ut2Logger.isActive)
                {
                    ut2Logger.Write("UT2ServerManager.Stop: Stopped Server.");
                }
            }
            catch (Exception ex)
            {
                _broker.ReportMessage(ex.ToString());

                if (ut2Logger.isActive)
                {
                    ut2Logger.Write(string.Format("UT2ServerManager.Stop: Exception {0}", ex));
                }

                throw ex;
            }
        }

        //
        // Report State.
        //
        public CommunicationState ReportState()
        {
            try
            {
                // The host's state property can be read at any time, so this is how a caller sees
                // whether Start or Stop took effect.
                return this._ut2Host.State;
            }
            catch (Exception ex)
            {
                _broker.ReportMessage(ex.ToString());

                if (ut2Logger.isActive)
                {
                    ut2Logger.Write(string.Format("UT2ServerManager.ReportState: Exception {0}", ex));
                }

                throw ex;
            }
        }
        #endregion
    }
}
