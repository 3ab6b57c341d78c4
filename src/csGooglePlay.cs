/*
 * Connects the game to Google Play Games and sends scores and leaderboard requests to the
 * leaderboard for csGameManager's current mode. It connects shortly after start and listens for
 * the connection result. Scores are submitted and leaderboards are shown only while connected;
 * ShowLeaderBoards otherwise starts a new connection attempt. On the first successful sign-in ever
 * recorded in csData, it uploads the stored best record for each of the four modes once.
 */
using UnityEngine;
using System.Collections;

public class csGooglePlay : MonoBehaviour
{
    #region Singleton
    private static csGooglePlay inst;
    /// <summary>
    /// Finds the scene instance on first access and caches it; returns null if no csGooglePlay
    /// exists in the scene.
    /// </summary>
    public static csGooglePlay Inst
    {
        get
        {
            if (inst == null)
            {
                inst = FindObjectOfType<csGooglePlay>();
            }
            return inst;
        }
    }
    #endregion
    #region UnityMethods
    void OnDestroy()
    {
        // The connection object may already be torn down during shutdown, so the handler is only
        // removed while it still exists.
        if (!GooglePlayConnection.IsDestroyed)
        {
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        }
    }
    void Awake()
    {
        // Subscribing in Awake, before Start calls Connect, means the result of that first
        // connection attempt reaches the handler.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
    }
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.3f);

        GooglePlayConnection.Instance.Connect();
    }
    #endregion
    #region FunctionCalls
    public void SubmitScore(int score)
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            // Any mode other than these four falls through without submitting.
            switch (csGameManager.Inst.mode)
            {
                case csGameManager.MODE.JUMP:
                    GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_JUMP", score);
                    break;
                case csGameManager.MODE.ZIGZAG:
                    GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_ZIGZAG", score);
                    break;
                case csGameManager.MODE.STEP_BACK:
                    GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_STEP_BACK", score);
                    break;
                case csGameManager.MODE.MEMORY:
                    GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_MEMORY", score);
                    break;
            }
        }
    }
    public void ShowLeaderBoards()
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            switch (csGameManager.Inst.mode)
            {
                case csGameManager.MODE.JUMP:
                    GooglePlayManager.Instance.ShowLeaderBoardById("LEADERBOARD_ID_JUMP");
                    break;
                case csGameManager.MODE.ZIGZAG:
                    GooglePlayManager.Instance.ShowLeaderBoardById("LEADERBOARD_ID_ZIGZAG");
                    break;
                case csGameManager.MODE.STEP_BACK:
                    GooglePlayManager.Instance.ShowLeaderBoardById("LEADERBOARD_ID_STEP_BACK");
                    break;
                case csGameManager.MODE.MEMORY:
                    GooglePlayManager.Instance.ShowLeaderBoardById("LEADERBOARD_ID_MEMORY");
                    break;
            }
        }
        else
        {
            // When not connected, the leaderboard is not shown even after this connect succeeds,
            // because the result handler does not open it; the player has to ask again.
            GooglePlayConnection.Instance.Connect();
        }
    }
    #endregion

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            // The flag is written before the uploads, so the local records are uploaded at most
            // once per saved data, even when later connections also succeed.
            if (!csData.Inst.GetBool(csWords.HAVE_EVER_SIGN_IN))
            {
                csData.Inst.Set(csWords.HAVE_EVER_SIGN_IN, true);
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_JUMP", csData.Inst.GetInt(csWords.RECORD));
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_ZIGZAG", csData.Inst.GetInt(csWords.ZIGZAG_RECORD));
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_STEP_BACK", csData.Inst.GetInt(csWords.STEPBACK_RECORD));
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_MEMORY", csData.Inst.GetInt(csWords.MEMORY_RECORD));
            }
        }
    }
}
