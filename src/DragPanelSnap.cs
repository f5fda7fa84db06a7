/*
 * Snaps a horizontally dragged panel to fixed-width pages. On release, OnPress rounds the panel's
 * x position to the nearest page, clamps it to minPage..maxPage, adds snapOffset and springs the
 * panel there. Start springs it to defaultPage instead.
 */
using UnityEngine;

public class DragPanelSnap : MonoBehaviour {
	public UIDraggablePanel dragPanel;
	private int page;
	public int snapSize = 320;
	public int minPage = 2;
	public int maxPage = 6;
	public float snapMomentum = 25f;
	public int snapOffset = 0;
	public int defaultPage = 1;
	
	// Use this for initialization
	public void Start () {
		if (!dragPanel) dragPanel = GetComponent<UIDraggablePanel>();
		OnPress(false);
		Vector3 v = dragPanel.transform.localPosition;
		v.x = getPageCoords(defaultPage);
		SpringPanel.Begin(dragPanel.gameObject, v, snapMomentum);
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnPress(bool isPressed) {
		if(!isPressed && dragPanel!=null) {
			Vector3 v = dragPanel.transform.localPosition;
			v.x = getPage(v.x) + snapOffset;
			SpringPanel sp = SpringPanel.Begin(dragPanel.gameObject, v, snapMomentum);
		}
	}
	
	public int getPage(float pos) {
		// Pages sit at negative multiples of snapSize. For example, x = -700 with snapSize 320
		// gives -2.1875, which rounds to -2 and is negated to page 2.
		int pg = (int)-Mathf.Round(pos/snapSize);
		pg = Mathf.Clamp(pg, minPage, maxPage);
		// Returns an x coordinate, not a page index: page 2 with snapSize 320 yields -640.
		return pg*-snapSize;
	}
	
	public int getPageCoords(int pg) {
		// Unlike getPage this does not clamp, so defaultPage is used exactly as given.
		return (pg*-snapSize)+snapOffset;
	}
	
}
