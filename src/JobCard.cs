/*
 * Holds salary and taxes, which payday and taxes cards read through the user's job. Using it
 * replaces the user's current job.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Job card", fileName = "NewJobCard")]
public class JobCard : BaseCard
{
    [Header("Job Card specific")]
    public int salary = 322;
    public int taxes = 228;

    public override void Use(BasePlayer user)
    {
        SoundController.Play("evt");
        user.job = this;
    }
}
