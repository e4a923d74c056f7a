using System;
using System.Linq;
using ExternalSharing;

namespace Ut2Interface
{
    /// <summary>
    /// This is the server side WCF object configured by the app.config
    /// to be hosted by the UT2Service  Never allow this class to cross
    /// the boundary to the client side as the client will deadlock to
    /// this object.  This object facilitates communication between the
    /// UT2 client and the Traffic Board client through the use of events
    /// held in a singleton broker.
    /// </summary>
    public class Ut2Server : IUT2Data
    {
        //
        // Broker singleton.
        //
        private Ut2StbBroker _broker = Ut2StbBroker.Instance;

        //
        // Constructor.
        //
        public Ut2Server()
        {
        }

        #region IUT2Data Members
        //
        //
        // TransferData from UT2.  Called by UT2 to pass along data to STB via the event method.
        //
        //
        public void TransferData(UT2ExternalData data)
        {
            Ut2TraceLog log = Ut2TraceLog.Instance;

            try
            {
                // Logging is checked before formatting so the strings are not built when tracing
                // is off.
                if (log.isActive)
                {
                    log.Write(string.Format("Ut2Server.TransferData: Received Data from UT2, running on thread {0}",
                        AppDomain.GetCurrentThreadId()));

                    log.Write(string.Format("Ut2Server.TransferData: Daily Traffic Density:{0}, Weekly Traffic Density {1}.",
                        data.DailyTrafficDensity,
                        data.WeeklyTrafficDensity));

                    log.Write(string.Format("Ut2Server.TransferData: Airbourne AI:{0}, Ground AI:{1}",
                        data.InAir.Count, data.OnGround.Count));
                }

                // Set refuses new data while the previous batch is unconsumed; the new batch is
                // then discarded, never queued.
                if (this._broker.Set(data))// Make the data available to Traffic Board via a singleton
                {
                    if (log.isActive)
                    {
                        log.Write("Ut2Server.TransferData: Traffic Board Singleton Updated with UT2 data.");
                    }

                    // Either branch signals, so the sink hears about every call, accepted or not.
                    this._broker.SignalTB(dropped: false);     // Signal Traffic Board with a positive event
                }
                else
                {
                    if (log.isActive)
                    {
                        log.Write("Ut2Server.TransferData: SPOT Unable to update Traffic Board Singleton with UT2 data as previous data was not consumed.");
                    }

                    // The dropped event tells the sink a batch was lost so it can fetch the latest
                    // data or stop waiting.
                    this._broker.SignalTB(dropped: true);      // Signal Traffic Board with a negative event
                }
            }
            catch (Exception ex)
            {
                // The error goes to Traffic Board first; this call itself throws if no board is
                // registered, so its failure is caught and the original exception kept.
                try
                {
                    _broker.ReportMessage(ex.ToString());
                }
                catch (Exception)
                {
                    // No board registered; the original exception is still logged and rethrown.
                }

                if (log.isActive)
                {
                    log.Write(string.Format("UT2Server.TransferData: Exception {0}", ex));
                }

                // Rethrown so the failure reaches the caller through WCF; throw ex resets the
                // stack trace to this line.
                throw ex;
            }
        }

        #endregion
    }
}
