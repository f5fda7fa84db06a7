/*
 * Runs a set of timed slot tournaments. Definitions come from a server list cached in PlayerPrefs
 * or from built-in per-game sets, and each definition becomes at most one live tournament mapped
 * to its machines. Setup waits for the OnMachinesCreated notification. It then restores saved
 * active and finished tournaments, loads definitions and asks the server for fresh ones. After
 * that, Update runs about once a second: it advances one tournament (or all of them in rapid
 * mode), retires at most one expired tournament and starts at most one missing one. Gameplay
 * reports spins through playRound, and storeData writes state back at most once every five
 * seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BYOCTournamentManager : MonoSingleton<BYOCTournamentManager>
{
	/// <summary>
	/// Set once init has run; Update does nothing before then, and resetData clears it so init can
	/// run again.
	/// </summary>
	private bool initialized;
	/// <summary>
	/// Set from outside to advance every tournament in one tick; Update clears it after a single
	/// use and restarts the round-robin counter.
	/// </summary>
	[HideInInspector]
	public bool UpdateTournamentsRapidly;
	/// <summary>
	/// Counts completed ticks; PerformTournamentCalculations takes it modulo the active count to
	/// pick which tournament to advance.
	/// </summary>
	private int TimesUpdated;
	/// <summary>
	/// PlayerPrefs key for the saved [active, finished] tournament lists that storeData writes and
	/// init reads.
	/// </summary>
	private string prefkey="BYOCTournamentData";
	/// <summary>
	/// PlayerPrefs key for tourneyBoost, written by storeData and read by init.
	/// </summary>
	private string tourneyboostkey="BYOCTournamentBoost";
	/// <summary>
	/// PlayerPrefs key for the last server definition list, which loadTourneyDefs prefers over the
	/// built-in sets.
	/// </summary>
	private string cachekey="BYOCCachedDefs";

	/// <summary>
	/// Definitions in load order; Update starts a live tournament for the first one whose name no
	/// active tournament shares.
	/// </summary>
	private List<BYOCTournamentDef> tourneyDefs = new List<BYOCTournamentDef>();

	/// <summary>
	/// Maps a machine name to its tournament; when two tournaments list the same machine, the one
	/// added first keeps it.
	/// </summary>
	private Dictionary<string, BYOCTournament> activeTourneys = new Dictionary<string, BYOCTournament>();
	/// <summary>
	/// Active tournaments in start order; this list, not the map, is what Update advances, expires
	/// and counts against the definitions.
	/// </summary>
	private List<BYOCTournament> activeTourneysList = new List<BYOCTournament>();

	/// <summary>
	/// Ended tournaments with a positive player payout, kept until clearFinishedTourney removes
	/// them.
	/// </summary>
	private List<BYOCTournament> finishedTourneys = new List<BYOCTournament>();

	/// <summary>
	/// Counts ended tournaments in a row that paid the player nothing; one that pays resets it to
	/// 0. Being static, it survives resetData, and storeData saves it under tourneyboostkey.
	/// </summary>
	public static int tourneyBoost = 0;

	/// <summary>
	/// Setup is not done here; loading starts when the OnMachinesCreated notification arrives.
	/// </summary>
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "OnMachinesCreated");
	}

	void OnMachinesCreated()
	{
		init ();
	}

	/// <summary>
	/// Seconds left until the next tick. It counts down even before init, so the first tick after
	/// init can come at once.
	/// </summary>
	float timeToUpdate=1.0f;

	/// <summary>
	/// Time of the last storeData write; starting at the creation time makes the first save wait
	/// five seconds.
	/// </summary>
	public DateTime lastSaved=DateTime.Now;

	/// <summary>
	/// Order matters within a tick. The time-cheat check can empty the lists before anything
	/// advances. Retiring comes before starting, so a definition whose tournament just ended can be
	/// started again in the same tick.
	/// </summary>
	void Update()
	{
		timeToUpdate -= Time.deltaTime;

		if (!initialized) return;

		// Past this point the body runs about once per second of frame time, not every frame.
		if(timeToUpdate > 0.0f) return;


		/* Anti-Cheat */
		if( activeTourneysList.Count > 0 )
		{
			// Only the first active tournament is asked about time tampering. If it reports it,
			// all active tournaments and the machine map are dropped while finished ones stay, and
			// the start step below begins refilling them one per tick.
			if( activeTourneysList[0].detectTimeCheat() )
			{
				activeTourneys.Clear();
				activeTourneysList.Clear();
			}
		}

		// Rapid mode advances every tournament once, then resets TimesUpdated. The increment at
		// the end of this tick makes it 1, so the next round-robin pick is index 1 modulo the
		// count.
		if(UpdateTournamentsRapidly) {
			PerformTournamentCalculationsRapid();
			UpdateTournamentsRapidly=false;
			TimesUpdated=0;
		}
		else {
			PerformTournamentCalculations();
		}

		// Only the first expired tournament in list order is retired per tick; with three already
		// past their end, retiring them takes three ticks.
		BYOCTournament itemThatEnded = null;
		foreach(BYOCTournament t in activeTourneysList)
		{
			if(t.timeEnd.CompareTo(DateTime.Now) < 0)
			{
				itemThatEnded = t;
				break;
			}
		}

		// Its machines are unmapped so getTournamentForMachine and playRound stop finding it. Only
		// a tournament with a payout above zero moves to finishedTourneys; one with no payout is
		// dropped and raises tourneyBoost.
		if(itemThatEnded != null)
		{
			foreach(string machine in itemThatEnded.machineList)
			{
				activeTourneys.Remove(machine);
			}
			activeTourneysList.Remove(itemThatEnded);
			if(itemThatEnded.getPlayerPayout() > new decimal(0))
			{
				finishedTourneys.Add(itemThatEnded);
				tourneyBoost = 0;
			}
			else
				tourneyBoost++;
		}

		// A tournament can only be missing when there are fewer active tournaments than
		// definitions; definitions match live tournaments by name alone.
		if(activeTourneysList.Count < tourneyDefs.Count)
		{
			foreach(BYOCTournamentDef td in tourneyDefs)
			{
				bool activeAlready=false;
				foreach(BYOCTournament t in activeTourneysList)
				{
					activeAlready |= td.name == t.name;
				}
				if(!activeAlready)
				{
					// createTourney builds the live tournament, and its machines are mapped only
					// where no other tournament holds them. Because of the break, three
					// definitions with none active are all running after three ticks.
					BYOCTournament t = td.createTourney();
					activeTourneysList.Add(t);
					foreach(string s in t.machineList)
					{
						if(!activeTourneys.ContainsKey(s))
						{
							activeTourneys.Add(s, t);
						}
					}
					//only make one tournement a frame!
					break;
				}
			}
		}


		// The timer restarts only when a tick reaches its end, and the rising TimesUpdated moves
		// the round-robin pick to the next tournament.
		timeToUpdate = 1.0f;
		TimesUpdated++;
	}

	/// <summary>
	/// Advances each active tournament with performTime(60000) and runs its bots, all in one tick.
	/// </summary>
	void PerformTournamentCalculationsRapid() {
		for(int i=0;i<activeTourneysList.Count;i++)
		{
			activeTourneysList[i].performTime(60000);
			activeTourneysList[i].runBots();
		}
	}

	/// <summary>
	/// Advances one tournament per tick with performTime(60) and runs its bots. With three active
	/// tournaments and TimesUpdated at 0, 1, 2, 3, the picked indices are 0, 1, 2, 0. With none
	/// active it returns at once, before the modulo.
	/// </summary>
	void PerformTournamentCalculations()
	{
		if(activeTourneysList.Count <1) return;
		int index = (TimesUpdated)%activeTourneysList.Count;
		activeTourneysList[index].performTime(60);
		activeTourneysList[index].runBots();
	}

	/// <summary>
	/// Restores saved state, then loads definitions and asks the server for new ones; the
	/// initialized guard makes repeat calls do nothing until resetData clears it.
	/// </summary>
	void init()
	{
		if(initialized) return;
		if(PlayerPrefs.HasKey (prefkey))
		{
			string data = PlayerPrefs.GetString(prefkey);
			// Saved data is a JSON array whose first element is the active list and whose second
			// is the finished list, the shape storeData writes. Active tournaments are rebuilt and
			// their machines remapped, and the first tournament holding a shared machine keeps it.
			List<object> dataList = (List<object>)MiniJSON.Json.Deserialize(data);
			List<object> active = (List<object>)dataList[0];
			List<object> finished = (List<object>)dataList[1];
			foreach(Dictionary<string, object> t in active)
			{
				BYOCTournament tourney = new BYOCTournament(t);
				activeTourneysList.Add(tourney);
				foreach(string s in tourney.machineList)
				{
					if(!activeTourneys.ContainsKey(s))
					{
						activeTourneys.Add(s, tourney);
					}
				}
			}
			
			foreach(Dictionary<string, object> t in finished)
			{
				BYOCTournament tourney = new BYOCTournament(t);
				finishedTourneys.Add(tourney);
			}

			// The boost is only read back when tournament data was saved too; otherwise the static
			// keeps its current value.
			if(PlayerPrefs.HasKey (tourneyboostkey))
			{
				tourneyBoost = PlayerPrefs.GetInt(tourneyboostkey);
			}
		}
		loadTourneyDefs();
		// Saved tournaments are already in activeTourneysList before the request goes out, so
		// requestResponse can pass each of them to the new definitions.
		App.ApiRequester.DoGet("/api/byoc_tournaments", requestResponse, false, false );
		initialized=true;
	}

	/// <summary>
	/// Handles the server reply. A missing, failed or tournament-less reply leaves the current
	/// definitions in place. Otherwise they are replaced, and each new definition receives every
	/// active tournament through updateTourney.
	/// </summary>
	public void requestResponse(string method, Dictionary<string, object> data)
	{
		if(data==null || !data.ContainsKey ("success") || !(bool)data["success"] || !data.ContainsKey("tournaments"))
			return;
		tourneyDefs.Clear ();
		IList tournamentList = (IList)data["tournaments"];



		// The raw list is cached before parsing, in the form loadTourneyDefs reads back, so later
		// loads use it instead of the built-in sets.
		PlayerPrefs.SetString(cachekey,MiniJSON.Json.Serialize(tournamentList));

		foreach(IList cols in tournamentList)
		{
			BYOCTournamentDef tournament = new BYOCTournamentDef();
			tournament.loadDefObject(cols);
			tourneyDefs.Add(tournament);
			foreach(BYOCTournament t in activeTourneysList)
			{
				tournament.updateTourney(t);
			}
		}
	}

	/// <summary>
	/// Drops saved and in-memory tournaments and runs init again. Only prefkey is deleted, so the
	/// cached definitions and stored boost remain. init then skips restoring and goes straight to
	/// loading definitions and requesting new ones.
	/// </summary>
	public void resetData()
	{
		PlayerPrefs.DeleteKey(prefkey);
		activeTourneys.Clear();
		activeTourneysList.Clear();
		finishedTourneys.Clear();
		initialized=false;
		init();
	}

	/// <summary>
	/// Writes state in the [active, finished] shape init reads. It does nothing before init, when
	/// no tournament is active, or within five seconds of the last write. For example, with
	/// lastSaved 3 seconds ago the call is skipped and its changes wait for a later call.
	/// </summary>
	public void storeData()
	{
		if(!initialized)return;
		if(activeTourneysList.Count <1)return;
		if(DateTime.Now.Subtract(lastSaved).TotalSeconds < 5) return;
		List<object> data = new List<object>();

		List<object> active = new List<object>();
		List<object> finished = new List<object>();
		data.Add(active);
		data.Add (finished);
		
		foreach(BYOCTournament t in activeTourneysList)
		{
			active.Add(t.serialize());
		}
		
		foreach(BYOCTournament t in finishedTourneys)
		{
			finished.Add(t.serialize());
		}
		
		string serialized = MiniJSON.Json.Serialize(data);
		PlayerPrefs.SetString(prefkey, serialized);
		PlayerPrefs.SetInt(tourneyboostkey, tourneyBoost);

		lastSaved = DateTime.Now;
	}

	/// <summary>
	/// Fills tourneyDefs from the cached server list when there is one, else from the built-in set
	/// for the running game. Clearing first means a second call replaces the list instead of adding
	/// duplicates. If the game matches no branch, the list stays empty and Update starts no
	/// tournaments.
	/// </summary>
	public void loadTourneyDefs()
	{
		if(tourneyDefs.Count > 0) tourneyDefs.Clear();
		if(PlayerPrefs.HasKey(cachekey))
		{
			IList tournamentList = (IList) MiniJSON.Json.Deserialize(PlayerPrefs.GetString (cachekey));
			foreach(IList cols in tournamentList)
			{
				BYOCTournamentDef tournament = new BYOCTournamentDef();
				tournament.loadDefObject(cols);
				tourneyDefs.Add (tournament);
			}
		}
		else
		{
			// Each built-in definition is a JSON array handed as-is to loadJSON. The sets differ
			// per game in machines and numbers, and some carry two extra trailing elements that
			// others lack.
			if(SlotsApp.getGame()== GlobalGameNames.GameNames.Bible)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Babylon Scroll Tournament\",1200,0,[\"NoahsArk\",\"TrialsOfJob\",\"BookOfEzikiel\",\"MarriageOfRuth\",\"JacobsLadder\",\"AbrahamAndIsaac\",\"LastSupper\"],500,15,30,5,1,25,1,2,3]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Holy Sacrament Tournament\",2100,1,[\"AdamEve\",\"ChristmasStory\",\"MiracleOfJesus\",\"JohanAndTheWhale\",\"SongOfSongs\",\"Creation\",\"Daniel\",\"TenCommandments\"],1500,25,45,5,1,25,1,4,4]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Blessed Prophecy Tournament\",3600,2,[\"BookOfExodus\",\"SamsonDelilah\",\"DavidGoliath\",\"JosephTheDreamer\",\"Resurrection\",\"EndOfDays\",\"TowerOfBabel\",\"CainAndAbel\"],3500,30,55,5,1,30,1,5,6]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame()== GlobalGameNames.GameNames.FairyTale)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Fire Queen Tournament\",1200,0,[\"AliceInWonderland\",\"JungleBook\",\"LittleRedRidingHood\",\"LittleMermaid\",\"Pinocchio\"],500,15,30,5,1,25,1,2,3]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Three Wishes Tournament\",2100,1,[\"Cinderella\",\"PeterPan\",\"Nutcracker\",\"RobinHood\",\"Rapunzel\",\"ArabianNights\"],1500,25,45,5,1,25,1,4,4]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Golden Goose Tournament\",3600,2,[\"JackAndTheBeanstalk\",\"HanselAndGretel\",\"WizardOfOz\",\"SnowWhite\",\"Hunchback\",\"KingKong\",],3500,30,55,5,1,30,1,5,6]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame()== GlobalGameNames.GameNames.Hip_Hop)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Guerrilla Warfare Tournament\",1200,0,[\"CarterV\",\"Atlanta\",\"Miami\",\"Tampa\"],500,15,30,5,1,25,1,2,3]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"500 Degreez Tournament\",2100,1,[\"NOLA\",\"Houston\",\"Dallas\"],1500,25,45,5,1,25,1,4,4]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Tha Carter Tournament\",3600,2,[\"LA\",\"Chicago\",\"Vegas\"],3500,30,55,5,1,30,1,5,6]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.Gamble)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Fire Queen Tournament\",1200,0,[\"KittyGlitz\",\"CleopatrasFortune\",\"UnicornLegends\",\"LadyOfRio\",\"MayanRevenge\",\"SultansStory\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Jupiter Five Tournament\",1500,1,[\"WolfWild\",\"GemFortune\",\"HerosJourney\",\"FatherOfTheGods\",\"RockCity\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Red Admiral Tournament\",2100,2,[\"FruitSlots\",\"MoneyExpress\",\"FreakinRich\",\"LuckyWheel\",\"DucksFortune\",\"WhiteWhalesWinnings\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.Egyptian)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Sacred Tombs Tournament\",600,0,[\"EyeOfRa\",\"SecretsOfTheCanopic\",\"WatersOfLife\",\"MummysCurse\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],4000000]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Throne of Kings Tournament\",900,1,[\"GiftsOfTheGods\",\"PharaohsRevenge\",\"OpenerOfTheWays\",\"RiddleOfTheSphinx\",\"EgyptianMajesty\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],4000000]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Gods Contest Tournament\",1200,2,[\"LadiesOfHeaven\",\"MysteriesOfDuat\",\"WingsOfIsis\",\"BastetsGames\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],4000000]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.Patriots)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Blue Donkey Tournament\",1200,0,[\"BarackObama\",\"BillClinton\",\"JohnKennedy\",\"AbrahamLincoln\",\"FDR\",\"BenjaminFranklin\",\"ThomasJefferson\"],100,15,30,5,1,25,1,2,3,[10,25,30,15,10,10],7500]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Red Elephant Tournament\",1500,2,[\"GeorgeBush\",\"RonaldReagan\",\"GeorgeWashington\",\"CivilWar\"],150,25,45,5,1,25,1,4,4,[10,25,30,15,10,10],7500]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"True Patriots Tournament\",2100,1,[\"AmericaTheBeautiful\",\"Monumental\",\"IndependenceDay\",\"VeteransDay\",\"RevolutionaryWar\",\"MemorialDay\"],250,30,55,5,1,30,1,5,6,[10,25,30,15,10,10],7500]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.Vegas)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Fire Queen Tournament\",1200,0,[\"Pirate\",\"RoaringTwenties\",\"Vampire\",\"CasanovasConquest\",\"RajasHarem\",\"ThreeKingdoms\",\"Elves\",\"Beethoven\"],100,15,30,5,1,25,1,2,3,[10,25,30,15,10,10],7500]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Jupiter Five Tournament\",1500,1,[\"BeautyAndTheBeast\",\"GrecianGoddesses\",\"PhantomOfTheOpera\",\"Valentine\",\"Tarzan\",\"RomeoAndJuliet\",\"OfficeAffairs\",\"SirenSong\"],150,25,45,5,1,25,1,4,4,[10,25,30,15,10,10],7500]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Red Admiral Tournament\",2100,2,[\"Cleopatra\",\"Renaissance\",\"Geisha\",\"LadyGodiva\",\"ArthurAndGuinevere\",\"PrairiePassion\",\"LordsLadies\",\"DiaMuertos\"],200,30,55,5,1,30,1,5,6,[10,25,30,15,10,10],7500]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.ShakespearesLife)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"The Queen's Grand Tournament\",1200,0,[\"Macbeth\",\"RomeoAndJuliet\",\"Caesar\",\"HenryV\"],3500,50,80,5,1,25,1,4,5,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"The Three Witches' Tournament\",900,2,[\"Maan\",\"Othello\",\"TwelfthNight\",\"RichardIII\"],1500,40,60,5,1,20,1,4,4,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"The Fairies' Jubilee Tournament\",300,1,[\"Hamlet\",\"Midsummer\",\"TamingOfTheShrew\",\"Tempest\"],500,25,35,5,1,10,1,3,3,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.Country)
			{
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Nashville Grand Tournament\",2100,2,[\"AmarilloSky\",\"CrazyTown\",\"NightTrain\",\"TakeALittleRide\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add(t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Big Georgia Tournament\",1500,1,[\"DirtRoadAnthem\",\"TattoosOnThisTown\",\"MyKindaParty\",\"ShesCountry\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add (t1);
				t1 = new BYOCTournamentDef();
				t1.loadJSON("[\"Great Macon Tournament\",1200,0,[\"BurninItDown\",\"BigGreenTractor\",\"FlyOverStates\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
				tourneyDefs.Add (t1);
			}
			if(SlotsApp.getGame() == GlobalGameNames.GameNames.Umbrella)
			{
				// One definition object is created before the switch and filled by the matching
				// case. For an umbrella game with no case here it is never added, and the list
				// stays empty.
				BYOCTournamentDef t1 = new BYOCTournamentDef();
				switch (SlotsApp.GetUmbrellaGame ()) {
				case UmbrellaGames.GameNames.Cow_Boy_Carouse:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"ZooTrip\",\"ArabianNights\",\"TwelfthNight\",\"RajasHarem\",\"OfficeAffairs\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],4800000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"HotCash\",\"RevolutionaryWar\",\"RobinHood\",\"IndependenceDay\",\"DucksFortune\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],4800000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"SirenSong\",\"WizardOfOz\",\"Monumental\",\"LadyOfRio\",\"WhiteWhalesWinnings\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],4800000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Time_Travel:
					t1.loadJSON ("[\"Nebula Tournament\",600,0,[\"LuckyCats\",\"HollywoodGlamour\",\"LadyGodiva\",\"SirenSong\",\"RajasHarem\",\"ZooTrip\",\"LadyOfRio\",\"Midsummer\"],500,15,30,5,1,15,1,3,4,[25,25,25,10,5,10],4000000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Virgo Stellar Tournament\",900,1,[\"Elves\",\"CleopatrasFortune\",\"LittleRedRidingHood\",\"DiaMuertos\",\"ArabianNights\",\"WizardOfOz\",\"TwelfthNight\",\"SultansStory\"],1500,25,45,5,1,20,1,4,3,[25,25,25,10,5,10],4000000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Andromeda Tournament\",1200,2,[\"RockCity\",\"RomeoAndJuliet\",\"UnicornLegends\",\"HotCash\",\"RevolutionaryWar\",\"RobinHood\",\"Monuments\",\"HenryV\"],3500,30,55,5,1,25,2,4,4,[25,25,25,10,5,10],4000000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Apocalyptic:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"LordOfMagic\",\"MonteCarlo\",\"LordsLadies\",\"ThreeKingdoms\",\"LittleRedRidingHood\",\"LadyGodiva\",\"Midsummer\",\"HollywoodGlamour\"],5000,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],25000000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"KittyGlitz\",\"Pinocchio\",\"PrairiePassion\",\"DiaMuertos\",\"UnicornLegends\",\"RomeoAndJuliet\",\"Elves\",\"LuckyCats\"],15000,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],25000000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"Cyrano\",\"Caesar\",\"HotCash\",\"CleopatrasFortune\",\"RockCity\",\"SultansStory\",\"HenryV\",\"FatherOfTheGods\"],35000,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],25000000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Toontown:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"PrizedPups\",\"Pinocchio\",\"KittyGlitz\",\"LordOfMagic\",\"FruitSlots\",\"OneHotPenny\",\"Rapunzel\",\"SwanLake\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"HeavensCeiling\",\"AmericaTheBeautiful\",\"Cyrano\",\"LordsLadies\",\"DiamondsAreForever\",\"SultansStory\",\"TwelfthNight\",\"RichardIII\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"ReelInked\",\"CleopatrasFortune\",\"FatherOfTheGods\",\"DiaMuertos\",\"GemFortune\",\"HenryV\",\"HotCash\",\"HollywoodGlamour\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Town_Tavern:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"BlazingWest\",\"Caesar\",\"Elves\",\"BenjaminFranklin\",\"HeavensCeiling\",\"OfficeAffairs\",\"OneHotPenny\",\"RomeoAndJuliet\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"Sushi7\",\"LadyOfRio\",\"LittleRedRidingHood\",\"UnicornLegends\",\"ZooTrip\",\"DiaMuertos\",\"LadyGodiva\",\"LordsLadies\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"AncientWonders\",\"Hamlet\",\"RockCity\",\"WhiteWhalesWinnings\",\"LuckyCats\",\"FruitSlots\",\"HotCash\",\"Rapunzel\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Wild_West:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"BellesAndSpells\",\"RajasHarem\",\"PrairiePassion\",\"Beethoven\",\"Hunchback\",\"KissOfARose\",\"LoveSick\",\"OfficeAffairs\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"TheKingpin\",\"RobinHood\",\"BlazingWest\",\"RevolutionaryWar\",\"HenryV\",\"HeavensCeiling\",\"AncientWonders\",\"IndependenceDay\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"OdinsEpic\",\"ArabianNights\",\"Pinocchio\",\"DucksFortune\",\"LuckyWheel\",\"GemFortune\",\"SwanLake\",\"Midsummer\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Sherlock:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"SherlocksQuest\",\"OwlsNest\",\"SwanLake\",\"DiamondsAreForever\",\"Elves\",\"PrairiePassion\",\"RobinHood\",\"PrizedPups\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"RomaniRoads\",\"BellesAndSpells\",\"SultansStory\",\"BenjaminFranklin\",\"Hunchback\",\"TheKingpin\",\"BlazingWest\",\"AncientWonders\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"ReelInked\",\"Caesar\",\"OdinsEpic\",\"HotCash\",\"Hamlet\",\"Cyrano\",\"Tempest\",\"CleopatrasFortune\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Carnival:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"PandaPlay\",\"FastAndWild\",\"OwlsNest\",\"PrizedPups\",\"RomeoAndJuliet\",\"PrairiePassion\",\"Maan\",\"HollywoodGlamour\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"BlueBadges\",\"TheKingpin\",\"RomaniRoads\",\"RockCity\",\"BellesAndSpells\",\"MonteCarlo\",\"MayanRevenge\",\"OfficeAffairs\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"RichardIII\",\"SherlocksQuest\",\"BlazingWest\",\"ReelInked\",\"IndependenceDay\",\"OdinsEpic\",\"TwelfthNight\",\"Sushi7\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					break;
				case UmbrellaGames.GameNames.Under_Ocean:
					t1.loadJSON ("[\"Fire Queen Tournament\",1200,0,[\"PlunderDownUnder\",\"MagicShow\",\"BlueBadges\",\"FastAndWild\",\"PrizedPups\",\"ReelInked\",\"OwlsNest\",\"SeasonsRiches\"],500,15,30,5,1,25,1,2,3,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Jupiter Five Tournament\",1500,1,[\"TheKrakenUnleashed\",\"SuperForce\",\"SlotsOfFish\",\"SherlocksQuest\",\"HeavensCeiling\",\"Sushi7\",\"CityOfGold\",\"BlazingWest\"],1500,25,45,5,1,25,1,4,4,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					t1 = new BYOCTournamentDef ();
					t1.loadJSON ("[\"Red Admiral Tournament\",2100,2,[\"TheKingpin\",\"OdinsEpic\",\"ValkyriesFlight\",\"RomaniRoads\",\"WingsOfThePhoenix\",\"ClassicClassroom\",\"AtlantisLegends\",\"BellesAndSpells\"],3500,30,55,5,1,30,1,5,6,[25,25,25,10,5,10],2500000]");
					tourneyDefs.Add (t1);
					break;
				}
			}
		}
	}

	/// <summary>
	/// A null name or an unmapped machine gives null, so callers must handle a machine with no
	/// tournament.
	/// </summary>
	public BYOCTournament getTournamentForMachine(string machineName)
	{
		if(machineName==null)return null;
		if(activeTourneys.ContainsKey(machineName))
		{
			return activeTourneys[machineName];
		}
		return null;
	}

	/// <summary>
	/// Returns the live list itself, not a copy, so changes a caller makes affect what Update
	/// processes.
	/// </summary>
	public List<BYOCTournament> getTournamentList()
	{
		return activeTourneysList;
	}

	/// <summary>
	/// Credits a spin to the current level's tournament, if it has one. Winnings raise the player's
	/// score and the amount spent goes to incPrize. The following save is throttled, so a spin
	/// within five seconds of the last write is not saved by this call.
	/// </summary>
	public void playRound (decimal spent, decimal won)
	{
		if(!activeTourneys.ContainsKey(LevelManager.currentLevelName)) return;
		BYOCTournament tourney = activeTourneys[LevelManager.currentLevelName];
		tourney.playerScore += won;
		tourney.incPrize(spent);
		storeData ();
	}

	/// <summary>
	/// Returns the live list itself, so removing an entry here skips the win count in
	/// clearFinishedTourney.
	/// </summary>
	public List<BYOCTournament> getFinishedTourneys()
	{
		return finishedTourneys;
	}

	/// <summary>
	/// Counts a win when the tournament's payout is above zero, then removes it from the finished
	/// list.
	/// </summary>
	public void clearFinishedTourney(BYOCTournament t)
	{
		if(t.getPlayerPayout() > new decimal(0))
		{
			App.Player.Properties.TournamentWins++;
		}
		finishedTourneys.Remove (t);
		// MinValue lets the next storeData pass the five-second check, though it still writes
		// nothing while no tournament is active.
		lastSaved = DateTime.MinValue;
		storeData ();
	}

	/// <summary>
	/// Sets end times to 30, 60, 90 seconds and so on from now in list order, so Update retires
	/// them one by one about 30 seconds apart.
	/// </summary>
	public void debugSpeedUpTourneys()
	{
		int val = 30;
		foreach(BYOCTournament t in activeTourneysList)
		{
			t.timeEnd = DateTime.Now.AddSeconds(val);
			val += 30;
		}
	}
}
