using System;
using DG.Tweening;
using UniRx;
using UnityEngine;

public class Roulette : MonoBehaviourSingleton<Roulette>
{
	[SerializeField] int sectors = 10;
	public float spinTime = 2;

	// Once the wheel stops, the sector under the pointer, 1 to sectors.
	public IObservable<int> Spin(float angle)
	{
		var result = new AsyncSubject<int>();
		transform.DORotate(transform.eulerAngles + new Vector3(0, 0, angle), spinTime).OnComplete(() =>
		{
			var z = (transform.eulerAngles.z % 360 + 360) % 360;
			result.OnNext((int)(z / (360f / sectors)) + 1);
			result.OnCompleted();
		});
		return result;
	}
}
