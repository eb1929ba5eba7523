/*
 * Exercises the board game on a fresh board from Board.Build for each test. Tests set a player's
 * cell, job or money directly. They then drive the roulette with Spin or a raw swipe and pick
 * shown cards with Tap. Finally they check the player's cell, money, cards and house. Card looks a
 * card up by name among the cards a test sees, so a test that edits those lists changes what later
 * lookups find.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : World
{
	readonly Board board = Board.Build();
	ControlledPlayer First => board.players[0];
	ControlledPlayer Second => board.players[1];

	/// <summary>
	/// Only option 0 of each cell is searched, and First throws if no card there has that name.
	/// </summary>
	BaseCard Card(string name) => board.cells.SelectMany(x => x.nextCells[0].cards).First(x => x && x.name == name);

	// Turns the roulette so that a 45 degree clockwise swipe stops it on that sector, and swipes.
	void Spin(int sector)
	{
		// Sectors are 36 degrees apart: sector 1 sets z to -72 and sector 5 to 72.
		MonoBehaviourSingleton<Roulette>.Instance.transform.eulerAngles = new Vector3(0, 0, sector * 36 - 108);
		Host.Swipe(-45);
		// Stops at the first frame that shows any card, or after 2000 frames; a spin that shows
		// nothing runs out the frames instead of failing here.
		for (var i = 0; i < 2000 && board.Shown().Count == 0; i++) Engine.Frame();
	}

	void Tap(string card) => Host.Tap(board.Shown().First(x => x.title.text == card));

	[Fact]
	public void SwipeSpinsTheRouletteAndMovesThatManyCells()
	{
		First.cell = board.cells[1];
		Host.Swipe(-40);
		Host.Frames(300);
		// A 40 degree swipe must leave the wheel at 80 degrees and carry the player three cells,
		// from cell 1 to cell 4.
		Assert.Equal(80, MonoBehaviourSingleton<Roulette>.Instance.transform.eulerAngles.z, 2);
		Assert.Equal((board.cells[4], board.cells[4].transform.position), (First.cell, First.transform.position));
	}

	[Fact]
	public void TapPicksThatCardAndNoOther()
	{
		First.cell = board.cells[3];
		Spin(1);
		Assert.Equal(new[] { "-30000", "-60000" }, board.Shown().Select(x => x.money.text));
		Tap("Villa");
		Assert.Empty(board.Shown());
		Assert.Equal(("Villa", 10000), (First.house.name, First.PlayerMoney.Value));
	}

	[Fact]
	public void EachCardActsOnThePlayer()
	{
		(First.job, First.PlayerMoney.Value) = (board.game.pososJobs[0], 100000);
		var (money, level) = (100000, 0);
		foreach (var (card, change, levels) in new[] { ("Payday", 5000, 0), ("Taxes", -1000, 0), ("Flat", -30000, 0), ("Kid", -5000, 1), ("Wedding", 0, 1), ("Art", -20000, 0), ("Career", 0, 0), ("Finish", 0, 0) })
		{
			Card(card).Use(First);
			// The compound assignments update the expected totals before comparing, so each row
			// checks the running result: after Payday and Taxes that is 104000.
			Assert.Equal((money += change, level += levels), (First.PlayerMoney.Value, First.level));
		}
		Assert.Equal((2, "Flat", "Finish"), (First.cards.Count, First.house.name, First.finishedWith.name));
	}

	[Fact]
	public void JobChangeOffersOnlyFreeJobsFromTheRightList()
	{
		Second.job = board.game.pososJobs[0];
		Assert.Equal(new[] { "Driver", "Cook" }, Card("Career").Next(First).cards.Select(x => x.name));
		First.job = board.game.collegeJobs[0];
		Assert.Empty(Card("Career").Next(First).cards);
		(First.job, Second.job) = (null, null);
		Spin(5);
		Tap("Career");
		Tap("Cook");
		Assert.Equal("Cook", First.job.name);
	}

	[Fact]
	public void ForceStopEndsTheMoveAndAdditionalMoveSpinsAgain()
	{
		(First.cell, Second.cell) = (board.cells[5], board.cells[8]);
		Spin(3);
		Tap("Wedding");
		Spin(1);
		Spin(1);
		Assert.Equal((board.cells[6], board.cells[10]), (First.cell, Second.cell));
	}

	[Fact]
	public void LoansCoverMoneyBelowZero()
	{
		First.PlayerMoney.Value = 1000;
		Card("Villa").Use(First);
		// Villa's 60000 takes 1000 to -59000; three loans bring it back to 1000, which fits loans
		// of 20000 each.
		Assert.Equal((1000, 3), (First.PlayerMoney.Value, First.cards.Count(x => x == LoanCard.Instance)));
	}

	[Fact]
	public void FinishWithdrawsHeldCardsAndSellsTheHouse()
	{
		Card("Flat").Use(First);
		Card("Art").Use(First);
		LoanCard.Instance.Use(First);
		var money = First.PlayerMoney.Value + 40000 - 25000;
		First.cell = board.cells[9];
		Spin(1);
		Tap("Finish");
		Assert.Equal((0, null), (First.cards.Count, First.house));
		Assert.Contains(First.PlayerMoney.Value - money, Enumerable.Range(1, 10).Select(x => x * 5000));
	}

	[Fact]
	public void GameEndsWhenEveryPlayerHasFinished()
	{
		var log = new StringWriter();
		Console.SetOut(log);
		board.Play(new System.Random(3));
		Assert.EndsWith(string.Concat(board.players.OrderBy(x => -x.PlayerMoney.Value).Select(x => $"{x.name}: {x.PlayerMoney.Value}\n")), log.ToString());
	}

	[Fact]
	public void OptionWithNumTwoIsChosenFromTwice()
	{
		(board.cells[4].nextCells[0].num, First.cell) = (2, board.cells[3]);
		Spin(1);
		Tap("Flat");
		Assert.Equal("Villa", board.Shown().Single().title.text);
		Tap("Villa");
		// Starting from 50000, Flat at 30000 and Villa at 60000 leave -40000, and two loans of
		// 20000 bring it to 0.
		Assert.Equal(50000 - 90000 + 2 * 20000, First.PlayerMoney.Value);
	}

	[Fact]
	public void ForkFollowsThePickedOption()
	{
		var fork = board.cells[3].nextCells;
		// The new option 1 takes over the original card list and leads to cell 6, while option 0
		// keeps only Payday, so tapping Taxes means option 1 was taken.
		fork.Add(new FieldCell.FieldCellOption { cards = fork[0].cards, nxtCell = board.cells[6] });
		fork[0].cards = new() { Card("Payday") };
		(First.cell, Second.finishedWith) = (board.cells[2], Card("Finish"));
		Spin(1);
		Tap("Taxes");
		Spin(1);
		Assert.Equal(board.cells[6], First.cell);
	}
}
