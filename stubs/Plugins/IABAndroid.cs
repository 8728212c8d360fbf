// A stand-in of the Android in-app billing plug-in: no store is reached, and a purchase stays unpaid
// unless a test's own call has approved purchases.
using System;
using UnityEngine;

public class IABAndroid {
	static bool initialized = false;
	static bool running = false;
	static bool purchasesApproved = false;
	
	public static void init(string publicKey) {
		initialized = true;
	}
	
	public static void startCheckBillingAvailableRequest() {
		running = initialized;
		IABAndroidManager.billingSupported(running);
	}
	
	public static void purchaseProduct(string productId) {
		if (running && purchasesApproved) {
			IABAndroidManager.purchaseSucceeded(productId);
		} else {
			Debug.Log("purchase of " + productId + " unpaid");
		}
	}
	
	public static void stopBillingService() {
		running = false;
	}
	
	// for the tests alone
	public static void approvePurchases(bool approve) {
		purchasesApproved = approve;
	}
}

public class IABAndroidManager {
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	
	internal static void billingSupported(bool isSupported) {
		billingSupportedEvent?.Invoke(isSupported);
	}
	
	internal static void purchaseSucceeded(string productId) {
		purchaseSucceededEvent?.Invoke(productId);
	}
}
