// Stand-in for the SDK that downloads the cloud balance: it loads the document CloudBalanceId from
// where LANRIDORCloud reads and tells every listener whether it could.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
	// Which cloud document holds the game's balance.
	public static string CloudBalanceId = "balance";
	public static bool isLoaded;
	static bool loadedOk;
	static readonly List<Action<bool>> listeners = new();

	public static void AddOnLoadListener(Action<bool> listener)
	{
		if (isLoaded) listener(loadedOk);
		else listeners.Add(listener);
	}

	public static void RemoveOnLoadListener(Action<bool> listener) => listeners.Remove(listener);

	// The download ends in the frame after Start.
	IEnumerator Start()
	{
		yield return null;
		loadedOk = Directory.Exists(Path.Combine(LANRIDORCloud.Root, CloudBalanceId));
		isLoaded = true;
		foreach (var listener in listeners.ToArray()) listener(loadedOk);
	}

	void OnDestroy()
	{
		isLoaded = false;
		listeners.Clear();
	}
}
