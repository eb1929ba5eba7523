using UnityEngine;

public abstract class BaseCard : ScriptableObject
{
	public int moneyOnPickup;

	public abstract void Use(BasePlayer user);

	public virtual int moneyOnUserPickup(BasePlayer user)
	{
		return moneyOnPickup;
	}

	// What the player chooses from after using the card; null for nothing.
	public virtual FieldCell.FieldCellOption Next(BasePlayer user)
	{
		return null;
	}
}
