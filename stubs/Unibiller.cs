// Stand-in for Unibill's Unibiller, a billing service not reached from here: it holds no purchase.
using UnityEngine;

public class Unibiller {
	public static void clearTransactions () {
		Debug.Log("Unibiller: transactions cleared");
	}
}
