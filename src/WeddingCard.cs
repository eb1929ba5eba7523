/*
 * Plays the event sound and levels the user up, with no money change.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Wedding", fileName = "WeddingCard")]
public class WeddingCard : BaseCard
{
    public override void Use(BasePlayer user)
    {
        SoundController.Play("evt");
        user.LevelUp();
    }
}
