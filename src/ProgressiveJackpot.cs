/*
 * Simulates a progressive jackpot that can be rebuilt from the clock alone. A seeded random
 * sequence splits the time since a fixed epoch into reset intervals and adds one random rate step
 * for each elapsed second. DataReady reads the configuration once from the knobs storage. Public
 * getters trigger a recalculation throttled by frame count, and it applies the bet-level, economy
 * and timed-sale five-times multipliers. ClaimJackpot records the current total for the player and
 * restarts the base from zero.
 */
using System;
using pririto.storage;
using UnityEngine;
using System.Collections.Generic;

public class ProgressiveJackpot
{
	/// <summary>
	/// These three fields are static and shared by every instance, and each constructor call
	/// overwrites INITIAL; RATE and RESET hold inclusive min and max pairs in their first two
	/// entries.
	/// </summary>
	private static int INITIAL;
	private static int[] RATE;
	private static int[] RESET;
	private static bool _initOnce = false;
	private DateTime  _currentJackpotStart;
	private double    _lastCalculationSeconds;
	private int       _jackpotInterval;
	private System.Random  _random;
	private DateTime  _lastUpdate;
	private int       _lastRecalcFrame;
	private int       _framesTilRecalc = 30;
	/// <summary>
	/// With the same Seed and epoch, instances computed in the same second draw the same intervals
	/// and increments.
	/// </summary>
	public  int       Seed             = 1234567;

	private DateTime DAWN_OF_TIME = new DateTime(2013, 6, 1, 12, 0, 0);

	private decimal   _totalValue;
	private decimal   _baseValue;
	private bool      _five_x_special;
	private decimal   _betMultiplier = 1;
	private decimal   _claimedTotalValue;

	private string	  _totalNoBetMultText = string.Empty;
	private string	  _totalText = string.Empty;

	private bool      _firstCalculation = true;
	
	
	public decimal BaseValue{
		get { 
			RequestRecalc();
			return _baseValue;
		}
	}
	
	public decimal BetMultiplier{
		get { 
			RequestRecalc();
			return _betMultiplier;
		}
	}
	    
    public bool Five_X_Special {
		get {
			RequestRecalc();
			return _five_x_special;
		}
	}

	public decimal EconomyMultiplier {
        	get
        	{
			// For example, initialCredits of 1000 gives a multiplier of 2.
			return (decimal)Economy.initialCredits / 500;
        	}
	}
 	
	public decimal TotalValue {
		get {
			RequestRecalc();
			return _totalValue;
		}
	}

	public string TotalNoBetMultText{
		get { 
			RequestRecalc();
			return _totalNoBetMultText;
		}
	}
	
	public string TotalText {
		get {
			RequestRecalc();
			return _totalText;
		}
	}

	public decimal ClaimedTotalValue{
		get {
			return _claimedTotalValue;
		}
	}
	
	public ProgressiveJackpot(int initial = 0)
	{
		INITIAL = initial;
	}
	
	public decimal jackpotTotalForBetLevel( decimal betLevel ) 
	{
		RequestRecalc();

		// For example, base 1000, economy multiplier 2, an active sale and bet multiplier 3 give
		// 1000*2*5*3 = 30000; bet multipliers below 1 count as 1.
		return _baseValue
			* EconomyMultiplier
			* ( _five_x_special ? 5 : 1 )
			* Math.Max( Economy.getJackpotMultiplierForBetLevel(betLevel), 1);
	}
	
	public bool DataReady()
	{
		try
		{
			// Configuration is loaded only once; a disabled jackpot leaves _initOnce false, so
			// later calls read the knobs again.
			if (!_initOnce)
			{
				if (App.Storage == null) 
				{ 
					// no storage yet. Try again later.
					return false;
				}
				KnobsModel            knobs               = (KnobsModel)App.Storage.getData("knobs");
				JsonDictionary        jackpotConfiguration = knobs.getProgressiveJackpotConfiguration();

				if (!jackpotConfiguration.getBool("enabled")) { return false; }
			
				List<object> rate    = jackpotConfiguration.getList("rate");
				List<object> reset   = jackpotConfiguration.getList("reset");

				int rateLen  = rate.Count;
				int resetLen = reset.Count;

				RATE  = new int[rateLen];
				RESET = new int[resetLen];

				for(int i = 0; i < rateLen; i++)
				{
					RATE[i] = int.Parse( rate[i].ToString() );
				}

				for(int i = 0; i < resetLen; i++)
				{
					RESET[i] = int.Parse( reset[i].ToString() );
				}


				_initOnce = true;
			}

			_lastUpdate         = DateTime.UtcNow;
			// Makes the CalcJackpot call that follows replay everything from the epoch.
			_firstCalculation   = true;
			CalcJackpot();
			return true;
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			return false;
		}
	}
	
	private void RequestRecalc()
	{
		// _lastRecalcFrame starts at 0 and the first threshold is 30, so nothing is recalculated
		// before frame 30; after that, recalculation happens at most every 2 frames.
		if(Time.frameCount - _lastRecalcFrame < _framesTilRecalc)
		{
			return;
		}
		
		CalcJackpot();
		
		_lastRecalcFrame    = Time.frameCount;
		_framesTilRecalc    = 2;
	}

    private void CalcJackpot()
    {
        try
        {
            if (_firstCalculation)
            {
                _random                 = new System.Random(Seed);

                TimeSpan nowTimeSpan    = DateTime.UtcNow - DAWN_OF_TIME;
                _lastCalculationSeconds = Math.Floor(nowTimeSpan.TotalSeconds);

                if(         RESET == null
                        ||  RESET.Length < 2)
                {
                    return;
                }

                int max = RESET[1] + 1;

                _jackpotInterval = _random.Next(RESET[0], max);

                // Example: with 250 seconds elapsed and RESET 100..200, a first interval of 120
                // leaves 130; a next interval of 150 stops the loop, so the current jackpot
                // started 130 seconds ago and gets 130 rate draws.
                while( _lastCalculationSeconds >= _jackpotInterval )
                {
                    _lastCalculationSeconds -= _jackpotInterval;
                    _jackpotInterval         = _random.Next(RESET[0], max);
                }

                _currentJackpotStart = DateTime.UtcNow.AddSeconds(_lastCalculationSeconds * -1);

                _baseValue      = INITIAL;

                int rateMax = RATE[1] + 1;

                
                for( int i = 0; i < _lastCalculationSeconds; i++ )
                {
                    _baseValue += _random.Next(RATE[0], rateMax);
                }

                _firstCalculation = false;
            }
            else
            {
                TimeSpan currentTimeSpan = DateTime.UtcNow - _currentJackpotStart;

                // Once the interval has passed, the flag only takes effect on the next call; this
                // call still builds the totals from the old base.
                if (currentTimeSpan.TotalSeconds >= _jackpotInterval)
                {
					_firstCalculation   = true;
                }
                else
                {
                    // The gap is measured from the last counted whole second, and draws are added
                    // only once at least two whole seconds have passed; for example, 2.7 seconds
                    // adds two draws and the 0.7 is carried over.
                    double seconds = Math.Floor(currentTimeSpan.TotalSeconds - _lastCalculationSeconds);

                    // only recalculate values if more than 1 second has passed
                    if(seconds > 1)
                    {
                        _lastCalculationSeconds += seconds;

                        int rateMax = RATE[1] + 1;

                        for( int i = 0; i < seconds; i++ )
                        {
                            _baseValue += _random.Next(RATE[0], rateMax);
                        }
                    }
                }
            }

			_five_x_special = !TimedSalesHandler.Instance // make sure timed sale exists
				? false
				: TimedSalesHandler.Instance.IsTimedSaleActive( SaleType.TimedSale1_Jackpot );

            _betMultiplier      = Economy.getJackpotMultiplierForBetLevel(
                    MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection
                );

            _totalValue         = (_baseValue * _betMultiplier) * EconomyMultiplier;
			_totalText = _totalNoBetMultText = string.Empty;
			if(_five_x_special){
				_totalText = "(5x) "; _totalNoBetMultText = "(5x) ";
			}
			_totalText += _totalValue.ToString(Game.numberFormatInt);
			_totalNoBetMultText += (_baseValue * EconomyMultiplier).ToString(Game.numberFormatInt);

			// A zero total, such as one from a zero bet multiplier, falls back to the text without
			// the bet multiplier.
			if(_totalValue == 0) _totalText = _totalNoBetMultText;
			
			// The five-times factor goes into TotalValue only; both texts show the unmultiplied
			// amount after their "(5x) " prefix.
			if(_five_x_special)
			{
				_totalValue *= 5;
			}
        }
        catch(Exception e)
        {
            Debug.LogException(e);
        }
    }
	    
    public bool Update()
    {
        try
        {
            _lastUpdate = DateTime.UtcNow;
            return true;
        }
        catch(Exception e)
        {
            Debug.LogException(e);
            return false;
        }
    }
    
    public void ClaimJackpot()
    {
        try
        {
            Player player           = App.Player;
            // Takes the total from the last recalculation and does not recalculate first.
            _claimedTotalValue      = _totalValue;
            player.Properties.SyncJackpot = _totalValue;
            // Only the base is zeroed; it grows again from zero until the current interval ends,
            // and then the next replay rebuilds it from the epoch.
            _baseValue              = 0;
            _totalText              = "0";
			_totalNoBetMultText 	= "0";
        }
        catch(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
