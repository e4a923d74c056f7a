using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Timers;

using STB.Messages;
using STB.Simulator;

namespace StbDataTransport
{
    public class ServiceManager
    {
       
        /// <summary>
        /// The host is created with the manager and never recreated. A WCF host cannot be reopened
        /// once closed, so Start only works before the first Stop or failed Start.
        /// </summary>
        private ServiceHost _stbDsHost = new ServiceHost(typeof(StbDataService));
        private UiBroker _broker = UiBroker.Instance;

        public ServiceManager()
        {
            // Both endpoints listen on one port. Mono's ServiceHost opens a listener per binding
            // object, so they are given the first endpoint's binding, and one listener serves
            // both addresses (Windows shares the port either way).
            foreach (ServiceEndpoint endpoint in _stbDsHost.Description.Endpoints)
            {
                endpoint.Binding = _stbDsHost.Description.Endpoints[0].Binding;
            }
        }

        public void Start()
        {
            try
            {
                if (TraceLog.isActive) { _broker.ReportTrace("> StbDs.ServiceManager.Start: Starting STB data service."); }
                // If the address cannot be registered for lack of permission, the access-denied
                // branch shows a dialogue and returns normally, leaving the host unopened. Every
                // other failure closes the host and is rethrown.
                _stbDsHost.Open();
                if (TraceLog.isActive) { _broker.ReportTrace(String.Format("Service started, via service manager on thread {0}", AppDomain.GetCurrentThreadId())); }
              
            }
            catch(AddressAccessDeniedException ex)
            {
                // {0} is the exception text and {1} the simulator name, the reverse of the
                // argument order.
                string accessMessage = String.Format("You do not have permissions to start a service.  You may either reduce the level of User Access Control on your computer or run this program (and {1}) as administrator.\n\n{0}", ex, FlightSimulator.GetSimulatorName());
                _broker.ShowDialogue(accessMessage);

            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(ex.ToString());
                if (TraceLog.isActive) { _broker.ReportTrace("< StbDs.ServiceManager.Start Exception: " + ex.ToString());  }

                // If the service does not open attempt to close it just in case it has been created. Many other cleanup issues need consideration here but 
                // as that is more extensive code and the man use case is the service stays open once started things have noot been tackled.
                if (_stbDsHost != null) { _stbDsHost.Close(); }
                
                throw ex;
            }

            if (TraceLog.isActive) { _broker.ReportTrace("< StbDs.ServiceManager.Start"); }
        }
        public void Stop()
        {
            try
            {
                if (TraceLog.isActive) { _broker.ReportTrace("> StbDs.ServiceManager.Stop: Stopping."); }

                // A faulted host is left as it is, since Close on a faulted communication object
                // throws.
                if (_stbDsHost.State != CommunicationState.Faulted) { _stbDsHost.Close(); }

                if (TraceLog.isActive) { _broker.ReportTrace(String.Format("Service stopped via service manager on thread {0}", AppDomain.GetCurrentThreadId())); }
            }
            catch (Exception ex)
            {
                if (TraceLog.isActive) { _broker.ReportTrace("< StbDs.ServiceManager.Stop Exception: " + ex.ToString()); }
                _broker.ShowDialogue(ex.ToString());
                throw ex;
            }

            if (TraceLog.isActive) { _broker.ReportTrace("< StbDs.ServiceManager.Stop"); }
        }
        public CommunicationState GetState()
        {
            CommunicationState state = CommunicationState.Faulted;
            try { state = _stbDsHost.State; }
            catch (Exception ex) { _broker.ShowDialogue(ex.ToString()); throw ex; }
            return state;
        }
    }
}
