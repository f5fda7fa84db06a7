/*
 * Keeps, for each slot machine, the biggest win recorded and six win thresholds. Both live in
 * static state saved to PlayerPrefs as comma-separated text. The first Awake loads the data once.
 * If no thresholds are saved, they are generated from each level's index and the credits at the
 * first store price point. Machines missing later are added by checkForMissingMachines when
 * LevelManager rebuilds its list. Callers reach the instance through the static saveWin and
 * showCollectionInfo actions. A saved win only changes when a larger one arrives. Static getters
 * map an amount to the highest threshold it reaches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class DalneVexCollectionsManager : MonoBehaviour
{
	public const string PREFS_DalneVexCollectionsData_KEY = "PREFS_DalneVexCollectionsData_KEY";
	public const string PREFS_DalneVexCollectionsGeneratedData_KEY = "PREFS_DalneVexCollectionsGeneratedData_KEY";
	/// <summary>
	/// Rebuilt by loadDataFromPrefs and saved as "name,value,name,value" text in invariant culture.
	/// </summary>
	public static Dictionary<string, decimal>	machineNameToCollectedNumber = new Dictionary<string, decimal>( );							// this holds the key:machine name, value is the biggest win saved for it

	public static string						lastMachineName = string.Empty;
	/// <summary>
	/// These static actions default to empty lambdas, so invoking them with no manager alive does
	/// nothing; Awake adds this instance's handlers.
	/// </summary>
	public static Action< string >				showCollectionInfo = ( a ) => {};
	public static Action< string, decimal >		saveWin = ( a, b ) => {};
	public static Action						refreshMachines = ( ) => {};
	public static List< DalneVexCollectionDataItem > collectionDataList = new List< DalneVexCollectionDataItem >( );				// this list holds all item data
	private static Dictionary< string, DalneVexCollectionDataItem > nameToData = new Dictionary<string, DalneVexCollectionDataItem>( );// this dictionary holds the key:machine name, value:DalneVexColelctionDataItem allowing us to update the collectionDataList dynamically
	/// <summary>
	/// Static, so managers created later skip loading; reloadData forces a fresh load.
	/// </summary>
	public static bool							isReady = false;
	/// <summary>
	/// Indexed by level position modulo the array length. Level i's first threshold is baseVal[i %
	/// 31] times the base credits. baseMul[i % 4] gives the multiplier for the second threshold.
	/// </summary>
	private static float [ ]					baseVal = new float [ ] { 0.005f, 0.0075f,0.010f, 0.0125f, 0.0175f, 0.025f, 0.0375f, 0.05f, 0.0625f, 0.075f, 0.0875f, 0.1f, 0.125f, 0.175f, 0.2f, 0.225f, 0.25f, 0.3f, 0.35f, 0.375f, 0.40f, 0.450f, 0.5f, 1.25f, 2.5f, 3.750f, 5.0f, 12.5f, 25.0f, 37.5f, 50.0f };
	private static int [ ]						baseMul = new int [ ] { 2, 3, 4, 5 };

	void Awake( )
	{
		showCollectionInfo += onShowDalneVexCollectionInfo;
		saveWin += onSaveDalneVex;
		LevelManager.onRebuildLevelList += checkForMissingMachines;

		if ( !isReady )
		{
			loadDataFromPrefs( );
			isReady = true;
		}
	}

	private void OnDestroy( )
	{
		showCollectionInfo -= onShowDalneVexCollectionInfo;
		saveWin -= onSaveDalneVex;
		LevelManager.onRebuildLevelList -= checkForMissingMachines;
	}


	// This method loads the saved big wins and the machine thresholds, generating the thresholds when none are saved
	private static void loadDataFromPrefs( )
	{
		// Load the raw machine name and saved dalnevex values
		string savedData = PlayerPrefs.GetString( PREFS_DalneVexCollectionsData_KEY, string.Empty );
		machineNameToCollectedNumber = new Dictionary<string, decimal>( );
		if ( savedData != string.Empty )
		{
			string[] splitRawData = savedData.Split( new char [ ]{ ',' } );
			// Reads name,value pairs and keeps only the first value for a repeated name. Parsing
			// uses invariant culture, matching saveDataToPrefs.
			for ( int i = 0; i < splitRawData.Length; i += 2 )
			{
				// put the values in the map
				decimal res = decimal.Parse( splitRawData[i+1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture );
				if ( !machineNameToCollectedNumber.ContainsKey( splitRawData[i] ) )
				{
					machineNameToCollectedNumber.Add( splitRawData[i], res );
				}
			}
		}

		// generate our fall back item according to the following rules
		// iterate over the machine names and generate our number based on thier index
		collectionDataList.Clear( );
		nameToData.Clear( );
		savedData = string.Empty;
		savedData = PlayerPrefs.GetString( PREFS_DalneVexCollectionsGeneratedData_KEY, string.Empty );
		// bc is the credit amount of the package at the first available credit price point. With
		// bc 10000 and level index 1, the first threshold is 0.0075*10000 = 75 and the multiplier
		// is 3. The thresholds are then 75, 225, 300, 375, 450 and 525.
		var targ = StoreController.GetTargetPackageToPrice( Consumable.credits, StoreController.GetAvailablePricePoints( Consumable.credits )[0] );
		decimal bc = targ.Credits;

		if ( savedData == string.Empty )
		{
			for ( int i = 0; i < LevelManager.Instance.levels.Length; i++ )
			{
				// the LevelManager's first rebuild may have added the machines already (checkForMissingMachines)
				if ( nameToData.ContainsKey( LevelManager.Instance.levels[i].levelName ) )
				{
					continue;
				}
				decimal firstIndexVal = (decimal)baseVal[i % baseVal.Length] * bc;
				int firstIndexMul = baseMul[i % baseMul.Length];
				collectionDataList.Add( new DalneVexCollectionDataItem( LevelManager.Instance.levels[i].displayName, 
					                                                  LevelManager.Instance.levels[i].levelName,
					                                                  firstIndexVal,
					                                                  firstIndexVal * firstIndexMul, 
					                                                  firstIndexVal * ( firstIndexMul + 1 ), 
					                                                  firstIndexVal * ( firstIndexMul + 2 ), 
					                                                  firstIndexVal * ( firstIndexMul + 3 ), 
					                                                  firstIndexVal * ( firstIndexMul + 4 ) ) );
				nameToData.Add( LevelManager.Instance.levels[i].levelName, collectionDataList[collectionDataList.Count - 1] );
			}
			// The generated thresholds are saved at once, so later loads read them back instead of
			// generating them again.
			saveGeneratedData( );
		}
		else
		{
			string[] splitRawData = savedData.Split( new char [ ]{ ',' } );
			// Each saved record has 7 fields: the machine name, then six thresholds. The display
			// name isn't stored; it is looked up from the current levels, or becomes the "Could
			// not find Level Definition" text when no level has that name.
			for ( int i = 0;  i < splitRawData.Length; i += 7 )
			{
				collectionDataList.Add( new DalneVexCollectionDataItem( findPrettyNameFor( splitRawData[i] ), splitRawData[i], splitRawData[i+1], splitRawData[i+2], splitRawData[i+3], splitRawData[i+4], splitRawData[i+5], splitRawData[i+6] ));
				nameToData.Add( splitRawData[i], collectionDataList[collectionDataList.Count - 1] );
			}

			// check if we have missing machines
			checkForMissingMachines( );
		}
	}


	private static void checkForMissingMachines( )
	{
		// bc is derived as in loadDataFromPrefs, so added or repaired entries get the same
		// thresholds a fresh generation would give.
		var targ = StoreController.GetTargetPackageToPrice( Consumable.credits, StoreController.GetAvailablePricePoints( Consumable.credits )[0] );
		decimal bc = targ.Credits;
		bool needsToSave = false;

		for ( int i = 0; i < LevelManager.Instance.levels.Length; i++ )
		{
			decimal firstIndexVal = (decimal)baseVal[i % baseVal.Length] * bc;
			int firstIndexMul = baseMul[i % baseMul.Length];

			bool hasMachine = nameToData.ContainsKey( LevelManager.Instance.levels[i].levelName );
			if ( !hasMachine )
			{
				// this is a missing machine
				collectionDataList.Add( new DalneVexCollectionDataItem( LevelManager.Instance.levels[i].displayName, 
					LevelManager.Instance.levels[i].levelName,
					firstIndexVal,
					firstIndexVal * firstIndexMul, 
					firstIndexVal * ( firstIndexMul + 1 ), 
					firstIndexVal * ( firstIndexMul + 2 ), 
					firstIndexVal * ( firstIndexMul + 3 ), 
					firstIndexVal * ( firstIndexMul + 4 ) ) );
				nameToData.Add( LevelManager.Instance.levels[i].levelName, collectionDataList [ collectionDataList.Count - 1 ] );

				needsToSave = true;
			}
			else if ( hasMachine && nameToData[LevelManager.Instance.levels[i].levelName].prettyName.Contains( "Could not find Level Definition" ) )
			{
				int index = 0;
				// Finds the entry's position so the list and the dictionary both point at the new
				// item.
				for ( ; index < collectionDataList.Count; index++ )
				{
					if ( collectionDataList[index].machineName == LevelManager.Instance.levels[i].levelName )
					{
						break;
					}
				}

				collectionDataList[ index ] = new DalneVexCollectionDataItem( LevelManager.Instance.levels[i].displayName, 
					LevelManager.Instance.levels[i].levelName,
					firstIndexVal,
					firstIndexVal * firstIndexMul, 
					firstIndexVal * ( firstIndexMul + 1 ), 
					firstIndexVal * ( firstIndexMul + 2 ), 
					firstIndexVal * ( firstIndexMul + 3 ), 
					firstIndexVal * ( firstIndexMul + 4 ) );

				// now update dictionary
				nameToData[ LevelManager.Instance.levels[i].levelName ] = collectionDataList[ index ];

				needsToSave = true;
			}
		}

		// Writes only when at least one entry was added or rebuilt.
		if ( needsToSave )
		{
			saveGeneratedData( );
		}
	}

	private static void saveGeneratedData( )
	{
		string data = string.Empty;
		foreach ( var i in collectionDataList )
		{
			// Writes 7 fields per item, matching the stride of 7 that loadDataFromPrefs parses;
			// the trailing comma is trimmed after the loop.
			data += i.machineName + "," + i.levelThresholds[0].ToString( System.Globalization.CultureInfo.InvariantCulture ) + "," + i.levelThresholds[1].ToString( System.Globalization.CultureInfo.InvariantCulture ) + "," + i.levelThresholds[2].ToString( System.Globalization.CultureInfo.InvariantCulture ) + "," + i.levelThresholds[3].ToString( System.Globalization.CultureInfo.InvariantCulture ) + "," + i.levelThresholds[4].ToString( System.Globalization.CultureInfo.InvariantCulture ) + "," + i.levelThresholds[5].ToString( System.Globalization.CultureInfo.InvariantCulture ) + ",";
		}
		data = data.TrimEnd( new char[]{ ',' } );
		UnityEngine.PlayerPrefs.SetString( PREFS_DalneVexCollectionsGeneratedData_KEY, data );
		PlayerPrefs.Save( );
	}

	// this method finds the display name for the given machine
	private static string findPrettyNameFor( string machineName )
	{
		foreach ( LevelDefinition ld in LevelManager.Instance.levels )
		{
			if ( ld.levelName == machineName )
			{
				return ld.displayName;
			}
		}

		// This placeholder is the text checkForMissingMachines looks for when it repairs an entry.
		return "Could not find Level Definition with name: " + machineName;
	}

	// this method saves the raw pref data based on dictionary values
	private void saveDataToPrefs( )
	{
		// Before the first load, the map is empty, and writing it would replace the saved wins.
		if ( !isReady )
		{
			return;
		}

		string finalData = string.Empty;
		foreach ( KeyValuePair<string, decimal> k in  machineNameToCollectedNumber )
		{
			finalData += k.Key + "," + k.Value.ToString( System.Globalization.CultureInfo.InvariantCulture ) + ",";
		}
		finalData = finalData.TrimEnd( new char[]{ ',' } );
		PlayerPrefs.SetString( PREFS_DalneVexCollectionsData_KEY, finalData );
		PlayerPrefs.Save( );
	}

	private void onShowDalneVexCollectionInfo( string machineName )
	{
		lastMachineName = machineName;
		ConnectionlessPopupManager.EnableWindow<DalneVexCollectionInfoWindow>( 128, true );
	}

	private void onSaveDalneVex( string machineName, decimal dalneVexValue )
	{
		// no machineName means it was an error such as no bonus games or jackpot event happened
		if ( machineName.Length < 1 )
		{
			return;
		}

		bool shouldSave = true;
		// See if this machine is in the collection already
		if ( machineNameToCollectedNumber.ContainsKey( machineName ) )
		{
			// Only a strictly larger value replaces the saved one; an equal or smaller value
			// leaves the prefs and the side bar untouched.
			if ( dalneVexValue > machineNameToCollectedNumber[machineName] )
			{
				// if the new one is bigger save it
				machineNameToCollectedNumber[machineName] = dalneVexValue;
			}
			else
			{
				shouldSave = false;
			}
		}
		else
		{
			// First time on this machine add it
			machineNameToCollectedNumber.Add( machineName, dalneVexValue );
		}

		if ( shouldSave )
		{
			saveDataToPrefs( );
			DalneVexCollectionInGameSideBar.refresh( );
		}
	}

	public static string getPrettyNameForMachine( string machineName )
	{
		foreach ( DalneVexCollectionDataItem i in collectionDataList )
		{
			if ( i.machineName == machineName )
			{
				return i.prettyName;
			}
		}

		return "NA";
	}

	public static List< decimal > getValuesForMachine( string machineName )
	{
		foreach ( DalneVexCollectionDataItem i in collectionDataList )
		{
			if ( i.machineName == machineName )
			{
				return i.levelThresholds;
			}
		}

		// Default thresholds for a machine that has no entry.
		return new List< decimal >( ) { 1000, 10000, 30000, 100000, 1000000, 1000000000 };
	}

	public static int getClosestLevelFromAmount( string machineName, decimal amount )
	{
		// Returns the index of the highest threshold not above amount, or -1 below the first. With
		// thresholds 75, 225, 300, 375, 450 and 525, an amount of 310 stops at index 3 and returns
		// 2. An amount of 600 runs to 6 and returns 5, and 50 returns -1.
		int index = 0;
		List< decimal > nums = getValuesForMachine( machineName );
		int iMax = nums.Count;
		for ( index = 0; index < iMax; index++ )
		{
			if ( amount < nums[index] )
			{
				break;
			}
		}

		if ( index == 0 && amount < nums[0] )
		{
			return -1;
		}

		return ( ( index == 0 ) ? 0 : index - 1 );
	}

	public static decimal getMachineLevelAmount( string machineName, int level )
	{
		// level indexes the six-entry threshold list, 0 to 5.
		return getValuesForMachine( machineName )[level];
	}

	public static decimal getLastSavedDalneVex( string machineName )
	{
		// Stays 0 when the machine has no saved win.
		decimal answer = 0;

		if ( machineNameToCollectedNumber.ContainsKey( machineName ) )
		{
			answer = machineNameToCollectedNumber[machineName];
		}

		return answer;
	}

	public static void reloadData( )
	{
		// reload the saved values
		loadDataFromPrefs( );
	}
}
