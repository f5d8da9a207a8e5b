// Plain stand-ins for the game's plug-ins: the 2D Toolkit text mesh, the first-person kit's damage
// handlers, the ads and store manager, and the tweening namespace that HealthScript imports.
using System;
using UnityEngine;

namespace DG.Tweening { }

public class tk2dTextMesh : Component {
	public string text = "";
	public Color color = new(1, 1, 1, 1);
}

public class vp_DamageHandler : MonoBehaviour {
	// Takes the object out of play.
	public void Die() {
		Debug.Log(gameObject.name + " dies");
		Destroy(gameObject);
	}
}

public class vp_FPPlayerDamageHandler : vp_DamageHandler { }

// Shows no ad and opens no store: each call prints what it would do.
public static class TsAdsManager {
	public static void InitializeAdmobInterstitial() { Console.WriteLine("ads: interstitial initialised"); }
	public static void ShowAdmobInterstitial() { Console.WriteLine("ads: interstitial shown"); }
	public static void RateUs() { Console.WriteLine("store: rate-us page opened"); }
}
