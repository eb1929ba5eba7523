/*
 * The next step offers the jobs that no player holds. They come from collegeJobs when the user's
 * job is listed there, and from pososJobs otherwise.
 */
using UnityEngine;
using System.Linq;

[CreateAssetMenu(menuName = "Configs/Cards/Job change card", fileName = "JobChangeCard")]
public class JobChangeCard : BaseCard
{
    public override FieldCell.FieldCellOption Next(BasePlayer user)
    {
        // The query runs lazily during ToList below. It includes the user's own job, so the
        // current job is never offered.
        var occupied = MonoBehaviourSingleton<GameController>.Instance.players.Select(x => x.job);
        var nextJobs = (!MonoBehaviourSingleton<GameController>.Instance.collegeJobs.Contains(user.job as JobCard) ?
            MonoBehaviourSingleton<GameController>.Instance.pososJobs :
            MonoBehaviourSingleton<GameController>.Instance.collegeJobs)
            .Where(x => !occupied.Contains(x)).Select(x => (BaseCard)x).ToList();
            // The list is empty if every candidate job is taken.
            return new FieldCell.FieldCellOption { cards = nextJobs, num = 1 };
    }

    public override void Use(BasePlayer user)
    {
        SoundController.Play("evt");
    }
}
