/*
 * Plays the login, logout, share and ad flows through Host.Step, using a stub Facebook account and
 * an empty database. The constructor gives each test a fresh server, a logged-out stored id, and
 * an account with id 7 and one friend, id 8. Tests edit FB.Account before LogIn to refuse the
 * login or remove the email. Console output is captured so tests can assert on what scripts and
 * stubs print, and timed waits expose the delayed storing of the id.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class PlayerServicesJobsTests
{
    readonly DbBaseTransactions db = new DbBaseTransactions();

    public PlayerServicesJobsTests()
    {
        Run.FreshDatabase();
        PlayerPrefs.SetString("PlayerFacebookId", "");
        // Setting this account to null makes the next login fail with "cancelled".
        FB.Account = new Dictionary<string, object>
        {
            ["id"] = "7", ["email"] = "a@b.example", ["first_name"] = "Ada", ["last_name"] = "Lee",
            ["friends"] = new List<object> { new Dictionary<string, object> { ["id"] = "8", ["name"] = "Bo Ray" } },
        };
    }

    /// <summary>As a player does: the menu opens, then Connect is pressed.</summary>
    static string LogIn() => Run.Capture(() =>
    {
        Host.Step("load:Menu");
        Host.Step("wait:1.5");
        Host.Step("click:FacebookManage.Login");
    });

    [Fact]
    public void LoginSavesANewPlayerThenStoresTheIdAndReloadsTheMenu()
    {
        LogIn();
        PlayerValuesModel values = db.GetPalyersValue("7");
        // A first login writes the default values row: best and wheel scores of 0 and a BrainMoney
        // of 200.
        Assert.Equal(("0", "0", "200"), (values.BestScore, values.WheelScore, values.BrainMoney));
        PlayerInfoModel player = db.GetPalyer("7");
        Assert.Equal(("Ada", "Lee", "a@b.example", FacebookManage.photoURL), (player.Name, player.Surname, player.Email, player.ProfilePicture));
        Assert.Contains("/7/", player.ProfilePicture);
        Assert.NotEmpty(player.CreatedDate);
        Assert.Equal(new[] { "8" }, db.GetAllFriendsID("7").Keys);

        GameObject menu = GameObject.Find("ScoreManager");
        // The id is written about one second after login: it is still empty at 0.9 s and set by
        // 1.1 s, when the menu has also reloaded as a new ScoreManager object.
        Host.Step("wait:0.9");
        Assert.Equal("", PlayerPrefs.GetString("PlayerFacebookId"));
        Host.Step("wait:0.2");
        Assert.Equal("7", PlayerPrefs.GetString("PlayerFacebookId"));
        Assert.NotSame(menu, GameObject.Find("ScoreManager"));

        // A second login for a known player keeps the stored values, so the raised best of 90
        // survives.
        db.AddUpdateField("Values", "7", "BestScore", "90");
        Host.Step("click:FacebookManage.Login");
        Assert.Equal("90", db.GetPalyersValue("7").BestScore);
    }

    [Fact]
    public void RefusedLoginLogsTheErrorAndSavesNothing()
    {
        FB.Account = null;
        string log = LogIn() + Run.Capture(() => Host.Step("wait:1.5"));
        Assert.Contains("Error during login: cancelled", log);
        Assert.NotNull(GameObject.Find("SettingPanel/FbConnectButton"));
        // The empty-collection fallback covers GetAllPalyers returning null when no player exists.
        Assert.Empty(db.GetAllPalyers() ?? new Dictionary<string, PlayerInfoModel>());
        Assert.Equal("", PlayerPrefs.GetString("PlayerFacebookId"));
    }

    [Fact]
    public void LoginWithoutEmailStillStoresThePlayer()
    {
        // A missing email is stored as an empty string, and the rest of the login still goes
        // through.
        FB.Account.Remove("email");
        LogIn();
        Host.Step("wait:1.2");
        Assert.Equal("7", PlayerPrefs.GetString("PlayerFacebookId"));
        Assert.Equal(("Ada", ""), (db.GetPalyer("7").Name, db.GetPalyer("7").Email));
    }

    [Fact]
    public void MenuOfALoggedInPlayerHidesConnectAndShowsLogout()
    {
        LogIn();
        Host.Step("wait:2.5");
        Assert.Null(GameObject.Find("SettingPanel/FbConnectButton"));
        Assert.NotNull(GameObject.Find("SettingPanel/FacebookLogout"));
    }

    [Fact]
    public void LogoutClearsTheIdAndReloadsTheMenu()
    {
        LogIn();
        Host.Step("wait:2.5");
        GameObject menu = GameObject.Find("ScoreManager");
        // Clearing the flag first lets the assertion show that logout and the menu reload set it
        // back to 1.
        SettingsManager.flag = 0;
        Host.Step("click:FacebookManage.LogOut");
        Host.Step("wait:1.2");
        Assert.Equal("", PlayerPrefs.GetString("PlayerFacebookId"));
        Assert.False(FB.IsLoggedIn);
        Assert.NotSame(menu, GameObject.Find("ScoreManager"));
        Assert.Null(GameObject.Find("SettingPanel/FacebookLogout"));
        Assert.Equal(1, SettingsManager.flag);
    }

    [Fact]
    public void ShareAndInvitePostThroughFacebook()
    {
        Host.Step("load:Menu");
        string log = Run.Capture(() => { Host.Step("click:FacebookManage.Share"); Host.Step("click:FacebookManage.Invite"); });
        Assert.Contains("[facebook] would share link https://game.example/ \"This game is awesome!\"", log);
        Assert.Contains("[facebook] would send app request \"Check this super game!\": \"I dont think you can beat me.\"", log);
    }

    [Fact]
    public void ScreenshotIsSharedFromTheAlertAndTheStoreLinkFromShareUrl()
    {
        string shot = Path.Combine(Application.persistentDataPath, "ShareScoreSS.png");
        // Deleting the file first means the existence check can only pass on a new capture.
        File.Delete(shot);
        Host.Step("load:GameOver");
        // The file exists by 0.45 s, but the alert has not appeared yet. It shows only after the
        // further 0.1 s wait below.
        string early = Run.Capture(() => { Host.Step("click:ShareAndRate.TakeAShoot"); Host.Step("wait:0.45"); });
        Assert.True(File.Exists(shot));
        Assert.DoesNotContain("[alert]", early);
        string log = Run.Capture(() => { Host.Step("wait:0.1"); Host.Step("alert:2"); Host.Step("click:ShareAndRate.ShareUrl"); });
        Assert.Contains("[alert] Share It Now!", log);
        Assert.Contains($"[share] image {shot} ({new FileInfo(shot).Length} bytes)", log);
        Assert.Matches("\\[share\\] url https://\\S+", log);
    }

    [Fact]
    public void GameOverShowsOneInterstitialAndTheWheelRemovesTheBanner()
    {
        // Across the game-over load, the wait and the Wheel load, exactly one interstitial is
        // logged, and loading Wheel destroys the banner.
        string log = Run.Capture(() => { Host.Step("load:GameOver"); Host.Step("wait:1"); Host.Step("load:Wheel"); });
        Assert.Single(Regex.Matches(log, "interstitial shown"));
        Assert.Contains("[ads] banner destroyed", log);
    }
}
