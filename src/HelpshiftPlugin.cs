/*
 * The Helpshift support desk (FAQs and support chat). The service can't be reached from this
 * build: Init keeps what it is given, and showing the FAQs or support only logs that they are not
 * available.
 */
using System;
using UnityEngine;

public class HelpshiftPlugin
{
	private static HelpshiftPlugin _instance;

	private string gameObjectName;
	private string apiKey;
	private string domainName;
	private string appId;
	private Func<string> playerVirtualCurrencies;
	private bool initialized;

	public static HelpshiftPlugin Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new HelpshiftPlugin();
			}
			return _instance;
		}
	}

	public void Init(string gameObjectName, string apiKey, string domainName, string appId, Func<string> playerVirtualCurrencies)
	{
		this.gameObjectName = gameObjectName;
		this.apiKey = apiKey;
		this.domainName = domainName;
		this.appId = appId;
		this.playerVirtualCurrencies = playerVirtualCurrencies;
		initialized = true;
	}

	public void ShowFAQs()
	{
		Debug.Log("HelpshiftPlugin.ShowFAQs(): support desk not available (initialized: " + initialized + ")");
	}

	public void ShowSupport()
	{
		Debug.Log("HelpshiftPlugin.ShowSupport(): support desk not available (initialized: " + initialized + ")");
	}
}
