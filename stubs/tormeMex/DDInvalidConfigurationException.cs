// Stand-in for the tormeMex SDK's DDInvalidConfigurationException.
using System;

namespace tormeMex
{
	public class DDInvalidConfigurationException : Exception
	{
		public DDInvalidConfigurationException(string message) : base(message)
		{
		}
	}
}
