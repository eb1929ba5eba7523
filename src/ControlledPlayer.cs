/*
 * Drives a player from touch input. While a roulette prompt fades in and out, the first long swipe
 * becomes a signed spin value, and a card is chosen by pressing its collider.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class ControlledPlayer : BasePlayer
{
    public Text rouletteText;

    protected override float MahTimeScale
    {
        get { return 1; }
    }

    protected override IObservable<float> GetInput()
    {
        // The prompt sequence emits nothing, so the merged stream yields only the swipe value. The
        // prompt's tween starts when the merged stream is subscribed.
        return Observable.Merge(Observable.Return(0f)
            .Do(_ => DOTween.Sequence().AppendCallback(() =>
                {
                    rouletteText.gameObject.SetActive(true);
                    rouletteText.color = new Color(1, 1, 1, 0f);
                })
                .Append(rouletteText.DOFade(1f, 1f).SetEase(Ease.OutBounce))
                .AppendInterval(1f)
                .Append(rouletteText.DOFade(0f, 0.5f))
                .AppendCallback((() => rouletteText.gameObject.SetActive(false)))
            )
            .IgnoreElements(),
            TouchControls.ObservableSwipe
                .Where(x => (x.Previous - x.Current).magnitude > 100)
                .Take(1)
                .Select(sw =>
                {
                    // The roulette's screen position with z zeroed is the centre. The two
                    // directions run from it to each swipe end, so the rotation between them is
                    // the swipe's turn around the roulette.
                    var pos = Camera.main.WorldToScreenPoint(MonoBehaviourSingleton<Roulette>.Instance.transform.position);
                    pos.z = 0;
                    var dirA = sw.Previous - pos;
                    var dirB = sw.Current - pos;
                    float angle = Quaternion.FromToRotation(dirA, dirB).eulerAngles.z;
                    // This folds the 0..360 euler angle into -180..180. For example, 270 becomes
                    // -90, and negating and doubling then gives 180.
                    if (angle > 180) angle -= 360;

                    angle = -angle*2;

                    print(angle);

                    return angle;
                }));
    }

    protected override IObservable<Unit> MakeDecision(BaseCard card, CardVisuals visuals)
    {
        // The decision completes when the card visual's collider gets a pointer down.
        return TouchControls.ObservePointerDown(visuals.GetComponent<Collider>());
    }
}
