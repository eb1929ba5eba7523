/*
 * Writes a card's name, and the money that card would give this player, into a card clone's two
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Collider))]
public class CardVisuals : MonoBehaviour
{
	public Text title;
	public Text money;

	public void Show(BaseCard card, BasePlayer player)
	{
		title.text = card.name;
		money.text = card.moneyOnUserPickup(player).ToString();
	}
}
