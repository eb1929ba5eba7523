/*
 * Gives turns in list order, running each unfinished player's whole Turn coroutine before the next
 * player's, until every player has a finishedWith card, then logs each player's money from richest
 * to poorest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameController : MonoBehaviourSingleton<GameController>
{
	public List<BasePlayer> players;
	public List<JobCard> collegeJobs;
	public List<JobCard> pososJobs;
	// Cards to choose from are shown by its clones.
	public CardVisuals cardTemplate;

	IEnumerator Start()
	{
		while (players.Any(x => !x.finishedWith))
		{
			foreach (var player in players)
			{
				if (!player.finishedWith) yield return player.Turn();
			}
		}
		foreach (var player in players.OrderByDescending(x => x.PlayerMoney.Value))
		{
			Debug.Log(player.name + ": " + player.PlayerMoney.Value);
		}
	}
}
