// The five scenes, as the engine would load them: only the objects that the scripts look up or are
// wired with. Sprites are blank placeholders that carry a name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Host calls this from SceneManager.sceneLoaded after the old objects are dropped, so
    /// everything made here belongs to the new scene.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu": Menu(); break;
            case "Memory": Memory(); break;
            case "Wheel": Wheel(); break;
            case "Calculator": Calculator(); break;
            case "GameOver": GameOver(); break;
            default: throw new ArgumentException("no scene " + scene);
        }
    }

    /// <summary>
    /// The GameObject constructor already makes o a root; SetParent then moves it under parent, or
    /// to the end of the roots, and localPosition is set afterwards so x and y are relative to
    /// parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent?.transform, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// AddComponent sends Awake at once on an active object, so a script's Awake runs before the
    /// fields assigned after Add are wired; Start comes only in a later frame, once all are set.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new() => Obj(name, parent, x, y).AddComponent<T>();

    /// <summary>
    /// Sprites("pattern", 9) gives nine sprites named pattern0 to pattern8.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + i }).ToArray();

    static GameObject Panel(string name, int images, float x, float y, Sprite sprite = null)
    {
        GameObject panel = Obj(name, null, x, y);
        // Children are named after the panel plus an index, such as panel10 to panel14 for panel1,
        // and share one sprite, which stays null unless one is given.
        for (int i = 0; i < images; i++) Add<Image>(name + i, panel).sprite = sprite;
        return panel;
    }

    static void Menu()
    {
        Add<ScoreManager>("ScoreManager");
        Add<FacebookManage>("FacebookManage");
        // Parked above the 1080x1920 screen, at (540, 1940).
        GameObject settings = Obj("SettingPanel", null, Screen.width / 2, Screen.height + 20);
        Add<Button>("FbConnectButton", settings);
        Add<Button>("FacebookLogout", settings);
        SettingsManager manager = Add<SettingsManager>("SettingsManager");
        manager.SettingPanel = settings;
        manager.ProfilPanel = Obj("ProfilPanel", null, Screen.width / 2, Screen.height + 20);
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.GamesSounds = Add<AudioSource>("Music", sound.gameObject);
        sound.EfectSounds = new AudioSource[0];
        // Both sliders are children of SoundManager after Music, so in this scene the step
        // slider:0 sets MusicSlider and slider:1 sets EfectSlider.
        sound.MusicSlider = new[] { Add<Slider>("MusicSlider", sound.gameObject), Add<Slider>("EfectSlider", sound.gameObject) };
        Add<ShareAndRate>("ShareAndRate");
        Add<Delete>("Intro");
    }

    static void Memory()
    {
        Timer timer = Add<Timer>("Timer");
        timer.RewardedPanel = Obj("RewardedPanel", null, Screen.width / 2, Screen.height + 20);
        timer.fillImage = Add<Image>("Fill");
        timer.oyun = Add<Text>("Oyun");
        timer.timeTxt = Add<Text>("Time");
        timer.transparentImage = new Sprite { name = "blank" };
        timer.Image2 = Sprites("pattern", 9);
        // "Button" is a plain object holding 20 Image children, all set to the blank sprite.
        timer.buttons = Panel("Button", 20, 0, 0, timer.transparentImage);
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.GamesSounds = Add<AudioSource>("Music", sound.gameObject);
        sound.EfectSounds = new[] { Add<AudioSource>("Effect", sound.gameObject) };
    }

    static void Wheel()
    {
        Wheel wheel = Add<Wheel>("Wheel");
        wheel.wheel = Obj("WheelImage", null, 540, 960);
        wheel.Sprites = Sprites("sprite", 10);
        wheel.Sprites2 = Sprites("option", 10);
        wheel.panel1 = Panel("panel1", 5, 540, 1300);
        wheel.panel3 = Panel("panel3", 5, 0, 500);
        wheel.panel4 = Panel("panel4", 5, 0, 500);
        wheel.panel5 = Panel("panel5", 5, 0, 500);
        wheel.fillImage = Add<Image>("Fill");
        wheel.timeTxt = Add<Text>("Time");
        wheel.scoreTxt = Add<Text>("Score");
        wheel.Check = Add<Image>("Check").gameObject;
        wheel.Checkx = Add<Image>("Checkx").gameObject;
        wheel.confirm = Add<AudioSource>("confirm");
        wheel.loose = Add<AudioSource>("loose");
        // Twice the screen height plus 40, which puts it at (540, 3880).
        wheel.RewardedPanel = Obj("RewardedPanel", null, Screen.width / 2, Screen.height * 2 + 40);
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.GamesSounds = Add<AudioSource>("Music", sound.gameObject);
        // These are the same two AudioSource objects the wheel holds, not copies.
        sound.EfectSounds = new[] { wheel.confirm, wheel.loose };
        Add<DestroyBannerAd>("DestroyBannerAd");
    }

    static void Calculator()
    {
        GameObject prefabs = Obj("Prefabs");
        // Inactive, so the scene search skips it and its child: Meteor gets no Start or Update and
        // GameObject.Find misses it. Meteor itself stays active, though, so a copy made by
        // Instantiate, which is placed at the root, is active.
        prefabs.SetActive(false);
        GameObject meteor = Obj("Meteor", prefabs);
        Add<Text>("Text", meteor);
        Spawner spawner = Add<Spawner>("Spawner");
        spawner.Meteors = meteor;
        spawner.canvas = Obj("Canvas");
        spawner.SpawnValues = new Vector3(400, 800, 0);
    }

    static void GameOver()
    {
        GameOver gameOver = Add<GameOver>("GameOver");
        gameOver.memoryScore = Add<Text>("MemoryScore");
        gameOver.HoleScore = Add<Text>("HoleScore");
        gameOver.WheelScore = Add<Text>("WheelScore");
        gameOver.CalculateScore = Add<Text>("CalculateScore");
        gameOver.TotalScore = Add<Text>("TotalScore");
        gameOver.Name = Add<Text>("Name");
        gameOver.PP = Add<Image>("PP");
        Add<ShareAndRate>("ShareAndRate");
        Add<IstertialAdManager>("IstertialAdManager");
    }
}
