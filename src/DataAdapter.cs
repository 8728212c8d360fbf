/*
 * Static wrapper around PlayerPrefs that holds save data: unlock flags, badges, high scores,
 * peanut and ticket counts, prizes, balls and settings. Flags are stored as 1 under keys built
 * from a prefix and a number and are read with a default of 0. Prizes and balls count as unlocked
 * as soon as their key exists. Counters are read, changed and written back with no lower bound.
 */
using UnityEngine;

public class DataAdapter {
	public const bool PAID_VERSION = false;
	public const bool AMAZON_BUILD = false;
	public const int MAX_LEVEL = 24;
	public const int MAX_LEVEL_GROUP = 2;
	public const int MAX_PEANUTS = 735;
	
	public static bool isGroupUnlocked(int levelGroup) {
		return 1 == PlayerPrefs.GetInt("group_unlocked:" + levelGroup, 0);
	}
	
	public static void unlockGroup(int levelGroup) {
		PlayerPrefs.SetInt("group_unlocked:" + levelGroup, 1);
	}
	
	public static bool allLevelGroupsAreUnlocked() {
		// True whenever group 2 is unlocked, whatever the state of group 1.
		return isGroupUnlocked(MAX_LEVEL_GROUP);
	}
	
	// will return zero if no group is locked
	public static int getLowestLockedGroup() {
		// Scans groups 1 and 2 in order and returns 0 when both are unlocked.
		for (int i = 1; i <= MAX_LEVEL_GROUP; i++) {
			if (!isGroupUnlocked(i)) {
				return i;
			}
		}
		return 0;
	}
	
	public static bool isLevelUnlocked(int level) {
		return 1 == PlayerPrefs.GetInt("level_unlocked:" + level, 0);
	}
	
	public static void unlockLevel(int level) {
		PlayerPrefs.SetInt("level_unlocked:" + level, 1);
	}
	
	public static bool starBadgeAwarded(int level) {
		return 1 == PlayerPrefs.GetInt("level_star_badge:" + level, 0);
	}
	
	public static void awardStarBadge(int level) {
		PlayerPrefs.SetInt("level_star_badge:" + level, 1);
	}
	
	public static bool timeBadgeAwarded(int level) {
		return 1 == PlayerPrefs.GetInt("level_time_badge:" + level, 0);
	}
	
	public static void awardTimeBadge(int level) {
		PlayerPrefs.SetInt("level_time_badge:" + level, 1);
	}
	
	public static void setHighScore(int level, int score) {
		PlayerPrefs.SetInt("high_score:" + level, score);
	}
	
	public static int getHighScore(int level) {
		return PlayerPrefs.GetInt("high_score:" + level, 0);
	}
	
	public static int getCircusPeanuts() {
		return PlayerPrefs.GetInt("peanuts", 0);
	}
	
	public static void setCircusPeanuts(int count) {
		PlayerPrefs.SetInt("peanuts", count);
	}
	
	public static void subtractPeanuts(int count) {
		int bag = getCircusPeanuts();
		bag -= count;
		setCircusPeanuts(bag);
	}
	
	public static void addPeanuts(int count) {
		int bag = getCircusPeanuts();
		bag += count;
		setCircusPeanuts(bag);
		// Earned peanuts also raise the lifetime total, while subtractPeanuts and setCircusPeanuts
		// leave it unchanged.
		addLifetimePeanuts(count);
	}
	
	public static int getLifetimeCircusPeanuts() {
		return PlayerPrefs.GetInt("lt_peanuts", 0);
	}
	
	public static void addLifetimePeanuts(int count) {
		int lifetime = getLifetimeCircusPeanuts();
		lifetime += count;
		PlayerPrefs.SetInt("lt_peanuts", lifetime);
	}
	
	public static int getTickets() {
		return PlayerPrefs.GetInt("tickets", 0);
	}
	
	public static void setTickets(int count) {
		PlayerPrefs.SetInt("tickets", count);
	}
	
	public static void subtractTickets(int count) {
		int tickets = getTickets();
		tickets -= count;
		setTickets(tickets);
	}
	
	public static void addTickets(int count) {
		int tickets = getTickets();
		tickets += count;
		setTickets(tickets);
	}
	
	public static bool isPrizeUnlocked(int i) {
		return PlayerPrefs.HasKey("prize_" + i);
	}
	
	public static void unlockPrize(int i) {
		PlayerPrefs.SetInt("prize_" + i, 1);
	}
	
	public static bool isBallUnlocked(int i) {
		// Ball 0 always counts as unlocked, without any key.
		if (i == 0) {
			return true;
		}
		return PlayerPrefs.HasKey("ball_" + i);
	}
	
	public static void unlockBall(int i) {
		PlayerPrefs.SetInt("ball_" + i, 1);
	}
	
	public static void setCurrentBall(int currentBall) {
		PlayerPrefs.SetInt("currentBall", currentBall);
	}
	
	public static int getCurrentBall() {
		return PlayerPrefs.GetInt("currentBall", 0);
	}
	
	public static float getSensoryVolumeLevel() {
		float vol = getVolumeLevel();
		// The fourth power gives a steeper curve: the default 0.75 yields about 0.32, and 0.5
		// yields 0.0625.
		return vol * vol * vol * vol;
	}
	
	public static float getVolumeLevel() {
		// Volume and tilt sensitivity both default to 0.75 when unset.
		return PlayerPrefs.HasKey("volume") ? PlayerPrefs.GetFloat("volume") : 0.75f;
	}
	
	public static void setVolumeLevel(float volume) {
		PlayerPrefs.SetFloat("volume", volume);
	}
	
	public static float getTiltSensitivity() {
		return PlayerPrefs.HasKey("tiltSens") ? PlayerPrefs.GetFloat("tiltSens") : 0.75f;
	}
	
	public static void setTiltSensitivity(float sens) {
		PlayerPrefs.SetFloat("tiltSens", sens);
	}

	public static bool getAutoPivot() {
		return PlayerPrefs.GetInt("autoPivot", 0) == 1;
	}
	
	public static void setAutoPivot(bool val) {
		PlayerPrefs.SetInt("autoPivot", val ? 1 : 0);
	}
	
	public static bool getAutoCalibrate() {
		// Auto-calibration defaults to on, while auto-pivot defaults to off.
		return PlayerPrefs.GetInt("autocalibrate", 1) == 1;
	}

	public static void setAutoCalibrate(bool val) {
		PlayerPrefs.SetInt("autocalibrate", val ? 1 : 0);
	}
	
	public static void tapPointsReceived(int points) {
		Debug.Log("tap points received: " + points);
		// Zero or negative amounts are only logged; positive ones are credited as peanuts and then
		// passed in the same amount to the helper's spend call.
		if (points > 0) {
			addPeanuts(points);
			AndroidTapjoyHelper.spendTapPoints(points);
		}
	}
	
	public static void tapPointsSpent(int points)
	{
		Debug.Log("tap points spent: " + points);
	}
}
