using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Taxes card", fileName = "TaxesCard")]
public class TaxesCard : PaydayCard
{
    public override int moneyOnUserPickup(BasePlayer user)
    {
        return user.job ? ((JobCard) user.job).taxes : 0;
    }

    public override void Use(BasePlayer user)
    {
        SoundController.Play("fine");
        // Adds the taxes value as stored, so its sign decides the effect.
        user.PlayerMoney.Value += moneyOnUserPickup(user);
    }
}
