// Stand-in for Unity's UnityEngine.SystemInfo: fixed facts about a plain desktop device.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return "00000000000000000000000000000000"; }
		}

		public static string graphicsDeviceName
		{
			get { return "None"; }
		}

		public static string graphicsDeviceVendor
		{
			get { return "None"; }
		}

		/// <summary>
		/// Megabytes, as in Unity, but fixed here; Unity reads the device's real memory.
		/// </summary>
		public static int graphicsMemorySize
		{
			get { return 512; }
		}

		public static int graphicsShaderLevel
		{
			get { return 30; }
		}

		public static string operatingSystem
		{
			get { return System.Environment.OSVersion.ToString(); }
		}

		public static int processorCount
		{
			get { return System.Environment.ProcessorCount; }
		}

		public static string processorType
		{
			get { return "CPU"; }
		}

		public static int systemMemorySize
		{
			get { return 2048; }
		}
	}
}
