/*
 * Declares an InvalidOperationException subtype whose constructors pass the message, and
 * optionally an inner exception, straight to the base.
 */
using System;

namespace STB.SharedComponents
{
    public class StbDisconnectException : InvalidOperationException
    {
        public StbDisconnectException(string msg) : base(msg)
        { }

        public StbDisconnectException(string msg, Exception inner) : base(msg, inner)
        { }
    }
}
