/*
 * Pays the job's salary, or 0 with no job. TaxesCard overrides the amount with the negated taxes.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Payday card", fileName = "PaydayCard")]
public class PaydayCard : BaseCard
{
    public override int moneyOnUserPickup(BasePlayer user)
    {
        // For example, a default JobCard gives 322.
        return user.job ? ((JobCard) user.job).salary : 0;
    }

    public override void Use(BasePlayer user)
    {
        SoundController.Play("money");
        user.PlayerMoney.Value += moneyOnUserPickup(user);
    }
}
