using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;

public abstract class BasePlayer : MonoBehaviour
{
	public IntReactiveProperty PlayerMoney = new IntReactiveProperty(0);
	public List<HeldCard> cards = new List<HeldCard>();
	public BaseCard job;
	public HouseCard house;
	public BaseCard finishedWith;
	public int level;
	// The cell the player stands on.
	public FieldCell cell;
	public float stepTime = 0.5f;
	// The option taken at the last choice, else the cell's first one, is the next step.
	FieldCell.FieldCellOption route;

	protected abstract float MahTimeScale { get; }
	protected abstract IObservable<float> GetInput();
	protected abstract IObservable<Unit> MakeDecision(BaseCard card, CardVisuals visuals);

	void Awake()
	{
		// In debt, the player takes loans until the money is not negative.
		PlayerMoney.Where(x => x < 0 && !finishedWith).Subscribe(_ => LoanCard.Instance.Use(this)).AddTo(this);
	}

	public void LevelUp()
	{
		level++;
	}

	// Spins, moves and chooses, again on an additionalMove cell; after the finish, withdraws all.
	public IEnumerator Turn()
	{
		do
		{
			var steps = GetInput().SelectMany(x => MonoBehaviourSingleton<Roulette>.Instance.Spin(x)).ToYieldInstruction();
			yield return steps;
			for (var i = 0; i < steps.Result; i++)
			{
				var option = route ?? cell.nextCells.FirstOrDefault();
				route = null;
				if (option == null || !option.nxtCell) break;
				cell = option.nxtCell;
				yield return transform.DOMove(cell.transform.position, stepTime / MahTimeScale).WaitForCompletion();
				if (cell.forceStop) break;
			}
			yield return Choose(cell.nextCells);
		} while (cell.additionalMove && !finishedWith);

		if (!finishedWith) yield break;
		foreach (var card in cards.ToList())
		{
			card.Withdraw(this);
		}
		cards.Clear();
		if (house) house.Withdraw(this);
	}

	// The picked card's option becomes the route; an option with num N is chosen from N times.
	IEnumerator Choose(List<FieldCell.FieldCellOption> options)
	{
		var offered = options.SelectMany(o => o.cards.Where(x => x).Select(x => (option: o, card: x))).ToList();
		FieldCell.FieldCellOption picked = null;
		for (var left = 1; left > 0 && offered.Count > 0; left--)
		{
			var shown = offered.Select(x => Show(x.card)).ToList();
			var decision = offered.Select((x, i) => MakeDecision(x.card, shown[i]).Select(_ => x)).Merge().First().ToYieldInstruction();
			yield return decision;
			shown.ForEach(x => Destroy(x.gameObject));
			var pick = decision.Result;
			if (picked == null)
			{
				picked = pick.option;
				left = picked.num;
				offered.RemoveAll(x => x.option != picked);
				if (picked.nxtCell) route = picked;
			}
			offered.Remove(pick);
			pick.card.Use(this);
			var next = pick.card.Next(this);
			if (next != null) yield return Choose(new List<FieldCell.FieldCellOption> { next });
		}
	}

	CardVisuals Show(BaseCard card)
	{
		var template = MonoBehaviourSingleton<GameController>.Instance.cardTemplate;
		var visuals = Instantiate(template, template.transform.parent);
		visuals.Show(card, this);
		visuals.gameObject.SetActive(true);
		return visuals;
	}
}
