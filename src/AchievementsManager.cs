/*
 * Asks the platform's local user to sign in and passes the success flag to the callback.
 */
using UnityEngine;
using System;

public class AchievementsManager {
	public static void initiate (Action<bool> callback) {
		Social.localUser.Authenticate(callback);
	}
}
