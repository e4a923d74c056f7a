using System;
using System.Windows.Forms;

using FSObjects;
using STB.Messages;

namespace StbDataTransport
{
    /// <summary>
    /// Hands the data server's compile requests to one CompilationManager, which the service asks
    /// whether a compile is running when a client wants a closed cache. The caches are closed while
    /// the compiler rewrites their backing stores, and opened again when it ends.
    /// </summary>
    public sealed class CompilationBroker
    {
        private static readonly CompilationBroker instance = new CompilationBroker();

        static CompilationBroker() { }

        private CompilationBroker() { }

        public static CompilationBroker Instance { get { return instance; } }

        private CompilationManager _compilationManager;

        /// <summary>
        /// Null until the first compile request.
        /// </summary>
        public CompilationManager compilationManager { get { return _compilationManager; } }

        /// <summary>
        /// Starts a compile in the background and returns whether it started; ended is called with
        /// the compiler's message ("OK" on success). A request while a compile runs goes to the
        /// running manager, which refuses it.
        /// </summary>
        public bool Compile(Form parent, CompilationManager.StringEventHandler ended)
        {
            if (TraceLog.isActive) { TraceLog.Write("> CompilationBroker.Compile"); }

            if (_compilationManager == null || !_compilationManager.IsCompiling())
            {
                _compilationManager = new CompilationManager(true, false);
                _compilationManager.CompilationEnded += new CompilationManager.StringEventHandler(HandleCompilationEnded);
                _compilationManager.CompilationEnded += ended;
            }

            bool started = _compilationManager.Compile(parent, new Action(CacheManager.Instance.CloseCaches));

            if (TraceLog.isActive) { TraceLog.Write("< CompilationBroker.Compile started:" + started.ToString()); }
            return started;
        }

        private void HandleCompilationEnded(string msg)
        {
            if (TraceLog.isActive) { TraceLog.Write("CompilationBroker.HandleCompilationEnded: " + msg); }
            CacheManager.Instance.OpenCaches(true, false);
        }
    }
}
