/*
 * Extends UISavedLayout so the panel's clip rectangle and softness follow the orientation.
 * Reposition picks the portrait or landscape data and writes it into clipRange as center x, center
 * y, width and height. saveNow reads the values back in the same order.
 */
using System;
using UnityEngine;

public class UISavedLayoutPanel : UISavedLayout
{
	[Serializable]
	public class UISavedLayoutData 
	{
		public bool    saveNow = false;
		public Vector2 center = new Vector2(0.0f, 0.0f);
		public Vector2 size = new Vector2(0.0f, 0.0f);
		public Vector2 softness = new Vector2(0.0f, 0.0f);
	};

	private UISavedLayoutData     m_currentLayout;	
	public  UISavedLayoutData     portraitLayout;
	public  UISavedLayoutData     landscapeLayout;
	
	private UIPanel               m_panel;	
				
	protected override void Start ()
	{		
		m_panel = GetComponent <UIPanel>();
	}

	protected void Update ()
	{						
	}

	protected override void Reposition (UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (layout == UISavedLayoutType.Portrait)
		{
			m_currentLayout = portraitLayout;
		}
		else
		{
			m_currentLayout = landscapeLayout;
		}
	
		// The panel is looked up here as well, in case Reposition runs before Start has set it.
		if (m_panel == null)
		{
			m_panel = GetComponent <UIPanel>();
		}
	
		// For example, center (0, 50) and size (320, 480) give a clipRange of (0, 50, 320, 480).
		Vector4 range = new Vector4(m_currentLayout.center.x, m_currentLayout.center.y,m_currentLayout.size.x, m_currentLayout.size.y);
		m_panel.clipRange = range;
		
		m_panel.clipSoftness = m_currentLayout.softness;		
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		layout.center = new Vector2(m_panel.clipRange.x, m_panel.clipRange.y);
		layout.size = new Vector2(m_panel.clipRange.z, m_panel.clipRange.w);
		layout.softness = m_panel.clipSoftness;
	}		
}
