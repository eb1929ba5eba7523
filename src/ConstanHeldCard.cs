using UnityEngine;

// A held card that pays a fixed sum when withdrawn.
public class ConstanHeldCard : HeldCard
{
	public int constantMoneyOnWithdraw;

	public override int moneyOnWithdraw => constantMoneyOnWithdraw;
}
