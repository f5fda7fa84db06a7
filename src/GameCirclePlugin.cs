/*
 * Declares achievement entry points whose bodies are empty, so Init, DisplayAchievements and
 * UnlockAchievement do nothing when called. The handlers that receive an error or achievement id
 * only write those values to the Unity log, and ValidGameCircleApiKey reports false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public static class GameCirclePlugin {
	static AndroidJavaObject plugin;

	static bool inited = false;
	static List<Action> afterInitCallbacks = new List<Action>();

  private static List<string> queuedAchievementIds = new List<string>();

	public static void Init() {
	}

	static void ServiceReadyHandler() {
	}

	static void ServiceNotReadyHandler(string error) {
    Debug.Log("GameCircle.ServiceNotReadyHandler( " + error + " )");
	}

	static void UpdateAchievementSucceededHandler(string achievementId) {
		Debug.Log("GameCircle.UpdateAchievementSucceededHandler( " + achievementId+ " )");
	}

	static void UpdateAchievementFailedHandler(string achievementId, string error) {
    Debug.Log("GameCircle.UpdateAchievementFailedHandler( " + achievementId + ", " + error +" )");
	}

	public static void DisplayAchievements() {
	}

	public static void UnlockAchievement(string achievementId) {
	}

  private static void UnlockQueuedAchievements() {
  }

	/// <summary>
	/// Returns false on every call, because success is never changed before it is returned.
	/// </summary>
	private static bool ValidGameCircleApiKey () {
		bool success = false;
		return success;
	}

}
