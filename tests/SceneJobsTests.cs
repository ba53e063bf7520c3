/*
 * Drives the Menu, Memory, Wheel and Calculator scenes through Host.Step and checks the static
 * counters, PlayerPrefs and object positions the scripts leave behind. Static fields are preset
 * before a scene loads and read after timed waits. This shows both what a load resets and what
 * changes over time. Panels and buttons are found by scene path, and Sprites reads the sprite
 * names of a panel's first five children.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneJobsTests
{
    static GameObject Find(string path) => GameObject.Find(path);

    static string[] Sprites(string panel) => Enumerable.Range(0, 5).Select(i => Find(panel).transform.GetChild(i).GetComponent<Image>().sprite.name).ToArray();

    [Fact]
    public void StartOfPlayResetsEveryGameAndStartsOneSecondLater()
    {
        // Every counter is set to 5 and every clock to 3 first, so the checks prove that loading
        // Menu resets them to 0 and 60.
        PlayerPrefs.SetString("PlayerFacebookId", "");
        ScoreManager.isGameStarted = false;
        SettingsManager.flag = 0;
        ButtonVisible.score = ButtonVisible.bestScore = ButtonVisible.correct = 5;
        Wheel.score = Wheel.correct = BlackHole.score = BlackHole.correct = Calculator.score = Calculator.correct = 5;
        Wheel.time = Timer.time = BlackHole.time = Calculator.time = 3;

        Host.Step("load:Menu");

        Assert.All(new[] { ButtonVisible.score, ButtonVisible.bestScore, ButtonVisible.correct, Wheel.score, Wheel.correct, BlackHole.score, BlackHole.correct, Calculator.score, Calculator.correct }, v => Assert.Equal(0, v));
        Assert.All(new[] { Wheel.time, Timer.time, BlackHole.time, Calculator.time }, t => Assert.Equal(60, t));
        // For a logged-out player, the logout button is still present at 0.9 s. By 1.1 s it has
        // been removed and the flag set to 1.
        Host.Step("wait:0.9");
        Assert.NotNull(Find("SettingPanel/FacebookLogout"));
        Assert.Equal(0, SettingsManager.flag);
        Host.Step("wait:0.2");
        Assert.Null(Find("SettingPanel/FacebookLogout"));
        Assert.Equal(1, SettingsManager.flag);
    }

    [Fact]
    public void SettingsOpenSwapsThePanelsRests()
    {
        PlayerPrefs.SetString("PlayerFacebookId", "");
        Host.Step("load:Menu");
        Host.Step("wait:3");
        // The starting panel order is read from the flag, and each click flips it.
        bool settingsDown = SettingsManager.flag == 1;
        for (int i = 0; i < 2; i++)
        {
            Host.Step("click:SettingsManager.SettingsOpen");
            Host.Step("wait:2");
            settingsDown = !settingsDown;
            float down = settingsDown ? Find("SettingPanel").transform.position.y : Find("ProfilPanel").transform.position.y;
            float up = settingsDown ? Find("ProfilPanel").transform.position.y : Find("SettingPanel").transform.position.y;
            // The lowered panel sits within 20 of the screen height. The raised one sits between
            // twice the height plus 20 and plus 60.
            Assert.InRange(down, Screen.height - 20, Screen.height + 20);
            Assert.InRange(up, Screen.height * 2 + 20, Screen.height * 2 + 60);
        }
    }

    [Fact]
    public void MenuSlidersSetVolumesThatOtherScenesApply()
    {
        Host.Step("load:Menu");
        // Slider 0 sets GameSound (music) and slider 1 sets EfectSound. The Wheel scene applies
        // both when it loads.
        Host.Step("slider:0=0.3");
        Host.Step("slider:1=0.6");
        Host.Step("wait:0.1");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("GameSound"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("EfectSound"));
        Assert.Equal(0.3f, Find("SoundManager/Music").GetComponent<AudioSource>().volume);

        Host.Step("load:Wheel");
        Assert.Equal(0.6f, Find("confirm").GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, Find("loose").GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, Find("SoundManager/Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void MemoryRoundLightsDistinctButtonsUntilATapAndTheClockRunsDown()
    {
        Timer.time = 60;
        Timer.flagStart = true;
        ButtonVisible.hardness = 0;
        Host.Step("load:Memory");

        // The lit buttons are exactly Timer.count distinct indices from 1 to 19, so button 0 is
        // never lit. The tap blanks all of them.
        Assert.Equal(Timer.count, Timer.array.Distinct().Count());
        Assert.All(Timer.array, i => Assert.InRange(i, 1, 19));
        string[] lit = Enumerable.Range(0, 20).Where(i => Find("Button").transform.GetChild(i).GetComponent<Image>().sprite.name != "blank").Select(i => "Button" + i).ToArray();
        Assert.Equal(Timer.array.OrderBy(i => i).Select(i => "Button" + i), lit);
        Assert.True(Find("Oyun").GetComponent<Text>().enabled);
        Host.Step("tap");
        Assert.All(Enumerable.Range(0, 20), i => Assert.Equal("blank", Find("Button").transform.GetChild(i).GetComponent<Image>().sprite.name));
        Assert.False(Find("Oyun").GetComponent<Text>().enabled);

        float panelBefore = Find("RewardedPanel").transform.position.y;
        // After five seconds the clock shows 55 and the fill is about 55/60 ≈ 0.917.
        Host.Step("wait:5");
        Assert.Equal("55", Find("Time").GetComponent<Text>().text);
        Assert.InRange(Find("Fill").GetComponent<Image>().fillAmount, 0.9f, 0.93f);
        Assert.NotEqual(Color.red, Find("Fill").GetComponent<Image>().color);
        Assert.True(Find("RewardedPanel").transform.position.y > panelBefore);

        // Dropping from 10.2 to about 9.7 turns the fill red. Once time is nearly out, the
        // rewarded panel moves back down.
        Timer.time = 10.2f;
        Host.Step("wait:0.5");
        Assert.Equal(Color.red, Find("Fill").GetComponent<Image>().color);
        Timer.time = 0.1f;
        float panelUp = Find("RewardedPanel").transform.position.y;
        Host.Step("wait:1");
        Assert.True(Find("RewardedPanel").transform.position.y < panelUp);
    }

    [Fact]
    public void WheelRightAnswersScoreByTierAndReloadWhileTimeRemains()
    {
        Wheel.time = 60;
        Wheel.score = Wheel.correct = ButtonVisible.bestScore = 0;
        Host.Step("load:Wheel");

        // Each sprite name is read after its first six characters, and panel1 shows the same
        // numbers as panel3.
        int[] truth = Sprites("panel3").Select(n => int.Parse(n.Substring(6))).ToArray();
        Assert.Equal(Sprites("panel1").Select(n => n.Substring(6)), truth.Select(i => i.ToString()));
        // Neighbouring values differ by a constant step of 1 or 2, counted modulo 9. For example,
        // 3, 5, 7, 0, 2 gives (0 - 7 + 9) % 9 = 2 at the wrap.
        int step = (truth[1] - truth[0] + 9) % 9;
        Assert.InRange(step, 1, 2);
        Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(step, (truth[i] - truth[i - 1] + 9) % 9));
        // Each of panel4 and panel5 differs from the true sequence in exactly one position.
        foreach (string option in new[] { "panel4", "panel5" })
            Assert.Single(Sprites(option).Where((s, i) => s != "option" + truth[i]));

        GameObject board = Find("Wheel");
        Host.Step("click:Wheel.Success");
        // A second click in the same round adds nothing: the score and the best both end at 1.
        Host.Step("click:Wheel.Success");
        Host.Step("wait:1");
        Assert.Equal((1, 1), (Wheel.score, ButtonVisible.bestScore));
        Assert.NotNull(Find("Check"));
        Host.Step("wait:0.5");
        Assert.NotSame(board, Find("Wheel"));

        // With 22 correct answers already counted, one more success adds 573 to both the score and
        // the best.
        Wheel.correct = 22;
        Host.Step("click:Wheel.Success");
        Host.Step("wait:1.5");
        Assert.Equal((1 + 573, 1 + 573), (Wheel.score, ButtonVisible.bestScore));

        // With less time left than the reload delay, the board is not rebuilt.
        Wheel.time = 0.5f;
        board = Find("Wheel");
        Host.Step("click:Wheel.Success");
        Host.Step("wait:1.5");
        Assert.Same(board, Find("Wheel"));
    }

    [Fact]
    public void WheelWrongAnswerCountsAndShowsTheCross()
    {
        Wheel.time = 60;
        Wheel.score = Wheel.wrong = 0;
        Host.Step("load:Wheel");
        // A wrong pick counts in Wheel.wrong, shows the cross and leaves the score unchanged.
        Host.Step("click:Wheel.Fail1");
        Host.Step("wait:1");
        Assert.Equal((0, 1), (Wheel.score, Wheel.wrong));
        Assert.NotNull(Find("Checkx"));
        Assert.Null(Find("Check"));
    }

    [Fact]
    public void CalculatorSpawnsAMeteorEveryThreeSecondsWithItsAnswer()
    {
        Host.Step("load:Calculator");
        Host.Step("wait:7.5");
        Transform canvas = Find("Canvas").transform;
        Assert.Equal(3, canvas.childCount);
        for (int i = 0; i < 3; i++)
        {
            GameObject meteor = canvas.GetChild(i).gameObject;
            string text = meteor.transform.GetChild(0).GetComponent<Text>().text;
            string[] sum = text.Split('+', '-', 'x');
            int a = int.Parse(sum[0]), b = int.Parse(sum[1]);
            // Each meteor's name must be the answer to its own sum, and the last three entries of
            // Spawner.result hold the same answers in spawn order.
            int answer = text.Contains('+') ? a + b : text.Contains('-') ? a - b : a * b;
            Assert.Equal(answer.ToString(), meteor.name);
            Assert.Equal(answer, Spawner.result[Spawner.result.Count - 3 + i]);
        }
    }

    [Fact]
    public void IntroDriftsFastForASecondThenSlowly()
    {
        Host.Step("load:Menu");
        Vector3 start = Find("Intro").transform.position;
        Host.Step("wait:1");
        Vector3 fast = Find("Intro").transform.position;
        Host.Step("wait:1");
        Vector3 slow = Find("Intro").transform.position;
        // The first second moves the intro about 237 right and 126 down, and the next second only
        // about 40 and 30.
        Assert.InRange(fast.x - start.x, 230, 245);
        Assert.InRange(fast.y - start.y, -132, -120);
        Assert.InRange(slow.x - fast.x, 39, 41);
        Assert.InRange(slow.y - fast.y, -31, -29);
    }
}
