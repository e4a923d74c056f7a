/*
 * A single shared logger, created in the static constructor, that opens its trace file as
 * "ut2.log" in the application data folder provided by FileHelper.
 */
using System;

using STB.Utilities;

namespace STB.Board
{
    class Ut2TraceLog : STB.Messages.FWLogger
    {
        // singleton behaviour
        private static readonly Ut2TraceLog instance;

        static Ut2TraceLog()
        {
            instance = new Ut2TraceLog();
        }

        private Ut2TraceLog() { }

        public static Ut2TraceLog Instance
        {
            get { return instance; }
        }


        public void OpenTraceFile()
        {
            FileHelper fh       = FileHelper.Instance;
            String traceFilePath = fh.GetStbAppDataFile("ut2.log");

            base.OpenTraceFile(traceFilePath);
        }
    }
}
