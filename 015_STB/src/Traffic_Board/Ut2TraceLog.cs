/*
 * Gives the UT2 interface one shared trace logger, created by the static constructor.
 * OpenTraceFile must be called before it writes to ut2.log in the STB application data folder.
 */
using STB.SharedComponents;

namespace Traffic_Board
{
    internal class Ut2TraceLog : FWLogger
    {
        #region Singleton
        private static readonly Ut2TraceLog instance;

        static Ut2TraceLog()
        {
            instance = new Ut2TraceLog();
        }

        private Ut2TraceLog() { }

        public static Ut2TraceLog Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region Open Trace
        public void OpenTraceFile()
        {
            FileHelper helper = FileHelper.Instance;
            string path = helper.GetStbAppDataFile("ut2.log");
            base.OpenTraceFile(path);
        }
        #endregion
    }
}
