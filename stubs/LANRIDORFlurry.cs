// Stand-in for the analytics service: an event is written to the log.
using UnityEngine;

public class LANRIDORFlurry
{
	public static readonly LANRIDORFlurry Instance = new();
	public void pSetEventStr(string name) => Debug.Log($"analytics: {name}");
}
