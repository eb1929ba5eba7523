/*
 * Turns mouse input into observables: a swipe stream that pairs each press position with the
 * position at the next release, and a stream of mouse-down events on one collider.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public static class TouchControls
{
	// Previous where the pointer went down, Current where it was released.
	public static IObservable<Pair<Vector3>> ObservableSwipe
	{
		get
		{
			return Observable.EveryUpdate()
				.Where(_ => Input.GetMouseButtonDown(0))
				.Select(_ => Input.mousePosition)
				.SelectMany(down => Observable.EveryUpdate()
					.Where(_ => Input.GetMouseButtonUp(0))
					.Take(1)
					.Select(_ => new Pair<Vector3>(down, Input.mousePosition)));
		}
	}

	public static IObservable<Unit> ObservePointerDown(Collider collider)
	{
		return collider.OnMouseDownAsObservable();
	}
}
