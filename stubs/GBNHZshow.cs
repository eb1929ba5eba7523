// Stand-in for the ad service: it only logs the ad; no reward, no payment.
using UnityEngine;

public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new();
	public void Show(string placement) => Debug.Log($"ad: {placement}");
}
