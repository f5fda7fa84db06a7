// Stand-in for the Chartboost SDK's failure events (Action<CBLocation, CBImpressionError>). CBImpressionError is the SDK file kept in
// src/ChartboostSDK, which this assembly cannot name, so the handlers are kept as plain delegates and `+=`/`-=` are operators here.
using System;

namespace ChartboostSDK
{
	public class CBFailEvent
	{
		private Delegate handlers;

		public static CBFailEvent operator +(CBFailEvent e, Delegate handler)
		{
			e = e ?? new CBFailEvent();
			e.handlers = Delegate.Combine(e.handlers, handler);
			return e;
		}

		public static CBFailEvent operator -(CBFailEvent e, Delegate handler)
		{
			if (e != null)
			{
				e.handlers = Delegate.Remove(e.handlers, handler);
			}
			return e;
		}

		// Calls every handler with the location and the CBImpressionError of that number.
		internal void Raise(CBLocation location, int error)
		{
			if (handlers == null)
			{
				return;
			}
			foreach (Delegate handler in handlers.GetInvocationList())
			{
				Type errorType = handler.Method.GetParameters()[1].ParameterType;
				handler.DynamicInvoke(location, Enum.ToObject(errorType, error));
			}
		}
	}
}
