using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{

    public Text memoryScore;
    public Text HoleScore;
    public Text WheelScore;
    public Text CalculateScore;
    public Text TotalScore;
    public Image PP;
    public Text Name;

    public static float bestScore;
    public static WWW www;
    // Use this for initialization
    void Start()
    {

        memoryScore.text = ButtonVisible.score + " BP";
        TotalScore.text = ButtonVisible.bestScore + " BP";
        HoleScore.text = BlackHole.score + " BP";
        WheelScore.text = Wheel.score + " BP";
        CalculateScore.text = Calculator.score + " BP";
        // The local best score is raised before any database work, whether or not a player is
        // logged in.
        PlayerPrefs.SetInt("BestScore", Math.Max(PlayerPrefs.GetInt("BestScore"), ButtonVisible.bestScore));

        PP.gameObject.SetActive(true);
        DbBaseTransactions dbs = new DbBaseTransactions();
        if (PlayerPrefs.GetString("PlayerFacebookId") != string.Empty)
        {
            PlayerValuesModel model = dbs.GetPalyersValue(PlayerPrefs.GetString("PlayerFacebookId"));
            // Each stored score is replaced only when the new one is equal or higher;
            // Convert.ToInt32 of null gives 0, so a missing value is always overwritten.
            if (Convert.ToInt32(model.BestScore) <= ButtonVisible.bestScore)
            {
                dbs.AddUpdateField("Values", PlayerPrefs.GetString("PlayerFacebookId"), "BestScore", ButtonVisible.bestScore.ToString());
            }
            if (Convert.ToInt32(model.BlackHoleScore) <= BlackHole.score)
            {
                dbs.AddUpdateField("Values", PlayerPrefs.GetString("PlayerFacebookId"), "BlackHoleScore", BlackHole.score.ToString());
            }
            if (Convert.ToInt32(model.CalculatorScore) <= Calculator.score)
            {
                dbs.AddUpdateField("Values", PlayerPrefs.GetString("PlayerFacebookId"), "CalculatorScore", Calculator.score.ToString());
            }
            if (Convert.ToInt32(model.MemoryScore) <= ButtonVisible.score)
            {
                dbs.AddUpdateField("Values", PlayerPrefs.GetString("PlayerFacebookId"), "MemoryScore", ButtonVisible.score.ToString());
            }
            if (Convert.ToInt32(model.WheelScore) <= Wheel.score)
            {
                dbs.AddUpdateField("Values", PlayerPrefs.GetString("PlayerFacebookId"), "WheelScore", Wheel.score.ToString());
            }

            PlayerInfoModel player = dbs.GetPalyer(PlayerPrefs.GetString("PlayerFacebookId"));
            Name.text = player.Name;
            // This runs the download synchronously; WaitCoroutine steps the WWW until it is done.
            Helpers.WaitCoroutine(fetchProfilePic(player.ProfilePicture));

            // Takes the whole texture: the small profile image requested at login, or the
            // engine's placeholder when the download failed.
            Texture2D picture = www.texture;
            PP.sprite = Sprite.Create(picture, new Rect(0, 0, picture.width, picture.height), new Vector2(0.5f, 0.5f));
        }


    }

    private static IEnumerator fetchProfilePic(string url)
    {
        // Stored in a static field so Start can read the texture after this returns.
        www = new WWW(url);

        yield return www;
    }
    // Update is called once per frame
    void Update()
    {
    }
    
}
