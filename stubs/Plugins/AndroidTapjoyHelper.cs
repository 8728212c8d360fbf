// A stand-in of the Tapjoy offer-wall plug-in: no offer can be completed here, so the balance of tap points
// stays at zero unless a test's own call raises it.
using UnityEngine;

public class AndroidTapjoyHelper {
	static int tapPoints = 0;
	
	public static void getTapPoints(MonoBehaviour caller) {
		DataAdapter.tapPointsReceived(tapPoints);
	}
	
	public static void spendTapPoints(int points) {
		tapPoints -= points;
		DataAdapter.tapPointsSpent(points);
	}
	
	public static void showOffers() {
		Debug.Log("the Tapjoy offer wall opens");
	}
	
	// for the tests alone
	public static void awardTapPoints(int points) {
		tapPoints += points;
	}
}
