/*
 * Plays the kids sound, then does the held-card pickup and levels the user up.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Kid card", fileName = "NewKidCard")]
public class KidCard : HeldCard
{
    public override void Use(BasePlayer user)
    {
        SoundController.Play("kids");
        base.Use(user);
        user.LevelUp();
    }
}
