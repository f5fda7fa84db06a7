// Stand-in for the Chartboost SDK's CBLocation: a named ad location.
namespace ChartboostSDK
{
	public class CBLocation
	{
		private string name;

		private CBLocation(string name)
		{
			this.name = name;
		}

		public static CBLocation locationFromName(string name)
		{
			return new CBLocation(name);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
