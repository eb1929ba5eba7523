/*
 * Plays the event sound, and its next step is a fixed option set in the inspector.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Select more card", fileName = "NewSelectMoreCard")]
public class SelectMoreCard : BaseCard
{
    [Header("Select more card")]
    [SerializeField] FieldCell.FieldCellOption m_nextCells;

    public override FieldCell.FieldCellOption Next(BasePlayer user)
    {
        // Each call returns the same serialized object, not a copy.
        return m_nextCells;
    }

    public override void Use(BasePlayer user)
    {
        SoundController.Play("evt");
    }
}
