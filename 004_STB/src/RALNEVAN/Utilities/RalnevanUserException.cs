using System;

namespace RALNEVAN.Utilities
{
    public class RalnevanUserException : Exception
    {
        public RalnevanUserException(string msg) : base(msg) { }
        /// <summary>
        /// Keeps the causing error reachable through InnerException for diagnosis.
        /// </summary>
        public RalnevanUserException(string msg, Exception inner) : base(msg, inner) { }
    }
}
