/*
 * Plays an entrance animation on a UI element each time it is shown. The CanvasGroup fades from 0
 * to 1; popUp also scales the RectTransform up from half size with an overshoot, and slideUp moves
 * it up 50 units into its starting anchored position. Every tween uses SetUpdate(true), so it runs
 * on unscaled time and still plays while Time.timeScale is 0.
 */
using System;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

[RequireComponent(typeof(CanvasGroup))]
public class AnimatedAppear : MonoBehaviour
{
    public enum AppearType
    {
        fadeIn,
        popUp,
        slideUp
    }

    public AppearType appearType;
    public float duration;
    
    
    private void Start()
    {
        var cg = GetComponent<CanvasGroup>();
        var rt = GetComponent<RectTransform>();
        // Captured once in Start, so every later slideUp ends at this position even if the element
        // is re-enabled mid-slide.
        var originalPos = rt.anchoredPosition;
        // Start runs after the first OnEnable, so ReturnUnit covers the first showing and
        // OnEnableAsObservable covers later ones; AddTo ends the subscription with this component.
        Observable.Merge(this.OnEnableAsObservable(), Observable.ReturnUnit())
            .Subscribe(_ =>
            {
                cg.alpha = 0;
                cg.DOFade(1, duration).SetUpdate(true);
                if (appearType == AppearType.fadeIn) return;
                switch (appearType)
                {
                    case AppearType.popUp:
                        rt.localScale = Vector3.one * 0.5f;
                        rt.DOScale(1, duration).SetEase(Ease.OutBack).SetUpdate(true);
                        break;
                    case AppearType.slideUp:
                        rt.anchoredPosition = originalPos + Vector2.down * 50;
                        rt.DOAnchorPos(originalPos, duration).SetUpdate(true);
                        break;
                }
            })
            .AddTo(this);
    }
}
