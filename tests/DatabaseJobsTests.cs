/*
 * Runs the scripts against an empty database that Run.FreshDatabase starts anew for every test. It
 * checks the DbBaseTransactions read and write methods, the game-over and leaderboard results, and
 * the coroutine requests of FirebaseDatabeseProcess. Scene tests move the game with Host.Step
 * commands (load, click, wait) and then read UI text, PlayerPrefs and stored values. Fixtures are
 * seeded through the same db calls the game uses, so each assertion reads back through the code
 * under test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DatabaseJobsTests
{
    readonly DbBaseTransactions db = new DbBaseTransactions();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server on a free
    /// loopback port, and DbBaseTransactions.DatabaseUrl points at it.
    /// </summary>
    public DatabaseJobsTests() => Run.FreshDatabase();

    /// <summary>
    /// AddValues writes the default values row, and only BestScore is then overwritten. The
    /// leaderboard ranking therefore depends on the bestScore argument alone.
    /// </summary>
    void Player(string id, string name, int bestScore)
    {
        db.AddUpdatePlayerModel(id, new PlayerInfoModel { ID = id, Name = name, Surname = "S" + id, ProfilePicture = "file:///" + id });
        db.AddValues(id);
        db.AddUpdateField("Values", id, "BestScore", bestScore.ToString());
    }

    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// Leaves exactly one wheel point. Loading Menu resets the game counters, a fresh Wheel round
    /// with 60 seconds left takes one Success click, and the one-second wait lets that answer be
    /// counted.
    /// </summary>
    static void EarnOneWheelPoint()
    {
        Wheel.time = 60;
        Wheel.correct = 0;
        Host.Step("load:Menu");
        Host.Step("load:Wheel");
        Host.Step("click:Wheel.Success");
        Host.Step("wait:1");
    }

    [Fact]
    public void GameOverLoggedInRaisesTheStoredScoresThatTheNewOnesReach()
    {
        ScreenCapture.CaptureScreenshot("picture.png");
        string picture = new Uri(Path.Combine(Application.persistentDataPath, "picture.png")).AbsoluteUri;
        db.AddUpdatePlayerModel("7", new PlayerInfoModel { ID = "7", Name = "Ada", ProfilePicture = picture });
        db.AddValues("7");
        db.AddUpdateField("Values", "7", "BestScore", "50");
        PlayerPrefs.SetString("PlayerFacebookId", "7");
        EarnOneWheelPoint();

        Host.Step("load:GameOver");

        Assert.Equal(new[] { "0 BP", "0 BP", "1 BP", "0 BP", "1 BP" }, new[] { "MemoryScore", "HoleScore", "WheelScore", "CalculateScore", "TotalScore" }.Select(Text));
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        PlayerValuesModel values = db.GetPalyersValue("7");
        // The stored best of 50 is kept because the new total of 1 does not reach it. WheelScore
        // rises from its default of 0 to 1, and MemoryScore stays 0.
        Assert.Equal(("50", "1", "0"), (values.BestScore, values.WheelScore, values.MemoryScore));
        Assert.Equal("Ada", Text("Name"));
        Sprite pp = GameObject.Find("PP").GetComponent<Image>().sprite;
        Assert.Equal((1080, 1920), (pp.texture.width, pp.texture.height));

        // With ProfilePicture pointing at a path this test never wrote, the next game-over load
        // falls back to an 8 by 8 texture instead of the screenshot's size.
        db.AddUpdateField("Players", "7", "ProfilePicture", picture + ".missing");
        Host.Step("load:GameOver");
        pp = GameObject.Find("PP").GetComponent<Image>().sprite;
        Assert.Equal((8, 8), (pp.texture.width, pp.texture.height));
    }

    [Fact]
    public void GameOverLoggedOutLeavesTheDatabaseAlone()
    {
        db.AddValues("7");
        // An empty id counts as logged out. The screen still shows the point and the local best
        // still updates, but the stored values of player 7 keep their defaults and no name is
        // shown.
        PlayerPrefs.SetString("PlayerFacebookId", "");
        EarnOneWheelPoint();

        Host.Step("load:GameOver");

        Assert.Equal("1 BP", Text("WheelScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("0", db.GetPalyersValue("7").WheelScore);
        Assert.Equal("", Text("Name"));
    }

    [Fact]
    public void LeaderBoardsRankTheTopTenTheFriendsAndSelf()
    {
        // Best scores fall by ten per player: p1 gets (13 - 1) * 10 = 120 and p12 gets 10, so the
        // rank order is p1 through p12.
        for (int i = 1; i <= 12; i++) Player("p" + i, "Name" + i, (13 - i) * 10);
        db.AddUpdateField("Friends", "p4", "p5", "");
        db.AddUpdateField("Friends", "p4", "p3", "");
        db.AddUpdateField("Friends", "p13", "p3", "");

        var board = db.GetLeaderBoard("p12");
        // The board lists the top ten, then the caller p12 at its true rank of 12. p11, ranked
        // between them, is left out.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "p" + i).Append("p12"), board.Select(r => r.ID));
        Assert.Equal(Enumerable.Range(1, 10).Append(12), board.Select(r => r.Index));
        Assert.Equal(new[] { "p12" }, board.Where(r => r.Self).Select(r => r.ID));
        Assert.Equal("Name1", board[0].Name);

        // A friends board includes the caller's own row and is sorted by best score (p3 100, p4
        // 90, p5 80), with ranks counted from 1.
        var friends = db.GetAllFriendsValueBoard("p4");
        Assert.Equal(new[] { "p3", "p4", "p5" }, friends.Select(r => r.ID));
        Assert.Equal(new[] { "100", "90", "80" }, friends.Select(r => r.BestScore));
        Assert.Equal(new[] { 1, 2, 3 }, friends.Select(r => r.Index));
        Assert.Equal(new[] { "p4" }, friends.Where(r => r.Self).Select(r => r.ID));
        // p13 has no values row, so only its friend p3 appears on its board.
        Assert.Equal(new[] { "p3" }, db.GetAllFriendsValueBoard("p13").Select(r => r.ID));
    }

    [Fact]
    public void PlayerDataIsSavedAndReadBack()
    {
        db.AddValues("n1");
        PlayerValuesModel values = db.GetPalyersValue("n1");
        Assert.Equal(("0", "200", "0"), (values.BestScore, values.BrainMoney, values.WheelScore));
        Assert.Null(db.GetPalyer("nobody"));

        db.AddUpdatePlayerModel("n2", new PlayerInfoModel { ID = "n2", Name = "Bo" });
        Assert.True(DateTime.TryParse(db.GetPalyer("n2").CreatedDate, out _));
        db.AddUpdatePlayerJson("n3", "{\"ID\":\"n3\",\"Name\":\"Cy\"}");
        Assert.Equal(new[] { "n2", "n3" }, db.GetAllPalyers().Keys);

        db.AddUpdateField("Values", "n1", "BrainMoney", "150");
        // GetFieldValue returns the field's raw JSON, so a string value comes back with its
        // quotes.
        Assert.Equal("\"150\"", db.GetFieldValue("Values", "n1", "BrainMoney"));

        db.AddUpdateField("Friends", "n1", "n2", "");
        db.AddUpdateField("Friends", "n1", "n3", "");
        db.AddValues("n2");
        Assert.Equal(new[] { "n2", "n3" }, db.GetAllFriendsID("n1").Keys);
        Assert.Equal(new[] { "Bo", "Cy" }, db.GetAllFriendsInfo("n1").Select(p => p.Name));
        // n3 has no values row, so its slot is null. The results keep the order of the friend ids,
        // and n2 shows the default of 200.
        Assert.Equal(new[] { "200", null }, db.GetAllFriendsValue("n1").Select(v => v?.BrainMoney));
        Assert.Empty(db.GetAllFriendsValue("n2"));

        (FacebookManage.PID, FacebookManage.PEmail, FacebookManage.PFirstName, FacebookManage.PLastName, FacebookManage.photoURL) = ("n4", "d@e.example", "Di", "Eve", "file:///p");
        SaveUpdateDatabase.SavePlayerInfoToDatabase();
        PlayerInfoModel saved = db.GetPalyer("n4");
        Assert.Equal(("n4", "d@e.example", "Di", "Eve", "file:///p"), (saved.ID, saved.Email, saved.Name, saved.Surname, saved.ProfilePicture));
    }

    /// <summary>
    /// Steps a coroutine to the end on the calling thread with MoveNext alone and returns what it
    /// printed to Console. Yielded values are not followed.
    /// </summary>
    static string RunToEnd(IEnumerator coroutine) => Run.Capture(() => { while (coroutine.MoveNext()) { } });

    [Fact]
    public void RequestsReachTheDatabase()
    {
        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        string url = DbBaseTransactions.DatabaseUrl;

        Assert.Contains("Received: {\"a\":1}", RunToEnd(firebase.PutRequest(url + "T/x.json", "{\"a\":1}")));
        Helpers.WaitCoroutine(firebase.GetData(url + "T/x.json"));
        Assert.Equal("{\"a\":1}", FirebaseDatabeseProcess.responseData);
        Assert.Contains("Received: {\"a\":1}", RunToEnd(firebase.GetRequest(url + "T/x.json")));

        RunToEnd(firebase.PutRequestWithModel(url + "T/m.json", new PlayerValuesModel { BrainMoney = "5" }));
        Helpers.WaitCoroutine(firebase.GetData(url + "T/m/BrainMoney.json"));
        Assert.Equal("\"5\"", FirebaseDatabeseProcess.responseData);

        string posted = RunToEnd(firebase.PostRequest(url + "T/list.json", "\"hi\""));
        // The post reply carries a generated child key under "name". The JSON starts at the first
        // brace of the captured log.
        string key = Newtonsoft.Json.Linq.JObject.Parse(posted.Substring(posted.IndexOf('{')))["name"].ToString();
        Helpers.WaitCoroutine(firebase.GetData(url + "T/list/" + key + ".json"));
        Assert.Equal("\"hi\"", FirebaseDatabeseProcess.responseData);

        Assert.Contains("Deleted", RunToEnd(firebase.DeleteRequest(url + "T/list/" + key + ".json")));
        Helpers.WaitCoroutine(firebase.GetData(url + "T/list/" + key + ".json"));
        Assert.Equal("null", FirebaseDatabeseProcess.responseData);

        WWWForm form = new WWWForm();
        form.AddField("Score", "7");
        Assert.Contains("Score=7", RunToEnd(firebase.PostRequest(url + "T.json", form)));
        Assert.Contains("my file data", RunToEnd(firebase.PostRequestMultipart(url + "T.json")));
        // Nothing in the test answers on this loopback port, so the request fails and the
        // coroutine logs the error instead of throwing.
        Assert.Contains("Error While Sending", RunToEnd(firebase.GetRequest("http://127.0.0.1:1/T.json")));
    }
}
