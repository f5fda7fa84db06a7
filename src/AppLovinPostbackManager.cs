/*
 * Caches package and device details in static fields during Init, along with a JSON API requester.
 * Startup returns early when the requester reports no connection, and otherwise assembles a
 * landing-event query path from those fields. Init must run before Startup, since Startup calls
 * into NetworkManager.
 */
using System;
using UnityEngine;
using pririto.net;

/// <summary>
/// Collects the device data used for AppLovin postback requests.
/// More info about the API itself can be found here: http://demo.applovin.com/API
/// </summary>
public static class AppLovinPostbackManager
{
    private static string PACKAGE_NAME;
    private static string DEVICE_BRAND;
    private static string DEVICE_MODEL;
    private static string DEVICE_IP;
    private static string ANDROID_ID;
    private static string GOOGLE_AID;


    private static JsonApiRequester NetworkManager;

    public static void Init()
    {
        NetworkManager = new JsonApiRequester("http://rt.applovin.com", true);

        PACKAGE_NAME = App.Config.Key("packageName");
        // The brand is the text before the first space of the model string; for a model of "Acme
        // X1" the brand is "Acme", while DEVICE_MODEL keeps "Acme X1".
        DEVICE_BRAND = DeviceProperties.DeviceModel.Split(' ').Length > 0 ? DeviceProperties.DeviceModel.Split(' ')[0] : "mobile";
        DEVICE_MODEL = DeviceProperties.DeviceModel; 
        DEVICE_IP = string.Empty;
        // deviceUniqueIdentifier is what fills the android_id query parameter.
        ANDROID_ID = SystemInfo.deviceUniqueIdentifier;
        GOOGLE_AID = string.Empty;

    }

    private static void OnRequestResponse()
    {

    }

    public static void Startup()
    {

        if (NetworkManager.Reachable() == false)
        {
            return;
        }

        //appended brand and model for tracking
        string Server = "/2.0/pix?event=landing&package_name=" + PACKAGE_NAME + "&sdk_key=YOUR_APPLOVIN_SDK_KEY&android_id=" + ANDROID_ID + "&gaid=" + GOOGLE_AID + "&platform=android&brand=" + DEVICE_BRAND + "&model=" + DEVICE_MODEL + "&device_ip=" + DEVICE_IP;
     }


    public static void FirstSpin()
    {

    }

    public static void BeginPurchase()
    {
    }

    public static void CompletePurchase(string revenue)
    {
    }

    
}
