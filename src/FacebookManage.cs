/*
 * Signs the player in with Facebook and keeps their details in static fields that other scripts
 * read. Awake initialises the SDK. Login asks for friend and email permissions, and on success
 * ShowUI fetches the profile. FieldCallBack then fills the static fields, adds the player to the
 * database if absent, saves it and requests the friend list. One second later the id is stored in
 * PlayerPrefs and the Menu scene reloads; LogOut clears that stored id. Update, when a game start
 * is flagged, shows the connect or logout button based on the stored id.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FacebookManage : MonoBehaviour
{
    public static List<string> friendsIDs = new List<string>();
    public static string PFirstName = string.Empty;
    public static string PLastName = string.Empty;
    public static string PEmail = string.Empty;
    public static string PID = string.Empty;

    public static bool isFBlogedIn;
    public static string photoURL;
    private double loadingCount;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (ScoreManager.isGameStarted == true)
        {
            PID = PlayerPrefs.GetString("PlayerFacebookId");
            // An empty stored id means no login has completed, or LogOut cleared it.
            if (PlayerPrefs.GetString("PlayerFacebookId") != string.Empty)
            {
                GameObject.Find("SettingPanel/FbConnectButton").SetActive(false);
                GameObject.Find("SettingPanel/FacebookLogout").SetActive(true);
            }
            else
            {
                GameObject.Find("SettingPanel/FacebookLogout").SetActive(false);
                SettingsManager.flag = 1;
            }

            loadingCount = 0;
            // Clearing the flag makes this block run once per game start rather than searching the
            // settings panel every frame.
            ScoreManager.isGameStarted = false;
        }
    }

    void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallBack, null, null);
        }
    }

    void InitCallBack()
    {
        Debug.Log("FB has been initiased.");
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string>() { "user_friends", "email" }, LoginCallBack);
    }

    void LoginCallBack(ILoginResult result)
    {
        // Only a login with no error that was not cancelled goes on to fetch the profile.
        if (result.Error == null && !result.Cancelled)
        {
            Debug.Log("FB has logged in.");
            ShowUI();
            GameObject.Find("SettingPanel/FbConnectButton").SetActive(false);
        }
        else
        {
            Debug.Log("Error during login: " + (result.Cancelled ? "cancelled" : result.Error));
        }
    }

    void ShowUI()
    {
        if (FB.IsLoggedIn)
        {
            // The friends are asked for in FieldCallBack, once PID is set.
            FB.API("me?fields=email,first_name,last_name", HttpMethod.GET, FieldCallBack);
        }
    }
    void FieldCallBack(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error during login: " + result.Error);
            return;
        }
        IDictionary<string, object> p = result.ResultDictionary;
        // The email is missing when the player declines its permission, and is then left empty.
        PID = p["id"].ToString();
        PEmail = p.ContainsKey("email") ? p["email"].ToString() : string.Empty;
        PFirstName = p["first_name"].ToString();
        PLastName = p["last_name"].ToString();
        // For id 42 the address ends in /42/picture?type=small.
        photoURL = "https://graph.facebook.com/" + p["id"].ToString() + "/picture?type=small";
        DbBaseTransactions dbTrans = new DbBaseTransactions();
        // A player row is added only when none exists for this id, so logging in again does not
        // add a second one.
        if (dbTrans.GetPalyer(PID) == null)
        {
            dbTrans.AddValues(PID);
        }

        SaveUpdateDatabase.SavePlayerInfoToDatabase();
        FB.API("me/friends", HttpMethod.GET, FriendCallBack);
        StartCoroutine(wait());

    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        // The id is saved only here, after the wait, so a failed profile fetch leaves the player
        // marked as logged out.
        PlayerPrefs.SetString("PlayerFacebookId", PID);
        SceneManager.LoadScene("Menu");

    }


    public void LogOut()
    {
        FB.LogOut();
        PlayerPrefs.SetString("PlayerFacebookId", string.Empty);
        SceneManager.LoadScene("Menu");
    }

    public void Share()
    {
        FB.ShareLink(new Uri("https://game.example/"),
                     "This game is awesome!",
                     "A description of the game.",
                     new Uri("https://game.example/share.png"));
    }


    public void Invite()
    {
        FB.AppRequest("I dont think you can beat me.", null, null, null, null, string.Empty, "Check this super game!", null);
    }

    void FriendCallBack(IGraphResult result)
    {
        DbBaseTransactions dbTrans = new DbBaseTransactions();

        IDictionary<string, object> frinedslist = result.ResultDictionary;
        // Each friend in the data list is a dictionary; its id is written as a field of this
        // player's Friends record with an empty value.
        List<object> friends = (List<object>)frinedslist["data"];

        foreach (object user in friends)
        {
            Dictionary<string, object> friendItem = (Dictionary<string, object>)user;
            if (PID != string.Empty)
            {
                dbTrans.AddUpdateField("Friends", PID, friendItem["id"].ToString(),string.Empty);
            }
        }
    }

    void Loading()
    {

    }

}
