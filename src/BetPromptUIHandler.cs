using UnityEngine;

public class BetPromptUIHandler : MonoBehaviour {
    public GameObject[] go;
    public GameObject BetPanelInstance;

    private bool hasTouchedChildObjects;

    private GameObject BetButtonGO;
    private BetDisplayMode displayMode;

    /*so the App doesnt go crazy when it wants to refresh UI while destroying it */
    bool destroying = false;


    private Component[] colorThemeComponents = new Component[0];
    private Component[] betPanelColorThemeComp = new Component[0];
    private int MonolithLayer = 20;
    private int NGUILayer = 16;

	void Start () 
    {
        GetClonedBetButton();
        colorThemeComponents = GetComponentsInChildren<SetColorFromMachineTheme>();
        displayMode = GetComponent<BetDisplayMode>();
	}

    private void OnEnable()
    {
        destroying = false;
        /* Colors refresh for the button skeleton */
        RefreshColorTheme();
        EnableBetPanelClone();
        if (BetButtonGO)
        {
            NGUITools.SetLayer(BetButtonGO, MonolithLayer);
        }
    }

    /* This has to be here because Mobile's buggs. 
     * As on SlotMachine for the other free spin OK dialog. 
     * The first tap did nothing!*/

    private void Update()
    {
        if (destroying) { return;  }
        ProcessInputMobile();
    }

    private void ProcessInputMobile()
    {
        if (Input.touchCount > 0)
        {
            hasTouchedChildObjects = false;
            GameObject touchedObj = UICamera.hoveredObject;
            foreach (GameObject obj in go)
            {
                if (obj != null && go != null)
                {
                    if (touchedObj == obj)
                    {
                        hasTouchedChildObjects = true;
                    }
                }
            }

            if (!hasTouchedChildObjects)
            {
                destroying = true;
                DestroyBetPanelClone();
                ClosePrompt();
            }
        }
    }

    public void ClosePrompt()
    {
        SetLayerForBetBtn();
        
        NGUITools.SetActive(gameObject, false);
    }

    public void DestroyBetPanelClone()
    {
        NGUITools.SetActive(BetPanelInstance, false);
    }

    private void EnableBetPanelClone()
    {
        if (BetPanelInstance)
        {
            NGUITools.SetActive(BetPanelInstance, true);
            foreach (SetColorFromMachineTheme comp in betPanelColorThemeComp)
            {
                comp.SetColor();
            }
        }
    }


    /* This has to be here because weird scope and access. 
     * Parent/child doesnt work here. So this is a quick fix
     * to easen the pain. 
     */
    private void GetClonedBetButton()
    {
        BetButtonGO = GameObject.FindGameObjectWithTag("BetButton");
        NGUITools.AddChild(BetPanelInstance, BetButtonGO);
        betPanelColorThemeComp = BetPanelInstance.GetComponentsInChildren<SetColorFromMachineTheme>();
        NGUITools.SetLayer(BetButtonGO, MonolithLayer);
    }

    private void SetLayerForBetBtn()
    {
        if (BetButtonGO){
            RecursiveSetLayer(BetButtonGO.transform);
        }else{
            BetButtonGO = GameObject.FindGameObjectWithTag("BetButton");
            RecursiveSetLayer(BetButtonGO.transform);
        }
   }

    private void RecursiveSetLayer(Transform root)
    {
        root.gameObject.layer = NGUILayer;
        foreach (Transform child in root)
        {
            RecursiveSetLayer(child);
        }
    }

    private void RefreshColorTheme()
    {
        foreach (SetColorFromMachineTheme comp in colorThemeComponents)
        {
            comp.SetColor();
        }
    }
}
