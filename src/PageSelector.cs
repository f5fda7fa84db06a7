/*
 * Shows one page from pages and checks its matching toggle, numbering pages from 1; SelectPage1 to
 * SelectPage4 are parameterless entry points.
 */
using UnityEngine;

public class PageSelector : MonoBehaviour {
	int currentPage = 0;
	public GameObject[]	pages;
	public UICheckbox[] pageButtons;

	// Use this for initialization
	public void Start ()
	{
		// Page 1 is shown at start.
		SelectPage(1);
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}

	/// <summary>
	/// Page numbers are 1 based and 0 is ignored; SelectPage(2) checks pageButtons[1], activates
	/// pages[1] and deactivates every other page.
	/// </summary>
	public void SelectPage(int pg)
	{
		if(currentPage == pg) return;
		if(pg == 0) return;

		pageButtons[pg-1].isChecked = true; // force check

		for(int i = 0; i < pages.Length; i++)
		{
			if(i == (pg-1))
				NGUITools.SetActive(pages[i], true);
			else
				NGUITools.SetActive(pages[i], false);
		}
	}

	public void SelectPage1()
	{
		SelectPage(1);
	}

	public void SelectPage2()
	{
		SelectPage(2);
	}

	public void SelectPage3()
	{
		SelectPage(3);
	}

	public void SelectPage4()
	{
		SelectPage(4);
	}
}
