/*
 * Exception type deriving from InvalidOperationException, built from a message and optional inner
 * exception.
 */
namespace STB.Utilities
{
	using System;
	public class StbDisconnectException : InvalidOperationException
	{
		public StbDisconnectException(string msg) : base(msg) {}
		public StbDisconnectException(string msg, Exception inner) : base(msg, inner) { }
	}
}
