/*
 * Runs an item shop built from UI cards. ShopWithItems clones one template ShopItem per configured
 * item and wires each card's button. It keeps ownership flags, the last selection and consumable
 * counts in PlayerPrefs. ShopItem shows a card's text, price and state, and plays a scale-in that
 * is staggered by the card's position and the scroll offset. Buying subtracts the cost from
 * Money.Current and invokes the item's onBuy event; for paid items it also posts an analytics
 * string and calls GBNHZshow. The cloud-price subclass waits for GBNHZinit to load, replaces each
 * cost from a JSON list, then runs the normal setup.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;


public class ShopItem : MonoBehaviour
{
	public Text titleTxt;
	public Text descriptionTxt;
	public Text costTxt;
	public Text selectTxt;
	public Image previewImg;
	public GameObject coinObject;
	public UnityEngine.UI.Button btn;

	public enum ItemState
	{
		notBought,
		bought,
		selected
	}
	private ItemState _state;

	/// <summary>
	/// Setting the state only changes visibility and the Outline: a price with a coin when not
	/// bought, a "Select" label when bought, and "Selected" plus the outline when selected.
	/// </summary>
	public ItemState State
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
			var outline = GetComponent<Outline>();
			switch (value)
			{
				case ItemState.notBought:
					coinObject.SetActive(true);
					costTxt.gameObject.SetActive(true);
					selectTxt.gameObject.SetActive(false);
					outline.enabled = false;
					break;
				case ItemState.bought:
					coinObject.SetActive(false);
					costTxt.gameObject.SetActive(false);
					selectTxt.gameObject.SetActive(true);
					outline.enabled = false;
					selectTxt.text = "Select";
					break;
				case ItemState.selected:
					coinObject.SetActive(false);
					costTxt.gameObject.SetActive(false);
					selectTxt.gameObject.SetActive(true);
					outline.enabled = true;
					selectTxt.text = "Selected";
					break;
			}
		}
	}

	public void Apply(ShopWithItems.ItemInShop item)
	{
		titleTxt.text = item.name;
		descriptionTxt.text = item.description;
		costTxt.text = item.cost != 0 ? item.cost.ToString() : "Free";
		// The Sprite converts to bool, so the preview is hidden when no sprite is set.
		previewImg.gameObject.SetActive(item.sprite);
		previewImg.sprite = item.sprite;
	}
	
	public void Apply( ShopWithItems.ItemInShop item, float maxdelay )
	{
		Apply( item );
		
		this.OnEnableAsObservable()
		    .StartWith(Unit.Default)
		    .Do( _ =>
		    {
			    // Stops any running scale tween before shrinking, so re-enabling mid-animation
			    // restarts cleanly.
			    transform.DOKill();
			    transform.localScale = Vector3.one * 0.5f;
		    } )
		    .DelayFrame(1)
		    .Subscribe( _ =>
		    {
			    var sr = GetComponentInParent<ScrollRect>();
			    var w = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
			    var lx = transform.GetComponent<RectTransform>().anchoredPosition.x / w;
			    print(lx);
			    // Cards further right start later, and scrolling right pulls them earlier.
			    // Example: x 600 in a parent 1200 wide gives lx 0.5; with maxdelay 1.8 and scroll
			    // 0.2, delay is 0.9 − 0.324 = 0.576 s. Negative values start at once.
			    var delay = lx * maxdelay - sr.horizontalNormalizedPosition * maxdelay * 0.9f;
			    if ( delay < 0 )
			    {
				    delay = 0;
			    }
			    DOTween.Sequence()
			           .AppendInterval(delay)
			           .Append(transform.DOScale(1f, 0.6f)
			           .SetEase(Ease.OutBack));
		    } )
		    .AddTo(this);
	}
}


[System.Serializable]
public class ShopCallback : UnityEvent<int>
{
}

public class ShopWithItems : MonoBehaviour
{
	[System.Serializable]
	public struct ItemInShop
	{
		public string name;
		public string description;
		public Sprite sprite;
		public int cost;
		[Header("For consumables only")]
		public string playerPrefsName;
		public int max;
		public UnityEvent onBuy;
	}	
	public bool isConsumableShop = false;
	public Transform shopItemsParent;
	public string playerPrefsLastSelected;
	public string playerPrefsPrefix;
	public List<ItemInShop> items;
	public bool autoBuyFree = true;
	List<ShopItem> shopItems;
	public UnityEvent onNomoney;
	public ShopCallback onSelectItem;
	public string flurryPrefix = "Buy REPLACE_ME";
	public string gbnhzshowOnBuy = "buyitem";

	protected virtual void Awake()
	{
		var source = shopItemsParent.GetComponentInChildren<ShopItem>();
		// Without a template card or any items, setup stops and shopItems stays null.
		if ( !source || items.Count < 1 )
		{
			return;
		}

		// The existing child is reused as the first card, so card i always matches items[i].
		shopItems = new List<ShopItem>() {source};
		for ( var i = 1; i < items.Count; i++ )
		{
			var item = Instantiate( source.gameObject, shopItemsParent ).GetComponent<ShopItem>();
			shopItems.Add(item);
		}

		var lastSelected = PlayerPrefs.GetInt(playerPrefsLastSelected, -1);
		for ( var i = 0; i < shopItems.Count; i++ )
		{
			shopItems[i].Apply(items[i], 1.8f);
			if ( autoBuyFree )
			{
				// Auto-buying only happens when no selection is saved, and lastSelected becomes
				// that index, so only the first free item is bought and selected.
				if ( items[i].cost < 1 && lastSelected < 0 )
				{
					Buy(i);
					if ( lastSelected < 0 )
					{
						lastSelected = i;
					}
				}
			}
			var I = i;
			shopItems[i].btn.onClick.AddListener(() =>
			{
				// Unowned items and every consumable go through Buy first. A failed buy stops
				// there, and consumables never become selected. Owned non-consumables are selected
				// directly.
				if ( Bought(I) < 1 || isConsumableShop )
				{
					var ok = Buy(I);
					if ( !ok ) return;
					if ( isConsumableShop ) return; // prevent auto Select for consumables (for example, buy many boosters)
				}
				Select(I);
			});
		}
		// With −1, no card is selected and nothing is saved.
		Select(lastSelected);
		
		// ObserveEveryValueChanged polls Money.Current each frame, so any coin change or re-enable
		// redraws the cards.
		Observable.Merge(this.ObserveEveryValueChanged(_ => Money.Current).AsUnitObservable(), this.OnEnableAsObservable())
		          .Subscribe(_ => RefreshView())
		          .AddTo(this);
	}

	int Bought(int num)
	{
		return PlayerPrefs.GetInt( playerPrefsPrefix+num, 0 );
	}

	protected virtual bool Buy( int num )
	{
		// Checked before the consumable limit, so a player short of coins gets onNomoney even when
		// the item is maxed out.
		if ( Money.Current < items[num].cost )
		{
			onNomoney.Invoke();
			return false;
		}

		if ( isConsumableShop )
		{
			if ( PlayerPrefs.GetInt(items[num].playerPrefsName, 0) >= items[num].max )
			{
				return false;
			}
		}
		// Coins are taken before onBuy runs. Only non-consumables get the permanent owned flag
		// under playerPrefsPrefix plus the index.
		Money.Current -= items[num].cost;

		items[num].onBuy.Invoke();
		if ( !isConsumableShop )
		{
			PlayerPrefs.SetInt( playerPrefsPrefix+num, 1 );
		}
		
		// Free items post no analytics event and show nothing.
		if ( items[num].cost > 0 )
		{
			LANRIDORFlurry.Instance.pSetEventStr( flurryPrefix + " " + items[num].name );
		}

		if ( items[num].cost > 0 && gbnhzshowOnBuy != string.Empty )
		{
			GBNHZshow.Instance.Show(gbnhzshowOnBuy);
		}
		return true;
	}

	void Select( int num )
	{
		for ( int i = 0; i < shopItems.Count; i++ )
		{
			if ( !isConsumableShop )
			{
				// In a normal shop, num is selected, other owned items are bought, and the rest
				// are notBought. In a consumable shop every card stays notBought.
				shopItems[i].State = i == num ? ShopItem.ItemState.selected : Bought(i) > 0 ? ShopItem.ItemState.bought : ShopItem.ItemState.notBought;
			}
			else
			{
				shopItems[i].State = ShopItem.ItemState.notBought;
			}
		}

		if ( num >= 0 )
		{
			onSelectItem.Invoke(num);
			PlayerPrefs.SetInt(playerPrefsLastSelected, num);
		}

		RefreshView();
	}

	public void RefreshView()
	{
		// Re-applies each item's base text and then, for consumables, shows "count/max" in place
		// of the description.
		foreach ( var pair in shopItems.Enumerated() )
		{
			var item = pair.item;
			var index = pair.index;
			item.Apply(items[index]);
			if ( isConsumableShop )
			{
				item.descriptionTxt.text = $"{PlayerPrefs.GetInt(items[index].playerPrefsName)}/{items[index].max}";
				// Off at the limit, on again once the count drops.
				item.btn.interactable = PlayerPrefs.GetInt(items[index].playerPrefsName) < items[index].max;
			}
		}	
	}
}


[System.Serializable]
public class PricesArr
{
	public List<int> prices;
}


public class ShopWithItemsCloudPrices : ShopWithItems
{
	public string rowNameInTable;
	PricesArr prices;
	

	/// <summary>
	/// base.Awake runs only after loading, so the cards are not built until the config has arrived.
	/// </summary>
	protected override void Awake()
	{
		GBNHZinitObservableBridge.OnLoadAsObservable()
		                         .Subscribe(_ =>
		                         {
			                         prices = JsonUtility.FromJson<PricesArr>(LANRIDORGameConfig.Get(rowNameInTable));
			                         items = items.Enumerated().Select(itm =>
			                         {
				                         // Indices beyond the list reuse the last price; for
				                         // example, with 3 prices, item 5 costs prices[2].
				                         var curPrice = prices.prices[Mathf.Clamp(itm.index, 0, prices.prices.Count-1)];
				                         var i = itm.item;
				                         // ItemInShop is a struct, so the modified copy is
				                         // returned and the list is rebuilt.
				                         i.cost = curPrice;
				                         return i;
			                         }).ToList();
			                         base.Awake();
		                         })
		                         .AddTo(this);
	}
}
