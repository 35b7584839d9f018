/*
 * Signs the player into Google Play Games and exposes achievements. Awake builds a default client
 * configuration and activates PlayGamesPlatform, which LogOut relies on when it casts
 * Social.Active. LoginCall and Login both authenticate, set isConnect, fill the id and name labels
 * and start coLogin, which waits frame by frame for the id token and then the email. LoginCall
 * hands the player id or "erro" to its callback, while Login only logs. CheckLogin,
 * UnlockAchievement and ShowAchievementUI all depend on isConnect, which only a successful
 * authentication sets and LogOut clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GooglePlayManager : MonoBehaviour
{
    private static GooglePlayManager instance = null;

    public UILabel id;
    public UILabel name;
    public UILabel log;

    public delegate void AuthCallBackLogin(string id);

    public static GooglePlayManager Get()
    {
        return instance;
    }


    private void Awake()
    {
        instance = this;
        Init(true);
    }


    /// <summary>
    /// isConnect reflects the last authentication callback or LogOut; it is not a live query of the
    /// platform.
    /// </summary>
    bool isConnect = false;
    public bool CheckLogin()
    {
        return isConnect;
    }

    private void Init(bool _debug = false)
    {
        isConnect = false;
        // The builder is built with no options, so the default client configuration is used.
        PlayGamesClientConfiguration builder =
            new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(builder);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the Social.Active implementation, which coLogin, LogOut
        // and ShowAchievementUI reach through Social.
        PlayGamesPlatform.Activate();
    }

    public void LoginCall(AuthCallBackLogin callBack)
    {
        string rid = string.Empty;
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            if (success)
            {
                isConnect = true;

                // The log is reset only on success; on failure the message is appended to whatever
                // the log already holds.
                logstring = string.Empty;
                logstring += "\nsuccess Google Play Console logged in!!";
                logstring += "\nemail:[ " + PlayGamesPlatform.Instance.GetUserEmail() + "] ";

                if (id != null)
                {
                    id.text = "id: " + PlayGamesPlatform.Instance.GetUserId();
                }
                if (name != null)
                {
                    name.text = "name: " + PlayGamesPlatform.Instance.localUser.userName;
                }

                logstring += "\nlocal_id: " + PlayGamesPlatform.Instance.localUser.id;
                logstring += "\nDisplayName: " + PlayGamesPlatform.Instance.GetUserDisplayName();

                logstring += "\nStartCoroutine";
                // coLogin runs alongside, and the callback below fires without waiting for the
                // token or email.
                StartCoroutine(coLogin());

                rid = PlayGamesPlatform.Instance.GetUserId();

                // The callback gets the same player id shown in the id label, without its "id: "
                // prefix.
                callBack(rid);
            }
            else
            {
                logstring += "\nLogin failed :" + Social.Active;
                if (callBack != null) callBack("erro");

            }
        });

    }


    //로그인 아이디와 id
    public string Login()
    {
        string rid = string.Empty;
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            if (success)
            {
                isConnect = true;

                logstring = string.Empty;
                logstring += "\nsuccess Google Play Console logged in!!";
                logstring += "\nemail:[ " + PlayGamesPlatform.Instance.GetUserEmail() + "] ";

                if (id != null)
                {
                    id.text = "id: " + PlayGamesPlatform.Instance.GetUserId();
                }
                if (name != null)
                {
                    name.text = "name: " + PlayGamesPlatform.Instance.localUser.userName;
                }

                logstring += "\nlocal_id: " + PlayGamesPlatform.Instance.localUser.id;
                logstring += "\nDisplayName: " + PlayGamesPlatform.Instance.GetUserDisplayName();

                logstring += "\nStartCoroutine";
                StartCoroutine(coLogin());

                rid = PlayGamesPlatform.Instance.GetUserId();

                Debug.Log("[gw]logstring=" + logstring);
            }
            else
            {
                logstring += "\nLogin failed :" + Social.Active;
                Debug.Log("[gw]logstring=" + logstring);

                rid = string.Empty;
            }
        });

        // The return value is rid as it stands when Authenticate returns; anything the callback
        // assigns later does not reach the caller.
        return rid;
    }




    IEnumerator coLogin()
    {
        logstring += "\ncoLogin...";
        // Polls once per frame with no timeout, so the coroutine lives until a token arrives or
        // the object is destroyed.
        while (string.IsNullOrEmpty(((PlayGamesLocalUser)Social.localUser).GetIdToken()))
        {
            yield return null;
        }
        logstring += "\nnCoToken: received";

        // The email is awaited only after the token, so its log line always follows the token
        // line.
        while (string.IsNullOrEmpty(((PlayGamesLocalUser)Social.localUser).Email))
        {
            yield return null;
        }
        logstring += "\nEmail:" + ((PlayGamesLocalUser)Social.localUser).Email;

        yield return null;
    }

    public void LogOut()
    {
        logstring = "logout";
        // From here on, UnlockAchievement and ShowAchievementUI return immediately until a new
        // login succeeds.
        isConnect = false;
        ((PlayGamesPlatform)Social.Active).SignOut();
        if (id != null) id.text = "id:none";
        if (name != null) name.text = "name:none";

    }
    int logtime = 0;
    string logstring = string.Empty;


    void Update()
    {
        if (log != null)
        {
            log.text = "web 용생성:" + logtime++ + "\n" + logstring;

        }
    }

    public void UnlockAchievement(string uid)
    {
        if (isConnect == false) return;
        // A progress of 100 marks the achievement as fully achieved; the null callback ignores the
        // outcome.
        PlayGamesPlatform.Instance.ReportProgress(uid, 100d, null);
    }

    public void ShowAchievementUI()
    {
        if (isConnect == false) return;
        Social.ShowAchievementsUI();
    }
}
