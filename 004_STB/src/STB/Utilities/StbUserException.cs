/*
 * An exception that carries a message and, optionally, the exception behind it.
 */
using System;

namespace STB.Utilities
{
    public class StbUserException : Exception
    {
        public StbUserException(string msg) : base(msg) { }
        public StbUserException(string msg, Exception inner) : base(msg, inner) { }
    }
}
