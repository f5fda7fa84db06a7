using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class CurrencyMode
{
  private static bool initialized = false;
	private static string prefkey = "Mode_CreditBetSessions";
	//A bucket n bucket multiplier
	private static List<Dictionary<string, int>> creditBetSessions = new List<Dictionary<string, int>>();
	private static int[] mults = { 5, 5, 5, 4, 4, 4, 3, 3, 2, 2, 0 };
	private static bool useExpoScale = false;
	
	private static bool debugOutput = false;
	
	private static List<decimal> expoScale = new List<decimal>();
	
	private static decimal expo = 1.3m;

	private static void init()
	{
		if(initialized)
		{
			return;
		}
		
		useExpoScale = SlotsApp.getGame () == GlobalGameNames.GameNames.Mimflip;
		
		creditBetSessions.Add(new Dictionary<string, int>());
		if(PlayerPrefs.HasKey(prefkey))
		{
			string rsp = PlayerPrefs.GetString(prefkey);
			
			//Just assume that the json returns a valid thing
			List<object> jsonObj = (List<object>)MiniJSON.Json.Deserialize(rsp);
			foreach(Dictionary<string, object> bucket in jsonObj)
			{
				if(creditBetSessions.Count <  mults.Length)
				{
					Dictionary<string,int> newbucket = new Dictionary<string, int>();
					
					foreach(string key in bucket.Keys)
					{
						newbucket.Add(key, Convert.ToInt32(bucket[key]));
					}
					if(newbucket.Count > 0)
					{
						creditBetSessions.Add(newbucket);	
					}
				}
				else
				{
					Dictionary<string, int> curBucket = creditBetSessions[creditBetSessions.Count-1];
					
					foreach(string key in bucket.Keys)
					{
						if(curBucket.ContainsKey(key))
						{
							curBucket[key] += Convert.ToInt32(bucket[key]);
						}
						
						else
						{
							curBucket.Add(key, Convert.ToInt32(bucket[key]));
						}
					}
				}
			}
		}
		
		if(debugOutput)
		{
			UnityEngine.Debug.Log("Loading currency mode for the previous sessions...");
			for(int idx = 1; idx < creditBetSessions.Count; ++idx)
			{
				prettyPrint(idx);
			}
		}
		initialized = true;
	}
	
	public static void resetData()
	{
		PlayerPrefs.DeleteKey(prefkey);
		creditBetSessions.Clear();
		initialized = false;
		init ();
	}
	
	public static void storeData()
	{
		if(!initialized)
		{
			return;
		}
		PlayerPrefs.SetString(prefkey, MiniJSON.Json.Serialize(creditBetSessions));
    }
	
	
	public static void makeCreditBet(decimal amt)
	{
        // if we haven't grabbed our session's previous data, grab it
        init();

        //If we're using an exponential betting curve, snap this bet amount to the scale step below it
        if (useExpoScale)
        {
            amt = snapToExpoScale(amt);
        }

        string amtStr = Math.Truncate(amt).ToString();

        // add or create the bet in the current play session
        if ( !creditBetSessions[0].ContainsKey(amtStr))
        {
            creditBetSessions[0].Add(amtStr, 0);
        }
        int num = creditBetSessions[0][amtStr] + 1;
        creditBetSessions[0][amtStr] = num;


        // print out the bet stats for the current session so far
        prettyPrint(0);
	}
	
	public static decimal snapToExpoScale(decimal amt)
	{
		if(expoScale.Count == 0)
		{
			expoScale.Add((decimal)1);			
		}
		
		int idx = 0;
		
		while(true)
		{
			while(idx+1 >= expoScale.Count)
			{
				//Next step: (scale[last] + 1) * expo, rounded
				expoScale.Add(Math.Round((expoScale[expoScale.Count-1] + (decimal)1) * expo, 0));
			}
			
			if(expoScale[idx+1] > amt)
			{
				break;
			}
			
			idx++;
		}
		return expoScale[idx];
	}
	
	public static decimal getCreditBetMode()
	{
		// if we haven't grabbed our session's previous data, grab it
		init();
	  
		// dictionary of bucket bet amts to how many times they were used
		Dictionary<string, int> map = new Dictionary<string, int>();
		
		// Initialize one bucket to 0 and one bet min to ".1"
		int modeTally = 0;
		decimal modeBet = 1m/10m; // currently the min bet

		// for each bet mode from the css-in bucket
		for (int modeIdx = 0; modeIdx < creditBetSessions.Count; modeIdx++)
		{
			// for each bet mode  in [modeN]-bucket
			foreach (string modeBucketStr in creditBetSessions[modeIdx].Keys)
			{
				// convert the bet mode from a string to a decimal
				decimal modeBucket = decimal.Parse(modeBucketStr, System.Globalization.NumberStyles.Any);
                

				// if we haven't encountered this bet mode before, add it to our map with an initial tally of 0
				// [betBucket] is all whole numbers
				if (!map.ContainsKey(modeBucketStr))
				{
					map.Add(modeBucketStr, 0);
				}

				// the number of times the bet was made multiplied by the multiplier for the bucket it comes from
				int newTally = (map[modeBucketStr] + (creditBetSessions[modeIdx][modeBucketStr] * mults[modeIdx]));
				
				// update the tally for the bet mode
				map[modeBucketStr] = newTally;
				
				// get the bet mode tally in local copy
				int modeBucketTally = newTally;
				
				
				
				if (modeBucketTally > modeTally)
				{
					modeTally = modeBucketTally;
					modeBet = modeBucket;
				}
			}
		}
		
		// pretty print the bet tallies and the winner
		if(debugOutput)
		{
			string output = "bet tallies\n";
			
			foreach (string key in map.Keys)
			{
				output += key + " - " + map[key] + "\n";
			}
			output += "mode is " + modeBet;
			UnityEngine.Debug.Log(output);
		}

		return modeBet;
	}
	
	private static void prettyPrint(int bucket)
	{
        // bail early if we're not set to print stuff
        if (!debugOutput) { return; }



		string output = "credit modes for bucket " + bucket + " (multiplier is " + mults[bucket] + ")\n";
		// add all the bet strings and their tallies
		foreach (string key in creditBetSessions[bucket].Keys)
		{
			output += key + " - " + creditBetSessions[bucket][key] +  "     (" + (creditBetSessions[bucket][key] * mults[bucket]) + ")\n";
		}
		UnityEngine.Debug.Log(output);
	}
}
