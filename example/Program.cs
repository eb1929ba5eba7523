// The host's part: the objects the game's scenes would hold, frames, and the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Creates a new object named after T unless a name is given, puts it under the parent's
	/// transform, or at the root when the parent is null or destroyed, and adds T. Under a Scene()
	/// root, which is inactive, the component gets Awake and OnEnable only at Load, so fields set
	/// after Add are in place first.
	/// </summary>
	public static T Add<T>(Component parent, string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.transform.parent = parent ? parent.transform : null;
		return go.AddComponent<T>();
	}

	// A scene's root, inactive until Load.
	public static Transform Scene()
	{
		var root = new GameObject("Scene");
		root.SetActive(false);
		return root.transform;
	}

	public static void Load(Transform scene) => scene.gameObject.SetActive(true);

	public static void Frames(int count) { for (var i = 0; i < count; i++) Engine.Frame(); }

	// A swipe around the roulette, degrees counterclockwise.
	public static void Swipe(float degrees)
	{
		// The pointer goes down 200 pixels right of the roulette's screen center and is released
		// 200 pixels out at the given angle; for -90 the release is at center + (0, -200). Two
		// frames run before the press, three while it is held and one after release.
		var center = Camera.main.WorldToScreenPoint(MonoBehaviourSingleton<Roulette>.Instance.transform.position);
		Frames(2);
		(Input.mousePosition, Input.mouseHeld) = (center + new Vector3(200, 0), true);
		Frames(3);
		(Input.mousePosition, Input.mouseHeld) = (center + new Vector3(200 * MathF.Cos(degrees * MathF.PI / 180), 200 * MathF.Sin(degrees * MathF.PI / 180)), false);
		Engine.Frame();
	}

	public static void Tap(Component target)
	{
		// Sends OnMouseDown to every component on the target's object, as a click on it would,
		// then runs one frame.
		target.gameObject.SendMessage("OnMouseDown");
		Engine.Frame();
	}

	public static void Click(Button button)
	{
		button.OnPointerClick(null);
		Engine.Frame();
	}
}

public class Board
{
	public GameController game;
	public List<FieldCell> cells = new();
	public List<ControlledPlayer> players = new();

	public static T Card<T>(string name, int money = 0) where T : BaseCard, new()
	{
		var card = ScriptableObject.CreateInstance<T>();
		(card.name, card.moneyOnPickup) = (name, money);
		return card;
	}

	static HouseCard House(string name, int price)
	{
		// The price is paid on pickup; the withdraw value is a third higher with integer division,
		// so 30000 gives 40000 and 60000 gives 80000.
		var house = Card<HouseCard>(name, -price);
		house.constantMoneyOnWithdraw = price * 4 / 3;
		return house;
	}

	static JobCard Job(string name, int salary)
	{
		var job = Card<JobCard>(name);
		(job.salary, job.taxes) = (salary, salary / 5);
		return job;
	}

	/// <summary>
	/// Counts only active card clones under the template's parent, since the inactive template is
	/// skipped; clones passed to Destroy stay counted until that frame's destroys run.
	/// </summary>
	public List<CardVisuals> Shown() => game.cardTemplate.transform.parent.GetComponentsInChildren<CardVisuals>().ToList();

	FieldCell Cell(params BaseCard[] cards)
	{
		var cell = Host.Add<FieldCell>(game.transform.parent, "Cell" + cells.Count);
		cell.transform.position = new Vector3(cells.Count, 0);
		// DefaultIfEmpty turns no cards into a list holding one null, so Cell() gives [null];
		// BasePlayer.Choose skips null cards, so such a cell offers nothing to choose.
		cell.nextCells[0].cards = cards.DefaultIfEmpty().ToList();
		// Every option of the previous cell now leads here; the first cell has no previous one,
		// and the last cell is linked to nothing here.
		cells.LastOrDefault()?.nextCells.ForEach(x => x.nxtCell = cell);
		cells.Add(cell);
		return cell;
	}

	public static Board Build()
	{
		var scene = Host.Scene();
		var board = new Board { game = Host.Add<GameController>(scene) };
		Host.Add<Camera>(scene);
		Host.Add<Roulette>(scene).transform.position = new Vector3(0, 5);
		Host.Add<SoundController>(scene).clips = "evt money fine kids".Split().Select(x => new AudioClip { name = x }).ToList();
		// The template is a CardVisuals, which requires a Collider, under a ScrollRect named
		// Cards; BasePlayer.Show clones it under that same parent.
		var card = board.game.cardTemplate = Host.Add<CardVisuals>(Host.Add<ScrollRect>(scene, "Cards"));
		(card.title, card.money) = (Host.Add<Text>(card), Host.Add<Text>(card));
		card.gameObject.SetActive(false);
		board.game.pososJobs = new() { Job("Clerk", 5000), Job("Driver", 4000), Job("Cook", 3000) };
		board.game.collegeJobs = new() { Job("Doctor", 9000) };
		var more = Card<SelectMoreCard>("Lottery");
		// Fills the lottery card's private m_nextCells by reflection with one option offering Win
		// and Shares.
		typeof(SelectMoreCard).GetField("m_nextCells", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(more, new FieldCell.FieldCellOption { cards = new() { Card<PaydayCard>("Win"), Card<HeldCard>("Shares", -10000) } });
		// Eleven cells, 0 to 10: cell 0 is empty, cells 1, 6 and 10 have forceStop, which ends a
		// move on reaching them, and cell 9 has additionalMove, which gives another spin when a
		// move ends there.
		board.Cell();
		board.Cell(Card<JobChangeCard>("Career")).forceStop = true;
		board.Cell(Card<PaydayCard>("Payday"));
		board.Cell(Card<TaxesCard>("Taxes"));
		board.Cell(House("Flat", 30000), House("Villa", 60000));
		board.Cell(Card<KidCard>("Kid", -5000));
		board.Cell(Card<WeddingCard>("Wedding")).forceStop = true;
		board.Cell(Card<HeldCard>("Art", -20000));
		board.Cell(more);
		board.Cell().additionalMove = true;
		board.Cell(Card<FinishCard>("Finish")).forceStop = true;
		for (var i = 1; i < 3; i++)
		{
			// Two players, Player1 and Player2, each starting on cell 0 with 50000.
			var player = Host.Add<ControlledPlayer>(scene, "Player" + i);
			(player.rouletteText, player.cell) = (Host.Add<Text>(player), board.cells[0]);
			player.PlayerMoney.Value = 50000;
			board.players.Add(player);
		}
		board.game.players = board.players.Cast<BasePlayer>().ToList();
		Host.Load(scene);
		return board;
	}

	// Taps a shown card, else swipes, until every player has finished.
	public void Play(System.Random random)
	{
		// Ends only when every player has a finishedWith card; each pass taps a random shown card,
		// or, with none shown, swipes between -40 and -169 degrees, since Next's upper bound is
		// exclusive.
		while (players.Any(x => !x.finishedWith))
		{
			var shown = Shown();
			if (shown.Count == 0) Host.Swipe(-random.Next(40, 170));
			else Host.Tap(shown[random.Next(shown.Count)]);
		}
	}
}

public class Garage
{
	public ShopWithItems vehicles, boosters;
	public CharacteristicsShop characteristics;
	public TabbedPages tabs;
	public int noMoney;

	// The game's first scene, which loads the cloud data.
	public static void Boot()
	{
		var scene = Host.Scene();
		Host.Add<GBNHZinit>(scene);
		Host.Add<LANRIDORGameConfig>(scene);
		Host.Load(scene);
	}

	public static Garage Open()
	{
		// Start runs only at the first Engine.Frame after Load, so any Start methods in the boot
		// scene have run before the garage is built.
		Boot();
		Host.Frames(2);
		var garage = Build();
		Host.Frames(2);
		return garage;
	}

	public static Garage Build()
	{
		var scene = Host.Scene();
		var garage = new Garage { tabs = Host.Add<TabbedPages>(scene) };
		garage.vehicles = garage.Shop<VehicleShopWithCloudItems>(scene, Item("Hatchback", 0), Item("Jeep", 500), Item("Truck", 5000));
		(garage.vehicles.playerPrefsLastSelected, garage.vehicles.playerPrefsPrefix) = ("vehicleselected", "vehicle");
		var boosters = garage.Shop<ShopWithItemsCloudPrices>(scene, Item("Nitro", 0, 2), Item("Shield", 0, 1), Item("Magnet", 0, 1));
		(boosters.isConsumableShop, boosters.rowNameInTable, garage.boosters) = (true, "boosterPrices", boosters);
		var shop = garage.characteristics = Host.Add<CharacteristicsShop>(scene);
		shop.onNomoney.AddListener(() => garage.noMoney++);
		var panels = "damage structure acceleration mobility".Split().Select(x =>
		{
			// Each panel is named after its characteristic; damage, for example, keeps its level
			// under damage plus the selected vehicle's index, which is damage1 for vehicle 1, and
			// its prices under the damagePrices row.
			var panel = Host.Add<Characteristic>(shop, x);
			(panel.playerPrefsPrefix, panel.rowNameInTable) = (x, x + "Prices");
			(panel.stepper, panel.upgradeBtn, panel.costTxt) = (Host.Add<StepperProgress>(panel), Host.Add<Button>(panel), Host.Add<Text>(panel));
			panel.stepper.maxSteps = 3;
			Host.Add<Image>(panel.stepper);
			return panel;
		}).ToArray();
		(shop.damageCh, shop.structureCh, shop.accelerationCh, shop.mobilityCh) = (panels[0], panels[1], panels[2], panels[3]);
		garage.tabs.pages = new Component[] { garage.vehicles, shop }.Select(x => new TabbedPages.Page { tab = Host.Add<Button>(scene), page = x.gameObject }).ToList();
		garage.tabs.pages.ForEach(x => x.tab.gameObject.AddComponent<Image>());
		Host.Add<AnimatedAppear>(scene).appearType = AnimatedAppear.AppearType.popUp;
		Host.Load(scene);
		return garage;
	}

	// With a max, a consumable: onBuy raises its count.
	static ShopWithItems.ItemInShop Item(string name, int cost, int max = 0)
	{
		var item = new ShopWithItems.ItemInShop { name = name, cost = cost, playerPrefsName = name, max = max, onBuy = new UnityEvent() };
		// Each buy adds one to the PlayerPrefs count under the item's name, which reads 0 when
		// unset, so two buys take Nitro from 0 to 2.
		if (max > 0) item.onBuy.AddListener(() => PlayerPrefs.SetInt(name, PlayerPrefs.GetInt(name) + 1));
		return item;
	}

	T Shop<T>(Transform scene, params ShopWithItems.ItemInShop[] items) where T : ShopWithItems
	{
		// Builds one ShopItem, with its texts, preview image, coin object and button, under a
		// ScrollRect named after the shop type, then adds the shop to that same object with the
		// ScrollRect as its items' parent.
		var content = Host.Add<ScrollRect>(scene, typeof(T).Name);
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 200);
		var item = Host.Add<ShopItem>(content);
		item.gameObject.AddComponent<Outline>();
		(item.titleTxt, item.descriptionTxt, item.costTxt, item.selectTxt) = (Host.Add<Text>(item), Host.Add<Text>(item), Host.Add<Text>(item), Host.Add<Text>(item));
		(item.previewImg, item.coinObject, item.btn) = (Host.Add<Image>(item), new GameObject(), item.gameObject.AddComponent<Button>());
		var shop = content.gameObject.AddComponent<T>();
		(shop.shopItemsParent, shop.items) = (content.transform, items.ToList());
		shop.onNomoney.AddListener(() => noMoney++);
		return shop;
	}

	/// <summary>
	/// Gives the index-th ShopItem, in child order, among the shop's active children; an index past
	/// the end throws.
	/// </summary>
	public ShopItem Item(ShopWithItems shop, int index) => shop.GetComponentsInChildren<ShopItem>()[index];
}

public static class Program
{
	public static void Main()
	{
		// A fixed seed, so repeated runs make the same random taps and swipes.
		Board.Build().Play(new System.Random(7));
		Engine.Quit();

		PlayerPrefs.SetInt("money", 1000);
		var garage = Garage.Open();
		void Click(string what, Button button)
		{
			Host.Click(button);
			var prefs = "vehicleselected damage1 Nitro".Split().Select(x => $"{x} {PlayerPrefs.GetInt(x)}");
			Console.WriteLine($"{what}: coins {Money.Current}, no money {garage.noMoney}, {string.Join(", ", prefs)}");
		}
		// The truck is listed at 5000 against 1000 coins; the jeep at 500.
		Click("truck", garage.Item(garage.vehicles, 2).btn);
		Click("jeep", garage.Item(garage.vehicles, 1).btn);
		Click("characteristics tab", garage.tabs.pages[1].tab);
		Click("damage upgrade", garage.characteristics.damageCh.upgradeBtn);
		// Nitro is built with max 2, so the third click goes past it.
		for (var i = 0; i < 3; i++) Click("nitro", garage.Item(garage.boosters, 0).btn);
		Console.WriteLine($"nitro button on: {garage.Item(garage.boosters, 0).btn.interactable}, booster prices {string.Join(",", garage.boosters.items.Select(x => x.cost))}");
	}
}
