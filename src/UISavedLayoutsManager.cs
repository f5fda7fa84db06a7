/*
 * Decides between landscape and portrait from the screen size and tells the layouts about changes.
 * During play, Update calls CheckAspect every frame. When the screen size changes, ApplyAspect
 * sets the static currentLayoutType and RaiseOnLayoutChanged dispatches OnLayoutChangedEvent from
 * this GameObject. Outside play mode, a change of currentLayoutType compared with lastLayoutType
 * instead calls OnLayoutChanged directly on each UISavedLayout found. The public toggles and
 * SetLayout set the type and dispatch the event.
 */
using System;
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layouts Manager")]
[ExecuteInEditMode]
public class UISavedLayoutsManager : MonoBehaviour {
    
    private static UISavedLayoutsManager instance;
    
    public static UISavedLayoutType currentLayoutType = UISavedLayoutType.Landscape;
    
    private UISavedLayoutsManager(){
        
    }
    
    public static UISavedLayoutsManager Instance
    {
        get {
            if (instance == null){
                // The instance is found lazily among the loaded objects. During play, any object
                // whose Awake finds a different instance destroys itself.
                instance = FindObjectOfType(typeof(UISavedLayoutsManager)) as UISavedLayoutsManager;
            }
            if( instance == null  && !warnedOnce )
            {
                warnedOnce = true;
                
            }
            return instance;
        }
    }
 
    public const string OnLayoutChangedEvent = "RaiseLayoutChanged";
    
    private UISavedLayoutType lastLayoutType;
    private void Awake(){
        if (Application.isPlaying){
        DontDestroyOnLoad(this.gameObject);   
            if (Instance != this )
            {
                NGUITools.Destroy(this.gameObject);
            }
            transform.parent = null;
            name = name + " Instance";
        }
        
        this.numberOfLayouts = Enum.GetNames(typeof(UISavedLayoutType)).Length;
        // lastLayoutType starts at the next enum value, wrapping to Landscape past the last one,
        // so it differs from currentLayoutType and the first edit-mode check pushes the layout to
        // every UISavedLayout.
        lastLayoutType = currentLayoutType + 1;
        if ((int)lastLayoutType >= numberOfLayouts) lastLayoutType = UISavedLayoutType.Landscape;
    }
    private int numberOfLayouts;
    
    private void Start()
    {
        CheckAspect();    
    }
    
    
    private int lastScreenSizeX;
    private int lastScreenSizeY;
    
    private static bool warnedOnce = false;
    
    private void ApplyAspect ()
    {
        lastScreenSizeX = Screen.width;
        lastScreenSizeY = Screen.height;
        if (Application.isPlaying){
        }
        
        if (Screen.width >= Screen.height) {
            {
                currentLayoutType = UISavedLayoutType.Landscape;
                if (Application.isPlaying){
                    
                }
            }
        }
        else if (Screen.height > Screen.width ) 
        {
            {
                currentLayoutType = UISavedLayoutType.Portrait;
                if (Application.isPlaying){
                }
            }
        }
    }
    
    private void CheckAspect()
    {
        if (Application.isPlaying)
        {
            // The size fields start at 0, so the first check during play, from Start, always
            // applies the aspect and raises the event.
            if (lastScreenSizeX != Screen.width || lastScreenSizeY != Screen.height )
            {
                this.ApplyAspect();
                this.RaiseOnLayoutChanged();
            }
        }
        else
        {
            if (lastLayoutType != currentLayoutType) 
            {
                this.UpdateLayoutInEditor();
            }
        }
    }
    
    private void Update(){
        this.CheckAspect();
    }
    
    private void UpdateLayoutInEditor()
    {
        // The type is recorded first, so later checks in the same state do not notify the layouts
        // again.
        lastLayoutType = currentLayoutType;
        UISavedLayout[] savedLayoutArray = FindObjectsOfType(typeof(UISavedLayout)) as UISavedLayout[];

        foreach(UISavedLayout layout in savedLayoutArray)
        {
            layout.OnLayoutChanged();
        }
    }
    
    private void RaiseOnLayoutChanged()
    {
        EventExtension.DispatchEvent(this.gameObject, OnLayoutChangedEvent);
    }
    
    public void ToggleLayouts()
    {
        // Steps to the next enum value and wraps to Landscape at numberOfLayouts, which Awake
        // sets. During play, the chosen layout stays until the screen size next changes and
        // CheckAspect overwrites it.
        currentLayoutType = currentLayoutType + 1;
        if ((int)currentLayoutType >= numberOfLayouts) currentLayoutType = UISavedLayoutType.Landscape;
        RaiseOnLayoutChanged();
    }
    
    public void ToggleLayouts(UISavedLayoutType layout)
    {
        currentLayoutType = layout;
        RaiseOnLayoutChanged();
    }
    
    public void SetLayout(UISavedLayoutType in_currentLayoutType)
    {
        currentLayoutType = in_currentLayoutType;
        RaiseOnLayoutChanged();
    }
    
    private void OnApplicationQuit()
    {
        // When quitting in the editor, the cached instance is dropped and the current layout is
        // pushed to all layouts directly.
        if (Application.isEditor)
        {
            instance = null;
            this.UpdateLayoutInEditor();
        }
    }
}
