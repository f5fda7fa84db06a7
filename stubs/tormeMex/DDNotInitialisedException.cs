// Stand-in for the tormeMex SDK's DDNotInitialisedException.
using System;

namespace tormeMex
{
	public class DDNotInitialisedException : Exception
	{
		public DDNotInitialisedException(string message) : base(message)
		{
		}
	}
}
