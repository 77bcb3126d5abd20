// PlatformGameServiceManager: sign-in, achievements and leaderboards over Social, the cloud copy of the save over SavedGames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using SavedGames;

/// <summary>
/// Results reach callers through the UEvent properties below rather than return values, and most
/// save and UI calls authenticate first through InternalSignIn.
/// </summary>
public class PlatformGameServiceManager
{
    /// <summary>
    /// Achievement ids passed to Social.ReportProgress; the two LEADERBOARD ids go to
    /// Social.ReportScore.
    /// </summary>
    public const string ACHIEVEMENT_CONTINU_CLEAR = "achievement_continu_clear";
    public const string ACHIEVEMENT_PERFECT_CLEAR = "achievement_perfect_clear";
    public const string ACHIEVEMENT_KILL_ZOMBIE = "achievement_kill_zombie";
    public const string ACHIEVEMENT_CLAYMORE = "achievement_claymore";
    public const string ACHIEVEMENT_FLAME = "achievement_flame";
    public const string ACHIEVEMENT_WEAPON_UPGRADE = "achievement_weapon_upgrade";
    public const string LEADERBOARD_CLEAR_STAGE = "leaderboard_clear_stage";
    public const string LEADERBOARD_KILL_ZOMBIE = "leaderboard_kill_zombie";

    /// <summary>
    /// These are null until Initialize runs or a caller sets them; every raise uses ?., so an unset
    /// event is skipped rather than throwing.
    /// </summary>
    public static UEvent onSignOut { get; set; }
    public static UEvent onSaveDataProcess { get; set; }
    public static UEvent onDoneSaveData { get; set; }
    public static UEvent onDoneFailEvent { get; set; }
    public static UEventIDictionary onLoadData { get; set; }

    /// <summary>
    /// Creates only the events still null, so a second call keeps the subscribers already attached.
    /// </summary>
    public static void Initialize()
    {
        onSignOut = onSignOut ?? new UEvent();
        onSaveDataProcess = onSaveDataProcess ?? new UEvent();
        onDoneSaveData = onDoneSaveData ?? new UEvent();
        onDoneFailEvent = onDoneFailEvent ?? new UEvent();
        onLoadData = onLoadData ?? new UEventIDictionary();
    }

    /// <summary>
    /// No callback: success shows only as the user id and email stored in PlayerManager.
    /// </summary>
    public static void SignIn()
    {
        InternalSignIn(null);
    }

    /// <summary>
    /// Only a LocalUser from the Impl namespace is marked unauthenticated; other user types keep
    /// their state, yet the id and email are still blanked and onSignOut still fires.
    /// </summary>
    public static void SignOut()
    {
        var localUser = Social.localUser as LocalUser;
        if (localUser != null)
        {
            localUser.SetAuthenticated(false);
        }

        PlayerManager.SetTemporarySocialUserId("");
        PlayerManager.SetTemporarySocialUserEmail("");
        onSignOut?.Invoke();
    }

    /// <summary>
    /// InternalSignIn calls this after each successful authentication.
    /// </summary>
    public static void SaveUserIdAndEmail()
    {
        PlayerManager.SetTemporarySocialUserId(Social.localUser.id);
        PlayerManager.SetTemporarySocialUserEmail(Social.localUser.userName);
    }

    /// <summary>
    /// Writes nothing itself: a successful sign-in raises onSaveDataProcess, a failed one
    /// onDoneFailEvent.
    /// </summary>
    public static void StartSaveProcess()
    {
        InternalSignIn(delegate (bool success)
        {
            if (success)
            {
                onSaveDataProcess?.Invoke();
            }
            else
            {
                onDoneFailEvent?.Invoke();
            }
        });
    }

    /// <summary>
    /// Never signs in; with no authenticated user or null data it fails at once. Exactly one of
    /// onDoneFailEvent or onDoneSaveData fires per call.
    /// </summary>
    public static void SendSaveData(Dictionary<string, object> data)
    {
        if (!IsSignedIn() || data == null)
        {
            onDoneFailEvent?.Invoke();
            return;
        }

        try
        {
            SavedGameStore.Write(Social.localUser.id, data);
        }
        catch (Exception e)
        {
            Debug.Log("SendSaveData fail : " + e.Message);
            onDoneFailEvent?.Invoke();
            // Without this return a failed write would also raise onDoneSaveData.
            return;
        }

        onDoneSaveData?.Invoke();
    }

    public static void GameDataLoad()
    {
        InternalSignIn(delegate (bool success)
        {
            if (!success)
            {
                onDoneFailEvent?.Invoke();
                return;
            }

            Dictionary<string, object> data;
            try
            {
                // A null from Read becomes an empty dictionary, so onLoadData listeners never
                // receive null.
                data = SavedGameStore.Read(Social.localUser.id) ?? new Dictionary<string, object>();
            }
            catch (Exception e)
            {
                Debug.Log("GameDataLoad fail : " + e.Message);
                onDoneFailEvent?.Invoke();
                return;
            }

            // Raised outside the try, so an exception from a listener is not reported as
            // onDoneFailEvent.
            onLoadData?.Invoke(data);
        });
    }

    /// <summary>
    /// A failed sign-in here shows nothing and raises no event.
    /// </summary>
    public static void ShowAchievementsUI()
    {
        InternalSignIn(delegate (bool success)
        {
            if (success)
            {
                Social.ShowAchievementsUI();
            }
        });
    }

    public static void ShowLeaderboardUI()
    {
        InternalSignIn(delegate (bool success)
        {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
        });
    }

    /// <summary>
    /// Each Report method is dropped unless already signed in; none of them starts a sign-in.
    /// </summary>
    public static void ReportClearStage(int v)
    {
        InternalReportScore(LEADERBOARD_CLEAR_STAGE, v);
    }

    public static void ReportContinuClear(int v)
    {
        InternalReportProgress(ACHIEVEMENT_CONTINU_CLEAR, v);
    }

    public static void ReportPerfectClear(int v)
    {
        InternalReportProgress(ACHIEVEMENT_PERFECT_CLEAR, v);
    }

    public static void ReportKillZombie(int v)
    {
        InternalReportProgress(ACHIEVEMENT_KILL_ZOMBIE, v);
    }

    public static void ReportKillZombieLeaderboard(int v)
    {
        InternalReportScore(LEADERBOARD_KILL_ZOMBIE, v);
    }

    public static void ReportClaymore(int v)
    {
        InternalReportProgress(ACHIEVEMENT_CLAYMORE, v);
    }

    public static void ReportFlame(int v)
    {
        InternalReportProgress(ACHIEVEMENT_FLAME, v);
    }

    public static void ReportWeaponUpgrade(int v)
    {
        InternalReportProgress(ACHIEVEMENT_WEAPON_UPGRADE, v);
    }

    /// <summary>
    /// Read from Social.localUser on each call; nothing is cached.
    /// </summary>
    static bool IsSignedIn()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// When already signed in the callback runs at once, synchronously; otherwise Authenticate's
    /// result is passed on after a success has stored the id and email. A null callback is allowed.
    /// </summary>
    static void InternalSignIn(Action<bool> callback)
    {
        if (IsSignedIn())
        {
            callback?.Invoke(true);
            return;
        }

        Social.localUser.Authenticate(delegate (bool success)
        {
            if (success)
            {
                SaveUserIdAndEmail();
            }

            callback?.Invoke(success);
        });
    }

    static void InternalReportProgress(string achievementId, int v)
    {
        if (IsSignedIn())
        {
            // Unity treats achievement progress as a percentage, 100 meaning done; v is widened to
            // double and the outcome is ignored.
            Social.ReportProgress(achievementId, v, delegate (bool success) { });
        }
    }

    static void InternalReportScore(string leaderboardId, int v)
    {
        if (IsSignedIn())
        {
            // ReportScore takes the score first and the board id second, the reverse of
            // ReportProgress.
            Social.ReportScore(v, leaderboardId, delegate (bool success) { });
        }
    }
}
