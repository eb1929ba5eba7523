using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Taxes card", fileName = "TaxesCard")]
public class TaxesCard : PaydayCard
{
    public override int moneyOnUserPickup(BasePlayer user)
    {
        return user.job ? -((JobCard) user.job).taxes : 0;
    }

    public override void Use(BasePlayer user)
    {
        SoundController.Play("fine");
        // Pays the job's taxes: the pickup money is their negative.
        user.PlayerMoney.Value += moneyOnUserPickup(user);
    }
}
