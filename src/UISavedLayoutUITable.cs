/*
 * Whenever the saved layout repositions, copies columns, direction and padding from the portrait
 * or landscape data into the sibling UITable. If repositionOnLayoutChange is set, it also makes
 * the table lay itself out again.
 */
using UnityEngine;

[RequireComponent(typeof(UITable))]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UITable")]
[ExecuteInEditMode]

public class UISavedLayoutUITable : UISavedLayout 
{
    
    private UISavedLayoutUITableData currentLayoutData;
    
    public UISavedLayoutUITableData portraitLayoutData;
    public UISavedLayoutUITableData landscapeLayoutData;
    
    public bool repositionOnLayoutChange;
    
    private UITable table;
       
    protected override void Awake(){
        
        base.Awake();
        table = this.GetComponent<UITable>();
    }
    
    protected override void Reposition(UISavedLayoutType layout){
        
        base.Reposition(layout);
        
        // Only Portrait picks the portrait data, and every other layout value uses the landscape
        // data.
        if (layout == UISavedLayoutType.Portrait){
            
            this.currentLayoutData = this.portraitLayoutData;
        
        }
        else
        {
            this.currentLayoutData = this.landscapeLayoutData;
        }
        
        // The table is fetched again if Reposition runs while the reference from Awake is still
        // null.
        if (this.table == null )
        {
            this.table = this.GetComponent<UITable>();
        }
        
        table.columns = currentLayoutData.columns;
        table.direction = currentLayoutData.direction;
        table.padding = currentLayoutData.padding;
        
        // Without this flag, the new settings take effect only the next time the table repositions
        // for another reason.
        if (repositionOnLayoutChange) this.table.Reposition();
    }
    
    /// <summary>
    /// This class is serializable, so each orientation's values can be edited and saved on the
    /// component.
    /// </summary>
    [System.Serializable]
    public class UISavedLayoutUITableData{
        public int columns;
        public UITable.Direction direction;
        public Vector2 padding = Vector2.zero;
    }
}
