// Stand-in for Google Play Games, a sign-in service that is not rebuilt: progress is recorded, and with no one signed in the report fails.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        public Dictionary<string, double> Progress = new Dictionary<string, double>();

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Debug.Log("[PlayGames] ReportProgress " + achievementID + " " + progress);
            callback(false);
        }
    }
}
