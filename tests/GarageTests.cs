/*
 * Tests the garage shop, starting each test with 1000 money in PlayerPrefs and console output
 * captured in a log. Tests open or build a garage and click its buttons through Host. They then
 * read the results from Money.Current, PlayerPrefs keys and item texts, and read the analytics and
 * ad lines from the log.
 */
using System;
using System.IO;
using System.Linq;
using UniRx;
using UnityEngine;
using Xunit;

public class GarageTests : World
{
	readonly StringWriter log = new();

	public GarageTests()
	{
		Console.SetOut(log);
		PlayerPrefs.SetInt("money", 1000);
	}

	static int Pref(string key) => PlayerPrefs.GetInt(key);

	[Fact]
	public void BuyingSelectsAndChargesAPaidItem()
	{
		var garage = Garage.Open();
		Host.Click(garage.Item(garage.vehicles, 1).btn);
		// The Jeep costs 500: money drops from 1000 to 500, vehicle1 marks it owned and
		// vehicleselected points to it.
		Assert.Equal((500, 1, 1, "Select", "Selected"), (Money.Current, Pref("vehicle1"), Pref("vehicleselected"), garage.Item(garage.vehicles, 0).selectTxt.text, garage.Item(garage.vehicles, 1).selectTxt.text));
		Assert.Contains("analytics: Buy REPLACE_ME Jeep\nad: buyitem", log.ToString());
	}

	[Fact]
	public void NoMoneyBuysNothing()
	{
		var garage = Garage.Open();
		Host.Click(garage.Item(garage.vehicles, 2).btn);
		Assert.Equal((1, 1000, 0, 0), (garage.noMoney, Money.Current, Pref("vehicle2"), Pref("vehicleselected")));
	}

	[Fact]
	public void ConsumableIsBoughtUpToItsMaxThenItsButtonIsOff()
	{
		var garage = Garage.Open();
		var nitro = garage.Item(garage.boosters, 0);
		for (var i = 0; i < 3; i++) Host.Click(nitro.btn);
		// The third click buys nothing: two Nitros at 100 each leave 800, and the max of 2 shows
		// as 2/2.
		Assert.Equal((2, 800, "2/2", false), (Pref("Nitro"), Money.Current, nitro.descriptionTxt.text, nitro.btn.interactable));
	}

	[Fact]
	public void FreeItemIsBoughtOnFirstLaunchOnly()
	{
		Garage.Open();
		// PlayerPrefs outlive Engine.Quit, so the second Open must not select vehicle 0 again.
		Assert.Equal((1, 0), (Pref("vehicle0"), Pref("vehicleselected")));
		PlayerPrefs.SetInt("vehicleselected", 2);
		Engine.Quit();
		Garage.Open();
		Assert.Equal(2, Pref("vehicleselected"));
	}

	[Fact]
	public void CloudPricesReuseTheLastPricePastTheList()
	{
		var garage = Garage.Open();
		// The config lists only 100 and 150, so the third booster reuses 150.
		Assert.Equal(new[] { 100, 150, 150 }, garage.boosters.items.Select(x => x.cost));
		Assert.Equal("150", garage.Item(garage.boosters, 2).costTxt.text);
	}

	[Fact]
	public void ConfigAndBridgeAnswerBeforeAndAfterLoading()
	{
		Garage.Boot();
		var answers = 0;
		GBNHZinitObservableBridge.OnLoadAsObservable().Subscribe(x => answers++);
		Assert.Equal((0, ""), (answers, LANRIDORGameConfig.Get("boosterPrices")));
		Host.Frames(2);
		GBNHZinitObservableBridge.OnLoadAsObservable().Where(x => x).Subscribe(x => answers++);
		// Two answers: the first subscriber is called when loading ends, and the second, made
		// after loading, is called at once with true.
		Assert.Equal((2, "{\"prices\":[100,150]}"), (answers, LANRIDORGameConfig.Get("boosterPrices")));
	}

	[Fact]
	public void UpgradeChargesAndKeepsTheLevelPerVehicle()
	{
		PlayerPrefs.SetInt("vehicleselected", 1);
		var garage = Garage.Open();
		var (damage, shop) = (garage.characteristics.damageCh, garage.characteristics);
		Host.Click(garage.tabs.pages[1].tab);
		for (var i = 0; i < 4; i++) Host.Click(damage.upgradeBtn);
		// Three upgrades leave 400 of 1000, stored as damage1 for vehicle 1 while damage0 stays 0.
		Assert.Equal((400, 3, 0, "300"), (Money.Current, Pref("damage1"), Pref("damage0"), damage.costTxt.text));
		Money.Current = 50;
		Host.Click(shop.mobilityCh.upgradeBtn);
		Assert.Equal((1, 0), (garage.noMoney, Pref("mobility1")));
	}

	[Fact]
	public void PanelsAreDrawnWhenTheDataArrives()
	{
		Garage.Boot();
		Engine.Frame();
		var garage = Garage.Build();
		garage.tabs.pages.Reverse();
		var structure = garage.characteristics.structureCh;
		Assert.Equal("", structure.costTxt.text);
		Engine.Frame();
		Assert.Equal("120", structure.costTxt.text);
	}
}
