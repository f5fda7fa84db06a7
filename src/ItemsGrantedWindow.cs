/*
 * Pops up a summary of granted credits, keys, eggs and powerups through
 * ConnectionlessPopupManager. The static Show forwards to the cached window instance, whose DoShow
 * assigns each amount through a property setter. A setter hides its group when the amount is zero
 * or less. Otherwise it fills the label and moves the group to the next free slot in
 * GroupPositions, so the visible groups pack together in a fixed order. Setting CreditsAmount also
 * adds those credits to the player.
 */
using UnityEngine;

public class ItemsGrantedWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject Window;
    
    [SerializeField]
    private Vector3[] GroupPositions;
    
    [SerializeField]
    private UILabel _MessageLabel;
    
    [SerializeField]
    private UILabel _CreditsLabel;
    
    [SerializeField]
    private UILabel _KeysLabel;
    
    [SerializeField]
    private UILabel _EggsLabel;
    
    [SerializeField]
    private UILabel _PowerupsLabel;

	[SerializeField]
	private UILabel _ClubsLabel;

    [SerializeField]
    private GameObject _VipNotification;

    [SerializeField]
    private GameObject _FreeEggNotification;
    
    private int _CreditsAmount = 0;
    private int _KeysAmount = 0;
    private int _EggsAmount = 0;
    private int _PowerupsAmount = 0;
	private int _ClubsAmount = 0;
    private static ItemsGrantedWindow _Instance = null;
    private bool[] occupiedPositions = new bool[4];
    
    private static ItemsGrantedWindow Instance
    {
        get
        {
            if(null == _Instance)
            {
				// Fetched on first use and then reused from the static field.
				_Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWindow>();
            }
            
            return _Instance;
        }
    }
    
    private int CreditsAmount
    {
        set
        {
            _CreditsAmount = value;
            // Grants value to the player on every assignment, before the zero check, so each Show
            // call adds creditsAmt once.
            App.Player.AddCredits(value);
            
            if(_CreditsAmount <= 0)
            {
                NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, true);
                _CreditsLabel.text = "+" + _CreditsAmount.ToString();
                // Credits come first in the order, so when shown they always take slot 0.
                _CreditsLabel.transform.parent.localPosition = GroupPositions[0];
            }
        }
        
        get
        {
            return _CreditsAmount;
        }
    }
    
    private int KeysAmount
    {
        set
        {
            _KeysAmount = value;
            
            if(_KeysAmount <= 0)
            {
                NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, true);
                _KeysLabel.text = "+" + _KeysAmount.ToString();
    
                // The slot is the number of visible groups ordered before keys: slot 1 when
                // credits are shown, else slot 0.
                _KeysLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
            }
        }
        
        get
        {
            return _KeysAmount;
        }
    }
    
    private int EggsAmount
    {
        set
        {
            _EggsAmount = value;
            
            if(_EggsAmount <= 0)
            {
                NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, true);
                _EggsLabel.text = "+" + _EggsAmount.ToString();
                
                // Example: with credits 0, keys 5 and eggs 3, the lookup counts only keys, so the
                // eggs go to slot 1.
                _EggsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
            }
        }
        
        get
        {
            return _EggsAmount;
        }
    }
    
    private int PowerupsAmount
    {
        set
        {
            _PowerupsAmount = value;
            
            if(_PowerupsAmount <= 0)
            {
                NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, true);
                _PowerupsLabel.text = "+" + _PowerupsAmount.ToString();
                
                _PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
            }
        }
        
        get
        {
            return _PowerupsAmount;
        }
    }
    
	private int ClubsAmount
	{
		set
		{
			// Only stores the value; no label is updated for clubs.
			_ClubsAmount = value;
		}
		
		get
		{
			return _ClubsAmount;
		}
	}
	
	public static void Show(string title="YOU HAVE EARNED", int creditsAmt=0, int keysAmt=0, int eggsAmt=0, 
								int powerupsAmt=0, int clubsAmt = 0, bool vipApplied = false, bool freeEgg = false)
	{
		Instance.DoShow(title, creditsAmt, keysAmt, eggsAmt, powerupsAmt, clubsAmt, vipApplied, freeEgg);
	}
		
    private void DoShow(string title="YOU HAVE EARNED", int creditsAmt=0, int keysAmt=0, int eggsAmt=0, int powerupsAmt=0, int clubsAmt = 0, bool vipApplied = false, bool freeEgg = false)
    {
        _MessageLabel.text = title;
        // Order matters: each slot lookup reads the amounts of earlier groups, so those groups
        // must already hold this showing's values.
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;
		ClubsAmount = clubsAmt;

        // Each notification shows only when its flag is set and the matching amount is above zero.
        NGUITools.SetActive(_VipNotification, vipApplied && CreditsAmount > 0);
        NGUITools.SetActive(_FreeEggNotification, freeEgg && EggsAmount > 0);

		EnableWindow();
    }
         
    /// <summary>
    /// Counts the groups ordered before defaultIndex (credits 0, keys 1, eggs 2, powerups 3) that
    /// have a positive amount. The result, from 0 to 3, is the slot index, so GroupPositions needs
    /// four entries.
    /// </summary>
    private int GetFirstUnoccupiedIndex(int defaultIndex)
    {
        int countOccupiedIndices = 0;
        
        if(CreditsAmount > 0 && 0 < defaultIndex)
        {
            countOccupiedIndices++;
        }
        
        if(KeysAmount > 0 && 1 < defaultIndex)
        {
            countOccupiedIndices++;
        }
        
        if(EggsAmount > 0 && 2 < defaultIndex)
        {
            countOccupiedIndices++;
        }
        
        if(PowerupsAmount > 0 && 3 < defaultIndex)
        {
            countOccupiedIndices++;
        }

        return countOccupiedIndices;
    }
    
    private void EnableWindow()
    {
        ConnectionlessPopupManager.EnableWindow<ItemsGrantedWindow>();
	}
    
    public void CollectButtonPressed()
    {
        // Only asks listeners to refresh player stats; it does not close the window.
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }
}
