/*
 * Switches between pages. Each tab button shows its own page and hides the rest, and the first
 * Image on or under the tab gets tabOn or tabOff. Start wires the buttons and opens page 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabbedPages : MonoBehaviour
{
	public Sprite tabOn;
	public Sprite tabOff;

	[System.Serializable]
	public struct Page
	{
		public Button tab;
		public GameObject page;
	}

	public List<Page> pages;


	private void Start()
	{
		foreach ( var pg in pages.Enumerated() )
		{
			pg.item.tab.onClick.AddListener(()=> SelectTab(pg.index));
		}
		SelectTab(0);
	}


	void SelectTab( int num )
	{
		foreach(var page in pages.Enumerated())
		{
			var ison = page.index == num;
			page.item.tab.GetComponentInChildren<Image>().sprite = ison ? tabOn : tabOff;
			page.item.page.SetActive( ison );	
		}
	}
}
