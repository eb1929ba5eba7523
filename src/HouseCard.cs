/*
 * On use, pays moneyOnPickup and becomes the user's house without adding itself to the user's
 * cards. Withdraw pays via the base and clears the house.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/House card", fileName = "NewHouseCard")]
public class HouseCard : ConstanHeldCard
{
    public override void Use(BasePlayer user)
    {
        SoundController.Play("evt");
        user.PlayerMoney.Value += moneyOnPickup;
        user.house = this;
    }

    public override void Withdraw(BasePlayer user)
    {
        base.Withdraw(user);
        user.house = null;
    }
}
