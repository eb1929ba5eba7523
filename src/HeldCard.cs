/*
 * A card the player keeps. Use pays moneyOnPickup and adds the card to the player's cards;
 * Withdraw pays moneyOnWithdraw.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Held", fileName = "NewHeldCard")]
public class HeldCard : BaseCard
{
    /// <summary>
    /// Rerolled on every read. The upper bound of Random.Range(int) is exclusive, so the result is
    /// 5000 to 50000 in steps of 5000.
    /// </summary>
    public virtual int moneyOnWithdraw => Random.Range(1, 11) * 5000;

    public override void Use(BasePlayer user)
    {
        string sfxKey = "evt";
        // Positive money plays money, negative plays fine, and zero keeps evt.
        if (moneyOnPickup != 0)
        {
            sfxKey = moneyOnPickup > 0 ? "money" : "fine";
        }
        SoundController.Play(sfxKey);

        user.PlayerMoney.Value += moneyOnPickup;
        user.cards.Add(this);
    }

    public virtual void Withdraw(BasePlayer user)
    {
        user.PlayerMoney.Value += moneyOnWithdraw;
    }
}
