/*
 * Plays the event sound and records this card as the one the user finished with.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Finish card", fileName = "NewFinishCard")]
public class FinishCard : BaseCard
{
    public override void Use(BasePlayer user)
    {
        SoundController.Play("evt");
        user.finishedWith = this;
    }
}
