using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using DDMiniJSON;

namespace tormeMex
{
	/// <summary>
	/// Singleton. 
	/// Persists information abot the tormeMex event records to disk using a binary file.
	/// The binary file format is defined as:
	/// 
	/// 	+---+----------------------------------------+
	/// 	| 4 | length of the event                    |
	///		+---+----------------------------------------+
	/// 	| 1 | flags (bit 0: includes userID)         |
	///		+---+----------------------------------------+
	/// 	| X | event                                  |
	///	+---+----------------------------------------+
	/// 
	/// </summary>
	public sealed class DD
	{
		private static readonly DD instance = new DD();

		#region constructors

		DD()
		{
		}

		public static DD Instance
		{
			get {
				return instance;
			}
		}

		#endregion constructors

		#region attributes

		/// <summary>
		/// Controls whether logging is enabled.
		/// </summary>
		private bool? _DD_DEBUG_EVENT_LOG = null;
		public bool DD_DEBUG_EVENT_LOG
		{
			get { return _DD_DEBUG_EVENT_LOG != null ? _DD_DEBUG_EVENT_LOG.Value : false; }
			set { _DD_DEBUG_EVENT_LOG = value; }
		}

		/// <summary>
		/// Controls whether logging is enabled.
		/// </summary>
		private bool? _DD_DEBUG_SERVER_RESPONSE_LOG = null;
		public bool DD_DEBUG_SERVER_RESPONSE_LOG
		{
			get { return _DD_DEBUG_SERVER_RESPONSE_LOG != null ? _DD_DEBUG_SERVER_RESPONSE_LOG.Value : false; }
			set { _DD_DEBUG_SERVER_RESPONSE_LOG = value; }
		}
		/// <summary>
		/// Controls whether logging is enabled.
		/// </summary>
		private bool? _DD_DEBUG = null;
		public bool DD_DEBUG
		{
			get { return _DD_DEBUG != null ? _DD_DEBUG.Value : false; }
			set { _DD_DEBUG = value; }
		}
		/// <summary>
		/// Whether to reset the instance when Init is called.
		/// </summary>
		public bool? _DD_RESET_TEST = null;
		public bool DD_RESET_TEST
		{
			get { return _DD_RESET_TEST != null ? _DD_RESET_TEST.Value : false; }
			set { _DD_RESET_TEST = value; }
		}

		/// <summary>
		/// The maximum size of the binary file that holds the events before a new file
		/// is automatically created.  File size is measured in bytes.
		/// </summary>
		public int DD_MAX_FILE_SIZE
		{
			get { return _DD_MAX_FILE_SIZE != null ? _DD_MAX_FILE_SIZE.Value : 100000; }
			set
			{
				if (value <= 1000000 && value >= 1000)
					_DD_MAX_FILE_SIZE = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_MAX_FILE_SIZE, must be between {0} and {1} inclusive", 1000, 1000000));
			}
		}
		private int? _DD_MAX_FILE_SIZE = null;

		/// <summary>
		/// The maximum size of the FIFO store the holds the events before new events
		/// are discarded.  This should be sufficient to store events whilst the client
		/// cannot connect to the internet.  Store size is measured in bytes.
		/// </summary>
		public int DD_MAX_STORE_SIZE
		{
			get { return _DD_MAX_STORE_SIZE != null ? _DD_MAX_STORE_SIZE.Value : 5000000; }
			set
			{
				if (value <= 20000000 && value >= 4000)
					_DD_MAX_STORE_SIZE = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_MAX_STORE_SIZE, must be between {0} and {1} inclusive", 4000, 20000000));
			}
		}
		private int? _DD_MAX_STORE_SIZE = null;

		/// <summary>
		/// The maximum number server requests made when getting a userID.  This is 
		/// usually performed once, when tormemex_StartRecordingEvents is called for
		/// the first time.
		/// </summary>
		public int DD_MAX_USER_REQUESTS
		{
			get { return _DD_MAX_USER_REQUESTS != null ? _DD_MAX_USER_REQUESTS.Value : 5; }
			set
			{
				if (value <= 20 && value >= 1)
					_DD_MAX_USER_REQUESTS = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_MAX_USER_REQUESTS, must be between {0} and {1} inclusive", 1, 20));
			}
		}
		private int? _DD_MAX_USER_REQUESTS = null;

		/// <summary>
		/// The maximum number server requests made when negotiating with the 
		/// server to upload a file.  Each time an event file is ready to 
		/// upload the runmanager will make this number of requests.
		/// </summary>
		public int DD_MAX_EVENT_REQUESTS
		{
			get { return _DD_MAX_EVENT_REQUESTS != null ? _DD_MAX_EVENT_REQUESTS.Value : 5; }
			set
			{
				if (value <= 20 && value >= 1)
					_DD_MAX_EVENT_REQUESTS = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_MAX_EVENT_REQUESTS, must be between {0} and {1} inclusive", 1, 20));
			}
		}
		private int? _DD_MAX_EVENT_REQUESTS = null;

		/// <summary>
		/// The amount of time to wait between collecting event files and contacting the 
		/// server to upload them.  This is searched for on scene change, or delta
		/// of x seconds.  Under certain conditions (application forced to the background
		/// on mobile platforms) this event will not happen.
		/// </summary>
		public float DD_REQUEST_DELAY
		{
			get { return _DD_REQUEST_DELAY != null ? _DD_REQUEST_DELAY.Value : 10.0f; }
			set
			{
				if (value >= 1.0f)
					_DD_REQUEST_DELAY = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_REQUEST_DELAY, must be greater than or equal to {0} seconds", 1.0f));
			}
		}
		private float? _DD_REQUEST_DELAY = null;

		/// <summary>
		/// The amount of time to wait before attempting another communication with the 
		/// server following an error such as timeout or connection had down.
		/// </summary>
		public float DD_REQUEST_ERROR_DELAY
		{
			get { return _DD_REQUEST_ERROR_DELAY != null ? _DD_REQUEST_ERROR_DELAY.Value : 60.0f; }
			set
			{
				if (value >= 5.0f)
					_DD_REQUEST_ERROR_DELAY = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_REQUEST_ERROR_DELAY, must be greater than or equal to {0} seconds", 5.0f));
			}
		}
		private float? _DD_REQUEST_ERROR_DELAY = null;

		/// <summary>
		/// Amount of time to wait to receive a response before giving up and re-requesting.
		/// </summary>
		public float DD_REQUEST_TIMEOUT
		{
			get { return _DD_REQUEST_TIMEOUT != null ? _DD_REQUEST_TIMEOUT.Value : 10.0f; }
			set
			{
				if (value >= 0.2f)
					_DD_REQUEST_TIMEOUT = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_REQUEST_TIMEOUT, must be greater than or equal to {0} seconds", 0.2f));
			}
		}
		private float? _DD_REQUEST_TIMEOUT = null;

		/// <summary>
		/// How often to check if a response has been received when polling for response.
		/// </summary>
		public float DD_REQUEST_POLLING_FREQUENCY
		{
			get { return _DD_REQUEST_POLLING_FREQUENCY != null ? _DD_REQUEST_POLLING_FREQUENCY.Value : 1.0f; }
			set
			{
				if (value >= 0.1f)
					_DD_REQUEST_POLLING_FREQUENCY = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_REQUEST_POLLING_FREQUENCY, must be greater than or equal to {0} seconds", 0.1f));
			}
		}
		private float? _DD_REQUEST_POLLING_FREQUENCY = null;

		/// <summary>
		/// When Engaging how often to check if a response has been received during polling.
		/// </summary>
		public float DD_ENGAGE_POLLING_FREQUENCY
		{
			get { return _DD_ENGAGE_POLLING_FREQUENCY != null ? _DD_ENGAGE_POLLING_FREQUENCY.Value : 0.1f; }
			set
			{
				if (value >= 0.1f)
					_DD_ENGAGE_POLLING_FREQUENCY = value;
				else
					throw new DDInvalidConfigurationException(string.Format("[tormeMex] Invalid DD_ENGAGE_POLLING_FREQUENCY, must be greater than or equal to {0} seconds", 0.1f));
			}
		}
		private float? _DD_ENGAGE_POLLING_FREQUENCY = null;

		/// <summary>
		/// Buffer events before writing them to the binary file.  This attribute
		/// should typically be left as 0, but can be increased in cases where
		/// events are being generated very rapidly and file IO is killing performance.
		/// </summary>
		public int DD_EVENT_BUFFER_SIZE
		{
			get { return _DD_EVENT_BUFFER_SIZE != null ? _DD_EVENT_BUFFER_SIZE.Value : 0; }
			set { _DD_EVENT_BUFFER_SIZE = value; }
		}
		private int? _DD_EVENT_BUFFER_SIZE = null;

		private bool initialised = false;
		private bool currentlyProcessing = false;
		private bool currentlyProcessingEngage = false;
		private bool connectionError = false;
		private int connectionAttemptsThisSession = 0;
		private string environmentKey;
		private string userID;
		private string pushNotificationToken;
		private string secretKey;
		private string collectServerURL;
		private string engageServerURL;
		private string platform;
		private string sessionID;

		private string settingsFile;
		private string dataDir;
		private string engageDir;
		private List<DDEvent> eventBuffer = new List<DDEvent>();

		#endregion attributes

		#region initialisation

		//
		// .. public
		//

		/// <summary>
		/// Sets the required attributes for sending an event.
		/// </summary>
		public void Init(string persistentDataPath, string environmentKey, string collectServerURL, string secretKey, string userID = null, string engageServerURL = null)
		{
			settingsFile = "{persistent_path}/GASettings.ini".Replace("{persistent_path}", persistentDataPath);
			dataDir = "{persistent_path}/data/".Replace("{persistent_path}", persistentDataPath);
			engageDir = "{persistent_path}/engage/".Replace("{persistent_path}", persistentDataPath);

			if(DD_RESET_TEST)
			{
				DeleteSettings();
				DeleteDataFiles();
				DeleteEngageFiles();
			}

			Log("Initialising tormeMex");
			Log(string.Format("Settings file @ {0}", settingsFile));
			Log(string.Format("Data folder @ {0}", dataDir));
			this.environmentKey = environmentKey;
			this.userID = userID;
			this.secretKey = secretKey;
			this.collectServerURL = collectServerURL;
			this.engageServerURL = engageServerURL;

			Dictionary<string, object> loadedSettings = LoadSettings();
			if (loadedSettings.ContainsKey("firstRun") && (bool)loadedSettings["firstRun"])
			{
				Log("No existing setttings found.");
			}
			else
			{
				// try to update the attributes from the settings so we know whether to write the generated UUID
				UpdateAttributesFromSettings(loadedSettings);
			}

			// generate new session ID, and write settings to disk
			sessionID = GenerateSessionID();
			Log(string.Format("Assigning new session ID {0}", sessionID));
			WriteSettings();

			initialised = true;
		}

		private void Log(object obj)
		{
			if (DD_DEBUG)
				UnityEngine.Debug.Log(string.Format("[tormeMex] DEBUG {0}", obj));
		}

		private void EventLog(object eventObj)
		{
			if (DD_DEBUG_EVENT_LOG)
			{
				var eventDict = (Dictionary<string, object>)eventObj;
				string eventString = Json.Serialize(eventDict);
				string eventDictValidatorUrl = "http://qa.events-validator.example/qa/{api_key}".Replace ("{api_key}", environmentKey);
				eventDictValidatorUrl += "?event=" + WWW.EscapeURL(eventString);
				Debug.Log(string.Format("[tormeMex] Validate event {0} at: \n ---------START--------\n\n {1} \n\n-----------END-------------" , eventDict["eventName"], eventDictValidatorUrl));

			}
		}


		private void ErrorLog(object obj)
		{
			Debug.Log(string.Format("[tormeMex] ERROR {0}", obj));
		}

		/// <summary>
		/// Generates a new session GUID
		/// </summary>
		/// <returns>The GUID</returns>
		private string GenerateSessionID()
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Gets the current value of userID.
		/// </summary>
		public string GetUserID()
		{
			return userID;
		}

		private void SetUserID (string userID)
		{
			this.userID = userID;
			WriteSettings ();
		}

		public string GetPushNotificationToken()
		{
			return pushNotificationToken;
		}

		public void SetPushNotificationToken(string pushNotificationToken)
		{
			this.pushNotificationToken = pushNotificationToken;
			WriteSettings ();
		}

		public string GetSessionID()
		{
			return sessionID;
		}

		public string GetEnvironmentKey()
		{
			return environmentKey;
		}

		public string GetCollectServerURL()
		{
			return collectServerURL;
		}

		public string GetEngageServerURL()
		{
			return engageServerURL;
		}

		public string GetPlatform()
		{
			return platform;
		}

		public void SetPlatform(string platform)
		{
			this.platform = platform;
			WriteSettings ();
		}

		private void UpdateAttributesFromSettings(Dictionary<string, object> loadedSettings)
		{
			if (loadedSettings.ContainsKey("userID"))
				userID = (string)loadedSettings["userID"];
			if (loadedSettings.ContainsKey("pushNotificationToken"))
				pushNotificationToken = (string)loadedSettings["pushNotificationToken"];
			if (loadedSettings.ContainsKey("platform"))
				platform= (string)loadedSettings["platform"];
		}

		private Dictionary<string, object> UpdateSettingsFromAttributes()
		{
			Dictionary<string, object> settings = new Dictionary<string, object>();

			settings.Add("userID", userID);
			settings.Add("pushNotificationToken", pushNotificationToken);
			settings.Add("platform", platform);
			settings.Add("firstRun", false);

			return settings;
		}

		private Dictionary<string, object> LoadSettings()
		{
			Dictionary<string, object> loadedSettings = new Dictionary<string, object>();

			if (File.Exists(settingsFile))
			{
				string filestring = File.ReadAllText(settingsFile);
				try
				{
					loadedSettings = (Dictionary<string, object>)Json.Deserialize(filestring);
				}
				catch (Exception e)
				{
					ErrorLog("Unable to parse DDSettings file :" + e.Message);
					loadedSettings.Add("firstRun", true);
				}
			}
			else
			{
				loadedSettings.Add("firstRun", true);
			}
			
			return loadedSettings;
		}

		private void WriteSettings()
		{
			Dictionary<string, object> allSettings = UpdateSettingsFromAttributes();

			StreamWriter writer = File.CreateText(settingsFile);
			writer.WriteLine(Json.Serialize(allSettings));
			writer.Close();
		}

		private void DeleteSettings()
		{
			if(File.Exists(settingsFile))
				File.Delete(settingsFile);
		}

		private void DeleteDataFiles()
		{
			if (Directory.Exists (dataDir)) 
			{
				DirectoryInfo dir = new DirectoryInfo(dataDir);
				FileInfo[] files = dir.GetFiles();
				if(files.Length != 0)
				{
					foreach(FileInfo file in files)
					{
						File.Delete(file.FullName);
					}
				}
			}
		}

		private void DeleteEngageFiles()
		{
			if (Directory.Exists (engageDir)) 
			{
				DirectoryInfo dir = new DirectoryInfo(engageDir);
				FileInfo[] files = dir.GetFiles();
				if(files.Length != 0)
				{
					foreach(FileInfo file in files)
					{
						File.Delete(file.FullName);
					}
				}
			}
		}
		
		/// <summary>
		/// Records an event in an asynchronous way. 
		/// </summary>
		/// <param name="eventName">Event name</param>
		public void TriggerEvent(string eventName)
		{
			this.TriggerEvent(eventName, null, null, null);
		}

		public void TriggerEvent(string eventName, Dictionary<string, object> eventParams)
		{
			this.TriggerEvent(eventName, eventParams, null);
		}

		public void TriggerEvent(string eventName, Dictionary<string, object> eventParams, Dictionary<string, object> customParams)
		{
			this.TriggerEvent(eventName, eventParams, customParams, null);
		}

		public void TriggerEvent(string eventName, Dictionary<string, object> eventParams, Dictionary<string, object> customParams, Dictionary<string, object> goalCounts)
		{
			if (!initialised)
				throw new DDNotInitialisedException("You must first initialise the DD instance using the Init method");

			//
			// when recording an event, we need to hold the following things:
			//	- timestamps (UTC)
			//	- event name
			//	- event parameters
			//
			DDEvent e = new DDEvent(userID, sessionID, DateTime.UtcNow);
			e.SetEventName(eventName);
			if (!string.IsNullOrEmpty (platform))
				e.SetPlatform(platform);
			else {
				Debug.Log("Platform parameter not set");
				return;
			}

			if (pushNotificationToken != null && eventName == "gameStarted")
				e.SetPushNotificationToken (pushNotificationToken);

			if (eventParams != null && eventParams.Count > 0)
				e.AddEventParams (eventParams);

			if (customParams != null && customParams.Count > 0)
				e.AddCustomParams (customParams);

			if (goalCounts != null && goalCounts.Count > 0)
				e.AddGoalCounts (goalCounts);

			Debug.Log ("Event Triggered :: " + eventName);
			StoreEvent(e);
		}

		/// <summary>
		/// Gets the data file that was generated first (oldest) and to which events are to be written.
		/// 
		/// This method does deviate from the file modified time attribute, so if a file that is stored
		/// on disk has had its modified time changed... it will be used/uploaded as though it was the oldest one.
		/// </summary>
		/// <returns>The file info for the oldest file</returns>
		private FileInfo GetOldestFile()
		{
			if (!Directory.Exists(dataDir))
				return null;

			DirectoryInfo dir = new DirectoryInfo(dataDir);
			FileInfo[] files = dir.GetFiles();
			if (files.Length == 0)
				return null;
			
			FileInfo oldestFile = files[0];
			foreach (FileInfo file in files)
			{
				if (file.CreationTime < oldestFile.CreationTime)
					oldestFile = file;
			}
			
			return oldestFile;
		}

		/// <summary>
		/// Gets the data file that was generated last (newest) and to which events are to be written.
		/// 
		/// This method does deviate from the file modified time attribute, so if a file that is stored
		/// on disk has had its modified time changed... it will be used/uploaded as though it was the oldest one.
		/// </summary>
		/// <returns>The file info for the newest file</returns>
		private FileInfo GetNewestFile()
		{
			if (!Directory.Exists(dataDir))
				Directory.CreateDirectory(dataDir);

			DirectoryInfo dir = new DirectoryInfo(dataDir);
			FileInfo[] files = dir.GetFiles();
			if (files.Length == 0)
			{
				// there are no file yet so make one
				String path = string.Format("{0}/{1}", dataDir, Path.GetRandomFileName());
				File.Create(path).Close();
				return new FileInfo(path);
			}
			
			FileInfo newestFile = files[0];
			foreach (FileInfo file in files)
			{
				if (file.CreationTime > newestFile.CreationTime)
					newestFile = file;
			}

			return newestFile;
		}

		/// <summary>
		/// Write the event to disk.  This method handles the details behind the
		/// storage of events.
		/// </summary>
		private void WriteEvent(byte[] bytes, FileInfo fileInfo)
		{
			if (CanStoreEvent())
			{
				string filename = fileInfo.Name;
				if(fileInfo.Length >= DD_MAX_FILE_SIZE) 
				{
					filename = Path.GetRandomFileName();
				}
				string filepath = string.Format("{0}/{1}", dataDir, filename);
				FileStream file = File.Exists(filepath)? File.Open(filepath, FileMode.Append) : File.Create(filepath);
				file.Write(bytes, 0, bytes.Length);
				file.Close();
			}
		}

		private FileStream GetEventFilestream(FileInfo fileInfo)
		{	
			if (CanStoreEvent())
			{
				string filename = fileInfo.Name;
				if(fileInfo.Length >= DD_MAX_FILE_SIZE) 
				{
					filename = Path.GetRandomFileName();
				}
				string filepath = string.Format("{0}/{1}", dataDir, filename);
				FileStream file = File.Exists(filepath)? File.Open(filepath, FileMode.Append) : File.Create(filepath);
				return file;
			}
			return null;
		}


		private void WriteEngage(string decisionPoint ,string engageResponse)
		{
			if (CanStoreEvent())
			{
				if (!Directory.Exists(engageDir))
					Directory.CreateDirectory(engageDir);

				FileStream fs;

				string filepath = string.Format("{0}{1}", engageDir, decisionPoint);
				try
				{
					// this file path for the decisionPoint either exists or it doesn't 
					// assign the correct FileMode to the new filestream.
					if(!File.Exists(filepath))
					{
						fs = File.Create(filepath);
						Debug.Log(string.Format("Creating New Engage Cache File {0}", filepath));
					}
					else
					{
	 					fs = File.Open(filepath, FileMode.Truncate); // <-- REPLACE IF FILE EXISTS
	 					Debug.Log(string.Format("Updating Existing Engage Cache File {0}", filepath));
	 				}

	 				byte[] data = Encoding.UTF8.GetBytes(engageResponse);
	 				fs.Write(data, 0, data.Length);					
					fs.Close();
				}
				catch(Exception e)
				{
					Debug.Log(string.Format("Exception Writing Engage Cache File : {0}", e.ToString()));					
				}
			}
		}


		private string GetEngageFile(string decisionPoint)
		{
			string cachedJSON = null;

			if (CanStoreEvent())
			{
				try
				{			
					string filepath = string.Format("{0}{1}", engageDir, decisionPoint);
					if (!File.Exists(filepath))
					{
						Debug.Log(string.Format("Cached File Not Found: {0}", filepath));					
					}
					else
					{										
						Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
						StreamReader sr = new StreamReader(filepath, encoding);
						string contents = sr.ReadToEnd();
						sr.Close();

						// add isCachedResponse before returning as a result
						var responseDict = (Dictionary<string, object>)Json.Deserialize(contents);
	 					responseDict.Add("isCachedResponse", true);
	 					cachedJSON = Json.Serialize(responseDict);
	 					Debug.Log(string.Format("Returing cachedJSON: {0}", cachedJSON));
	 				}
				}
				catch(Exception e)
				{
					Debug.Log(string.Format("Exception Reading Engage Cache File : {0}", e.ToString()));					
				}				
			}

			return cachedJSON;
		}


		private string GetPreparedUploadData(FileInfo fileInfo)
		{
			IDictionary<string, object> d = new Dictionary<string, object>();
			List<IDictionary<string, object>> eventData = new List<IDictionary<string, object>>();

			if(File.Exists(fileInfo.FullName))
			{
				FileStream fs = File.OpenRead(fileInfo.FullName);
				try
				{
				byte[] headerBytes = new byte[4];
				
				//
				// read the header bytes until we are at the end of the file
				//				
				while(fs.Read(headerBytes, 0, headerBytes.Length) > 0)
				{
					//
					// read one byte for the flags which determines which parts of the event are stored 
					//	- bit 0 if set will indicate the presence of a userID
					//	
					byte[] flagBytes = new byte[1];
					fs.Read(flagBytes, 0, flagBytes.Length);
					
					//
					// determine the length of the event
					//
					int eventLength = BitConverter.ToInt32(headerBytes, 0);
					
					//
					// read the event bytes into a string buffer
					//
					byte[] eventBytes = new byte[eventLength];
					fs.Read(eventBytes, 0, eventBytes.Length);    		
					string eventAsString = Encoding.UTF8.GetString(eventBytes, 0, eventBytes.Length);

					//
					// de-serialise the event from the string buffer
					//
					Dictionary<string, object> eventRecord = (Dictionary<string, object>)Json.Deserialize(eventAsString);
					if ((flagBytes[0] & 0x01) == 0x01)
					{
						eventData.Add(eventRecord);
					}
					else
					{
						//
						// if no userID was stored add it using the current userID
						//
						eventRecord["userID"] = userID;
						eventData.Add(eventRecord);
					}
				}
				}
				finally
				{
					fs.Close();
				}
			}
			
			if (DD_DEBUG_EVENT_LOG)
			{
				foreach (var row in eventData)
				{
					EventLog (row);
				}
			}
			
			d.Add("eventList", eventData);
			Debug.Log ("Event - " + Json.Serialize(d));
			return Json.Serialize(d);
		}
		
		/**
		 * Request a new user ID from the server.
		 */
		private DDHttp RequestUserID()
		{
			int timeout = (int)Math.Floor((double)(DD_REQUEST_TIMEOUT * 1000.0f));
			var req = new DDHttp(timeout);

			string url = DDHttp.FormatURI("{host}/uuid/", collectServerURL, environmentKey, null);
			req.HttpGETRequest(url);

			return req;
		}
		
		/**
		 * Uploads the specified file to the server.
		 */
		private DDHttp UploadEventFile(FileInfo fileInfo)
		{
			int timeout = (int)Math.Floor((double)(DD_REQUEST_TIMEOUT * 1000.0f));
			var req = new DDHttp (timeout);

			string data = GetPreparedUploadData(fileInfo);
			string uriFormat = "{host}/{env_key}/bulk/hash/{hash}";
			if (DD_DEBUG_SERVER_RESPONSE_LOG)
				uriFormat = "{host}/{env_key}/bulk/hash/{hash}";
			string hash = HashJSON(data);
			string uri = DDHttp.FormatURI(uriFormat, collectServerURL, environmentKey, hash);
			req.HttpPOSTRequest(data, uri);

			return req;
		}

		/**
		 * Posts a request to the engagement service.
		 */
		private DDHttp MakeEngageRequest(string decisionPoint, Dictionary<string, object> engageParams=null)
		{
			int timeout = (int)Math.Floor((double)(DD_REQUEST_TIMEOUT * 1000.0f));
			var req = new DDHttp(timeout);

			var data = new Dictionary<string, object>
			{
				{ "userID", userID },
				{ "decisionPoint", decisionPoint },
				{ "sessionID", sessionID },
				{ "version", "4" },
				{ "sdkVersion", "Unity SDK v3.0.7" },
				{ "platform", platform }
			};
			if (engageParams != null)
			{
				var contextParams = new Dictionary<string, object>();
				foreach (var kvp in engageParams)
				{
					contextParams.Add(kvp.Key, kvp.Value);
				}
				data.Add("parameters", contextParams);
			}

			string uriFormat = "{host}/{env_key}/hash/{hash}";
			string hash = HashJSON(Json.Serialize(data));
			string uri = DDHttp.FormatURI(uriFormat, engageServerURL, environmentKey, hash);

			req.HttpPOSTRequest(Json.Serialize(data), uri);
			Debug.Log("Engage Url " + Json.Serialize(uri));
			Debug.Log("Engage Request " + Json.Serialize(data));
			return req;
		}

		/// <summary>
		/// Generates the appropriate secpush hash for the specified JSON data.
		/// </summary>
		private string HashJSON(string jsonData)
		{
			MD5 md5Hasher = MD5.Create();
			byte[] data = Encoding.UTF8.GetBytes(jsonData + secretKey);
			byte[] hash = md5Hasher.ComputeHash(data);

			StringBuilder str = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				str.Append(hash[i].ToString("X2"));
			}

			return str.ToString();
		}
		
		public IEnumerator Engage(string decisionPoint, Action<string> callback, Dictionary<string, object> engageParams=null)
		{
			if (!initialised)
				throw new DDNotInitialisedException("You must first initialise the DD instance using the Init method");

			if (connectionError)
			{
				ErrorLog("Engage - There is a persistent error connection");
				yield break;
			}

			if (currentlyProcessingEngage)
			{
				Log("Engage - Upload already running, aborting");
				yield break;
			}

			if (string.IsNullOrEmpty(userID))
			{
				Log("Engage - userID not set");
				yield break;
			}
			
			if (string.IsNullOrEmpty(sessionID))
			{
				Log("Engage - sessionID not set");
				yield break;
			}
			
			if (string.IsNullOrEmpty(decisionPoint))
			{
				Log("Engage - decisionPoint not set");
				yield break;
			}

			if (string.IsNullOrEmpty(platform))
			{
				Log("Engage - platform not set");
                yield break;
			}

			currentlyProcessingEngage = true;

			Log(string.Format("BEGIN ENGAGE, attempt {0}", connectionAttemptsThisSession));
			
			yield return null;
			
			if ((Application.internetReachability != NetworkReachability.NotReachable) && !connectionError)
			{
				Log(string.Format("Internet reachability confirmed"));

				if (!string.IsNullOrEmpty(userID))
				{
					Log(string.Format("UserID confirmed {0}, attempt {1}", userID, connectionAttemptsThisSession));
					
					DDHttp engageRequest = MakeEngageRequest(decisionPoint, engageParams);
					yield return null;
					
					bool complete = engageRequest.IsDone();
					float timeout = 0f;
					while (!complete && timeout < DD_REQUEST_TIMEOUT)
					{
						yield return new WaitForSeconds(DD_ENGAGE_POLLING_FREQUENCY);
						timeout += DD_ENGAGE_POLLING_FREQUENCY;
						complete = engageRequest.IsDone();
					}

					//
					// did the engage request time out?
					//
					if (!complete)
					{
						engageRequest.Dispose();
						Debug.Log("Engage Request Timed Out");
						currentlyProcessingEngage = false;
						
						string cachedResponse = GetEngageFile (decisionPoint);
						if (cachedResponse != null)
							callback(cachedResponse);												
                        else
                            callback("{}");
						yield break;
					}
				
					if (engageRequest.IsDone() && !engageRequest.IsError())
					{
						if (engageRequest.httpState.response.StatusCode == System.Net.HttpStatusCode.OK)
						{
							string responseString = engageRequest.GetStringResponseContent();
							Debug.Log(string.Format("Engage SUCCESSFULL {0}", decisionPoint));
							yield return null;
							
							WriteEngage(decisionPoint, responseString);								
							callback(responseString);				
						}	
						else
						{
							Debug.Log(string.Format("Engage FAILED UNEXPECTEDLY - Error StatusCode {0}", engageRequest.httpState.response.StatusCode.ToString()));
							yield return null;
							
							callback(string.Format("{{\"statusCode\":{0}}}", (int)engageRequest.httpState.response.StatusCode));
						}
					}
					else
					{
						//
						// if there was a terminal error, or the status code is a 'forbidden' then
						// don't attempt to upload again.
						//
						if (engageRequest.IsTerminalError() || engageRequest.httpState.response == null)
						{
							ErrorLog("A terminal error occurred while trying to communicate to the server");
							connectionError = true;
							currentlyProcessingEngage = false;
							callback(engageRequest.httpState.response != null ? string.Format("{{\"statusCode\":{0}}}", (int)engageRequest.httpState.response.StatusCode) : "{}");
							engageRequest.Dispose();
							yield break;
						}
						
						//
						// this won't be that common, but if the upload was rejected by the server for
						// whatever reason then we need stop this file from uploading forever.
						//
						if (engageRequest.httpState.response.StatusCode == System.Net.HttpStatusCode.BadRequest)
						{
							Debug.Log(engageRequest.httpState.response.StatusCode);
							Debug.Log(engageRequest.GetStringResponseContent());
							Debug.Log(string.Format("Engage Request REJECTED by the server, statusCode {0}", engageRequest.httpState.response.StatusCode.ToString()));
							yield return null;
							
							callback(string.Format("{{\"statusCode\":{0}}}", (int)engageRequest.httpState.response.StatusCode));
						}
						else
						{
							Debug.Log(string.Format("File: {0} Upload did NOT COMPLETE", decisionPoint));
							Debug.Log(engageRequest.httpState.response.StatusCode);
							Debug.Log(engageRequest.GetStringResponseContent());
						
							callback(string.Format("{{\"statusCode\":{0}}}", (int)engageRequest.httpState.response.StatusCode));
						}
					}
					
					//
					// explicitly delete the WWW as they contain native code... dispose doesn't always work!
					//
					yield return null;
					engageRequest.Dispose();

					yield return new WaitForSeconds(1.0f);
					yield return null;
					currentlyProcessingEngage = false;
					Debug.Log("finished Engaging, STOPPING");
					yield break;
				}
				else
				{
					Debug.Log(string.Format("Cannot Enagage, UserID not set."));
					connectionAttemptsThisSession++;
					yield break;
				}
			}
			else
			{
				connectionAttemptsThisSession++;
				if (connectionAttemptsThisSession >= DD_MAX_EVENT_REQUESTS)
					connectionError = true;
				
				string cachedResponse = GetEngageFile (decisionPoint);
				if (cachedResponse != null)
					callback(cachedResponse);
				else
                    callback("{}");
				
				currentlyProcessingEngage = false;
				yield break;
			}
		}

		public IEnumerator Upload()
		{
			if (!initialised)
				throw new DDNotInitialisedException("You must first initialise the DD instance using the Init method");

			if (connectionError)
			{
				ErrorLog("There is a persistent error connection");
				yield break;
			}

			if (currentlyProcessing)
			{
				Log("Upload already running, aborting");
				yield break;
			}

			currentlyProcessing = true;
			
			Log(string.Format("BEGIN Upload Data, attempt {0}", connectionAttemptsThisSession));
			
			yield return null;
			
			if ((Application.internetReachability != NetworkReachability.NotReachable) && !connectionError)
			{
				Log(string.Format("Internet reachability confirmed"));

				//
				// get minimum user data before proceeding with any file uploads
				//
				if (userID == null)
				{
					int retries = 0;
					DDHttp userIdFetch = RequestUserID();
					yield return null;
					
					bool complete = userIdFetch.IsDone();
					while(!complete && retries < DD_MAX_USER_REQUESTS)
					{
						Log(string.Format("Currently negotiating attempt {0}", retries));

						float timeout = 0f;
						while(!complete && timeout < DD_REQUEST_TIMEOUT)
						{
							Log("Polling request, time = " + timeout);

							yield return new WaitForSeconds(DD_REQUEST_POLLING_FREQUENCY);
							timeout += DD_REQUEST_POLLING_FREQUENCY;
							complete = userIdFetch.IsDone();
						}

						//
						// if no, the response was received then we are done.
						//  Otherwise, retry...
						//
						if(complete)
						{
							break;
						}
						else
						{
							userIdFetch.Dispose();
							userIdFetch = RequestUserID();
							retries++;
							
							yield return null;
						}
					}
					if (!userIdFetch.IsError() && userIdFetch.IsDone())
					{
						Log("Received response from UUID generator");

						Dictionary<string, object> responseContent = userIdFetch.GetDeserialisedResponseContent();
						if (responseContent.ContainsKey("userID"))
						{
							SetUserID(Convert.ToString(responseContent["userID"]));
							Log(string.Format("Proceeding to upload step with userId of '{0}'", userID));
						}
						else
						{
							userIdFetch.Dispose();
							currentlyProcessing = false;
							yield break;
						}
					}
					else
					{
						if (!userIdFetch.IsDone() || userIdFetch.IsError())
						{
							// do not log when there is no response at all
							if(userIdFetch.httpState.response != null)
								ErrorLog(string.Format("Unable to fetch userID due to timeout or terminal error {0}", userIdFetch.httpState.response.StatusCode));
						}
						else
						{
							ErrorLog(string.Format("Unable to fetch userID '{0}'", userIdFetch.httpState.response.StatusCode));
						}

						userIdFetch.Dispose();
						currentlyProcessing = false;
						yield break;
					}
				}

				yield return null;

				if (!string.IsNullOrEmpty(userID))
				{
					Log(string.Format("UserID confirmed {0}, attempt {1}", userID, connectionAttemptsThisSession));
					
					FileInfo oldestFile = GetOldestFile();
					
					while (oldestFile != null)
					{
						DDHttp eventUpload = UploadEventFile(oldestFile);
						yield return null;
						
						int retries = 0;

						bool complete = eventUpload.IsDone();
						// If request has not completed wait for subsequent request interval before trying again
						while (!complete && retries < DD_MAX_EVENT_REQUESTS )
						{
							float timeout = 0f;
							while (!complete && timeout < DD_REQUEST_TIMEOUT)
							{
								yield return new WaitForSeconds(DD_REQUEST_POLLING_FREQUENCY);
								timeout += DD_REQUEST_POLLING_FREQUENCY;
								complete = eventUpload.IsDone();
							}

							if (complete)
								break;

							// Repeat upload 
							eventUpload.Dispose();
							eventUpload = UploadEventFile(oldestFile);
							retries++;
							
							yield return null;
						}
						
						if (retries == DD_MAX_EVENT_REQUESTS && !eventUpload.IsDone())
						{
							Log(string.Format("File: {0} was not uploaded as we reached the maximum number of CONNECTION ATTEMPTS", oldestFile.FullName));
						}
						else if (eventUpload.IsDone() && !eventUpload.IsError())
						{
							if (eventUpload.httpState.response.StatusCode == System.Net.HttpStatusCode.NoContent)
							{
								Log(string.Format("File: {0} uploaded SUCCESSFULLY! DELETING FROM FILESYSTEM", oldestFile.FullName));
								yield return null;
								File.Delete(oldestFile.FullName);
							}
							else if (eventUpload.httpState.response.StatusCode == System.Net.HttpStatusCode.OK && DD_DEBUG_SERVER_RESPONSE_LOG)
							{
								yield return null;
								
								var json = eventUpload.GetDeserialisedResponseContent();
								
								yield return null;
								
								if (json.ContainsKey("status") && (string)json["status"] == "VALID")
								{
									Log(string.Format("Using verbose validator - File: {0} uploaded SUCCESSFULLY! DELETING FROM FILESYSTEM", oldestFile));
									Log("Uploaded event details:");
									Log(Json.Serialize(json));
								}
								else
								{
									Log(string.Format("Using verbose validator - File: {0} REJECTED by the server, DELETING FROM FILESYSTEM", oldestFile));
									Log("Uploaded event details:");
									Log(Json.Serialize(json));
								}
								
								yield return null;
								File.Delete(oldestFile.FullName);
							}
							else
							{
								Log(string.Format("File: {0} upload FAILED UNEXPECTEDLY, DELETING FROM FILESYSTEM", oldestFile.FullName));
								yield return null;
								File.Delete(oldestFile.FullName);
							}
						}
						else
						{
							//
							// if there was a terminal error, or the status code is a 'forbidden' then
							// don't attempt to upload again.
							//
							if (eventUpload.IsTerminalError() || eventUpload.httpState.response == null)
							{
								ErrorLog("A terminal error occurred while trying to communicate to the server");
								connectionError = true;
								currentlyProcessing = false;
								yield break;
							}
							
							//
							// this won't be that common, but if the upload was rejected by the server for
							// whatever reason then we need stop this file from uploading forever.
							//
							if (eventUpload.httpState.response.StatusCode == System.Net.HttpStatusCode.BadRequest)
							{
								Log(eventUpload.httpState.response.StatusCode);
								Log(eventUpload.GetStringResponseContent());
								Log(string.Format("File: {0} has been REJECTED by the server, DELETING FROM FILESYSTEM", oldestFile.FullName));
								yield return null;
								File.Delete(oldestFile.FullName);
							}
							else
							{
								Log(string.Format("File: {0} Upload did NOT COMPLETE", oldestFile.FullName));
								Log(eventUpload.httpState.response.StatusCode);
								Log(eventUpload.GetStringResponseContent());
							}
						}
						
						//
						// explicitly delete the WWW as they contain native code... dispose doesn't always work!
						//
						yield return null;
						eventUpload.Dispose();

						yield return new WaitForSeconds(1.0f);
						
						oldestFile = GetOldestFile();
					}

					yield return null;
					currentlyProcessing = false;
					Log("No more files to process, STOPPING");
					yield break;
				}
				else
				{
					Log(string.Format("Cannot Upload, UserID not set."));
					connectionAttemptsThisSession++;
					currentlyProcessing = false;

					yield break;
				}
			}
			else
			{
				connectionAttemptsThisSession++;
				if (connectionAttemptsThisSession >= DD_MAX_EVENT_REQUESTS)
				{
					connectionError = true;
					currentlyProcessing = false;
				}
			}

			//
			// if there was a connection error, or the maximum number of upload attempts were made
			// then terminate processing asap.
			//
			if (connectionError)
			{
				yield break;
			}
			
			currentlyProcessing = false;
			
			yield break;
		}

		public void Cleanup()
		{
			if (!initialised)
				throw new DDNotInitialisedException("You must first initialise the DD instance using the Init method");

			StoreEvent(null, true);
		}
		
		private bool CanStoreEvent()
		{
			if (!Directory.Exists(dataDir))
				return true;
			
			//
			// if we ever start hitting a lot of exceptions and people complain about the store capacity
			// then we should profile getting file information.
			//
			string[] files = Directory.GetFiles(dataDir);
			long directorySize = 0;
			foreach(string path in files)
			{
				FileInfo file = new FileInfo(path);
				directorySize += file.Length;
			}
			if (directorySize < DD_MAX_STORE_SIZE)
			{
				return true;
			}

			return false;
		}
		
		private void StoreEvent(DDEvent eventRecord=null, bool cleanup=false)
		{
			// get the latest file that we can use otherwise it needs to be created
			if (eventBuffer.Count >= DD_EVENT_BUFFER_SIZE || cleanup)
			{
				if (eventRecord != null)
					eventBuffer.Add(eventRecord);

				FileStream fileStream = GetEventFilestream(GetNewestFile());

				if (fileStream != null)
				{
					foreach (DDEvent e in eventBuffer)
					{
						//
						// serialise the event as a stream of bytes which will be pre-pended with a header
						//
						var eventDict = e.GetAsDict();
						
						//-----------------------------
						// Build the flags byte.
						//
						// bit 0:
						//		if set then an event data includes a userID whereas if not
						//		the userID is located elswhere (i.e. the root of the JSON dict)
						//-----------------------------
						byte flags = 0x00;
						
						if (!string.IsNullOrEmpty((string)eventDict["userID"]))	
						{
							flags |= 0x01;
						}
						
						//
						// serialise the event as JSON, convert it to bytes
						//
						byte[] eventBytes = Encoding.UTF8.GetBytes(Json.Serialize(eventDict));

						//
						// prepend the header, which is 5 bytes
						//
						List<byte> bytes = new List<byte>();
						bytes.AddRange(BitConverter.GetBytes(eventBytes.Length));
						bytes.Add(flags);								
						bytes.AddRange(eventBytes);

						//
						// write the bytes out to the handle
						//
						byte[] buffer = bytes.ToArray();
						fileStream.Write(buffer, 0, buffer.Length);									
					}
					
					fileStream.Close();
				}
				
				eventBuffer.Clear();
			}
			else
			{
				eventBuffer.Add(eventRecord);
			}	

		}

		#endregion initialisation
	}
}
