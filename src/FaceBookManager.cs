/*
 * Wraps the Facebook SDK for one scene object. Awake publishes the instance through Get and starts
 * SDK initialization. Login or LoginCall then request the public_profile read permission, and
 * AuthCallBack turns the answer into a user id, or the string "erro", for the registered callback.
 * After a successful login, DealWithFBMenu sends two Graph API requests whose handlers fill the
 * name label or append errors. Each handler writes to logstring, which Update copies into the
 * optional log label every frame along with a frame counter.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FaceBookManager : MonoBehaviour
{
    private static FaceBookManager instance = null;

    public UILabel id;
    public UILabel name;
    public UILabel log;

    public delegate void AuthCallBackLogin(string result);
    public AuthCallBackLogin tempCall = null;

    public static FaceBookManager Get()
    {
        return instance;
    }

    private void Awake()
    {
        // Get returns the most recently awoken instance, or null before any Awake has run.
        instance = this;
        // When the SDK is already initialized, init is not called, so ActivateApp is only signaled
        // from here on the first initialization.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(init, OnHideUnity);
        }
    }

    int logtime = 0;
    string logstring = string.Empty;

    void init()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {

            Debug.Log("Failed Facebook SDK");
            logstring += "\nFailed Facebook SDK";
        }
    }

    private void OnHideUnity(bool isGameShow)
    {
    }

    public void LogOut()
    {
        if (id != null)
        {
            id.text = string.Empty;
        }
        if (name != null)
        {
            name.text = string.Empty;
        }
        FB.LogOut();
    }

    //로그인 했을때!!
    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, AuthCallBack);
    }


    public void LoginCall(AuthCallBackLogin callBack)
    {
        // The callback stays stored after it fires, so a later plain Login also reports to it.
        tempCall = callBack;
        FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, AuthCallBack);

    }
    private void AuthCallBack(IResult result)
    {
        // Each login answer starts a fresh log, and the Graph API handlers append to it
        // afterwards.
        logstring = string.Empty;
        
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            logstring += result.Error;
            if (tempCall != null) tempCall("erro");

        }
        else
        {
            // A result with no error but also no active session is reported as "erro", just like
            // an error.
            if (FB.IsLoggedIn)
            {
                logstring += "\n로그인 성공 ";

                AccessToken aToken = AccessToken.CurrentAccessToken;

                if (id != null)
                {
                    id.text = aToken.UserId;
                }

                Debug.Log("FB is loggen in aToken:" + aToken + " user_id:" + aToken.UserId);
                logstring += "\nFB is loggen in aToken: " + aToken + " user_id: " + aToken.UserId;
                DealWithFBMenu(true);
				
				// The callback receives the Facebook user id, the same value shown in the id
				// label.
				if (tempCall != null) tempCall(aToken.UserId);
            }
            else
            {
					if (tempCall != null) tempCall("erro");
            }
        }
    }


    public void DealWithFBMenu(bool isLoggedIn)
    {
        if (isLoggedIn)
        {
            // Only first_name is requested, so DisplayUsername reads that single key from
            // ResultDictionary.
            FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUsername);
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic);

        }

    }


    void DisplayUsername(IResult result)
    {
        if (result.Error == null)
        {
            Debug.Log("[first_name]=" + result.ResultDictionary["first_name"]);
            if (name != null) name.text = result.ResultDictionary["first_name"].ToString();
        }
        else
        {
            Debug.Log(result.Error);
            logstring += result.Error;
        }
    }

    void DisplayProfilePic(IGraphResult result)
    {
        if (result.Texture != null)
        {
        }
        else
        {
            // Only the failure case has an effect here: the error text is appended to the log.
            logstring += result.Error;
        }
    }

    void Update()
    {
        if (log != null)
        {
            // logtime increases by one each frame, so the label shows a running frame count above
            // the log text.
            log.text = "web 용생성:" + logtime++ + "\n" + logstring;
        }
    }
}
