/*
 * Reads and writes player records, friend lists and score values in a JSON database reached over
 * REST paths built from DatabaseUrl. Every call creates a FirebaseDatabeseProcess, blocks on its
 * request through Helpers.WaitCoroutine, and then reads the static
 * FirebaseDatabeseProcess.responseData, so the wait must finish before that shared field is read.
 * The board methods join the Values table with the Players table by key and rank rows by
 * BestScore.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class DbBaseTransactions
{
    /// <summary>
    /// The database's base address; every address below is built from it.
    /// </summary>
    public static string DatabaseUrl = "https://scores-db.example/";

    public DbBaseTransactions()
    {

    }

    public Dictionary<string, PlayerInfoModel> GetAllPalyers()
    {

        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        Helpers.WaitCoroutine(firebase.GetData(DatabaseUrl + "Players.json"));

        // Deserializes into a dictionary keyed by each record's key under Players.
        return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, PlayerInfoModel>>(FirebaseDatabeseProcess.responseData);

    }

    public PlayerInfoModel GetPalyer(string PlayerID)
    {

        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        Helpers.WaitCoroutine(firebase.GetData(DatabaseUrl + "Players/" + PlayerID + ".json"));

        // An empty response body is treated as a missing player.
        if (FirebaseDatabeseProcess.responseData == String.Empty)
        {
            return null;
        }

        return Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerInfoModel>(FirebaseDatabeseProcess.responseData);

    }

    public Dictionary<string, string> GetAllFriendsID(string PlayerID)
    {

        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        Helpers.WaitCoroutine(firebase.GetData(DatabaseUrl + "Friends/" + PlayerID + ".json"));

        // A missing friends node deserializes to null, so an empty dictionary is returned instead
        // and callers can loop without a null check. Only the keys are used as friend IDs.
        return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(FirebaseDatabeseProcess.responseData) ?? new Dictionary<string, string>();

    }

    public List<PlayerInfoModel> GetAllFriendsInfo(string PlayerID)
    {

        List<PlayerInfoModel> allFriendsInfo = new List<PlayerInfoModel>();

        Dictionary<string, string> friends = GetAllFriendsID(PlayerID);

        // An exception from any fetch ends the loop and is swallowed, so the list keeps only the
        // friends read before it. An entry may also be null where GetPalyer found no record.
        try
        {
            foreach (KeyValuePair<string, string> item in friends)
            {
                allFriendsInfo.Add(GetPalyer(item.Key));
            }
        }
        catch (Exception)
        {

        }

        return allFriendsInfo;

    }

    public List<PlayerValuesModel> GetAllFriendsValue(string PlayerID)
    {
        List<PlayerValuesModel> allFriendsValue = new List<PlayerValuesModel>();

        Dictionary<string, string> friends = GetAllFriendsID(PlayerID);

        // Unlike GetAllFriendsInfo, an exception here reaches the caller, and missing values come
        // back as null entries.
        foreach (KeyValuePair<string, string> item in friends)
        {
            allFriendsValue.Add(GetPalyersValue(item.Key));
        }

        return allFriendsValue;

    }

    public List<PlayerScoreAndInfo> GetAllFriendsValueBoard(string PlayerID)
    {

        Dictionary<string, string> playerFriends = GetAllFriendsID(PlayerID);


        List<PlayerScoreAndInfo> allFriendScore = new List<PlayerScoreAndInfo>();


        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        Helpers.WaitCoroutine(firebase.GetData(DatabaseUrl + "Values.json"));
        var AllValues = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, PlayerValuesModel>>(FirebaseDatabeseProcess.responseData);

        var index = 0;

        // Keeps only the Values entries whose key is one of the player's friend IDs.
        var boardValues = AllValues.Where(r => playerFriends.Select(p => p.Key).Contains(r.Key)).ToList();

        var selfValues = AllValues.FirstOrDefault(r => r.Key == PlayerID);

        // FirstOrDefault on a dictionary returns a default pair with a null Key when nothing
        // matches, so the player is added only if they have a Values entry.
        if (selfValues.Key != null)
        {
            boardValues.Add(selfValues);
        }

        // GetAllPalyers runs once here, but the Where is lazy and scans the returned dictionary
        // again on each lookup in the loop below. It matches on the record's ID field, while the
        // loop matches on its key, so a row gets profile data only when the two agree.
        var filteredInfoModel = GetAllPalyers().Where(r => boardValues.Select(x => x.Key).Contains(r.Value.ID));

        // BestScore is a string and is parsed as an int for ranking, so a non-numeric value
        // throws. Index counts up from 1 in this order; for example, scores "40", "90" and "70"
        // get indexes 3, 1 and 2.
        foreach (var item in boardValues.OrderByDescending(r => int.Parse(r.Value.BestScore)))
        {

            var selectedInfoModel = filteredInfoModel.FirstOrDefault(r => r.Key == item.Key).Value;

            index++;

            allFriendScore.Add(new PlayerScoreAndInfo
            {
                ID = item.Key,
                BestScore = item.Value.BestScore,
                Name = selectedInfoModel?.Name.Replace('"', ' '),
                Index = index,
                Surname = selectedInfoModel?.Surname,
                BlackHoleScore = item.Value.BlackHoleScore,
                CalculatorScore = item.Value.CalculatorScore,
                MemoryScore = item.Value.MemoryScore,
                WheelScore = item.Value.WheelScore,
                ProfilePicture = selectedInfoModel?.ProfilePicture,
                Self = false,
            });

        }

        var selfModel = allFriendScore.FirstOrDefault(r => r.ID == PlayerID);

        if (selfModel != null)
        {
            selfModel.Self = true;
        }

        // Rows are already in score order; LINQ ordering is stable, so players with equal scores
        // keep their indexes in sequence.
        return allFriendScore.OrderByDescending(r => int.Parse(r.BestScore)).ToList();

    }

    public PlayerValuesModel GetPalyersValue(string PlayerID)
    {

        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        // An empty response body is treated as a player with no values.
        Helpers.WaitCoroutine(firebase.GetData(DatabaseUrl + "Values/" + PlayerID + ".json"));

        if (FirebaseDatabeseProcess.responseData == String.Empty)
        {
            return null;
        }

        return Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerValuesModel>(FirebaseDatabeseProcess.responseData);

    }

    public List<PlayerScoreAndInfo> GetLeaderBoard(string playerID)
    {

        List<PlayerScoreAndInfo> leaderBoard = new List<PlayerScoreAndInfo>();


        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        Helpers.WaitCoroutine(firebase.GetData(DatabaseUrl + "Values.json"));
        var AllValues = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, PlayerValuesModel>>(FirebaseDatabeseProcess.responseData);

        var index = 0;
        // Every player is ranked once here; this full list supplies both the top ten and the
        // player's true rank.
        var allValues = AllValues.OrderByDescending(r => int.Parse(r.Value.BestScore)).ToList();

        var allValuesTopTen = allValues.Take(10).ToList();

        // A player outside the top ten is appended as an eleventh row.
        if (!allValuesTopTen.Any(r => r.Key == playerID))
        {
            var selfValues = allValues.Where(r => r.Key == playerID).FirstOrDefault();

            if (selfValues.Key != null)
            {
                allValuesTopTen.Add(selfValues);
            }
        }

        var filteredInfoModel = GetAllPalyers().Where(r => allValuesTopTen.Select(x => x.Key).Contains(r.Value.ID));


        foreach (var item in allValuesTopTen)
        {

            var selectedInfoModel = filteredInfoModel.FirstOrDefault(r => r.Key == item.Key).Value;

            index++;

            leaderBoard.Add(new PlayerScoreAndInfo
            {
                ID = item.Key,
                BestScore = item.Value.BestScore,
                Name = selectedInfoModel?.Name.Replace('"', ' '),
                Index = index,
                Surname = selectedInfoModel?.Surname,
                BlackHoleScore = item.Value.BlackHoleScore,
                CalculatorScore = item.Value.CalculatorScore,
                MemoryScore = item.Value.MemoryScore,
                WheelScore = item.Value.WheelScore,
                ProfilePicture = selectedInfoModel?.ProfilePicture,
                Self = false,
            });

        }

        var selfModel = leaderBoard.FirstOrDefault(r => r.ID == playerID);

        if (selfModel == null)
        {
            return leaderBoard.OrderByDescending(r => int.Parse(r.BestScore)).ToList();
        }

        // Index is set to the rank in the full list rather than the row number. For example, a
        // player ranked 25th is the eleventh row with Index 25.
        selfModel.Index = allValues.FindIndex(r => r.Key == playerID) + 1;
        selfModel.Self = true;



        // The appended row's score is no higher than any top-ten score, and the stable sort keeps
        // it after equal scores, so it stays last.
        return leaderBoard.OrderByDescending(r => int.Parse(r.BestScore)).ToList();
    }

    public string GetFieldValue(string tableName, string ID, string fieldName)
    {
        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        string url = DatabaseUrl + tableName + "/" + ID + "/" + fieldName + ".json";
        Helpers.WaitCoroutine(firebase.GetData(url));

        // Returns the raw response body without deserializing it, so the caller receives the JSON
        // text of the field.
        return FirebaseDatabeseProcess.responseData;
    }

    public void AddUpdateField(string tableName, string ID, string fieldName, string value)
    {
        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();
        string url = DatabaseUrl + tableName + "/" + ID + "/" + fieldName + ".json";
        // The value is serialized as a JSON string, and null is written as an empty string.
        Helpers.WaitCoroutine(firebase.PutRequest(url, Newtonsoft.Json.JsonConvert.SerializeObject(value ?? String.Empty)));
    }

    public void AddUpdatePlayerModel(string ID, PlayerInfoModel model)
    {
        // Every call sets CreatedDate to the current UTC time on the caller's model, using the
        // current culture's format, before the whole record is sent.
        model.CreatedDate = DateTime.UtcNow.ToString();

        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();

        string url = DatabaseUrl + "Players/" + ID + ".json";

        Helpers.WaitCoroutine(firebase.PutRequestWithModel(url, model));
    }

    public void AddUpdatePlayerJson(string ID, string jsonDta)
    {
        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();

        string url = DatabaseUrl + "Players/" + ID + ".json";

        // The JSON text is sent unchanged, with nothing added.
        Helpers.WaitCoroutine(firebase.PutRequest(url, jsonDta));
    }

    public void AddValues(string PlayerID)
    {
        // A new player's values start with every score at "0" and BrainMoney at "200", all stored
        // as strings like the scores the boards parse.
        PlayerValuesModel model = new PlayerValuesModel
        {
            BestScore = "0",
            BlackHoleScore = "0",
            BrainMoney = "200",
            CalculatorScore = "0",
            MemoryScore = "0",
            WheelScore = "0"

        };

        FirebaseDatabeseProcess firebase = new FirebaseDatabeseProcess();

        string url = DatabaseUrl + "Values/" + PlayerID + ".json";

        // Under the database's REST convention, a PUT writes this whole record at the player's
        // Values path and replaces what was there.
        Helpers.WaitCoroutine(firebase.PutRequestWithModel(url, model));
    }
}
