/*
 * Keeps music and effect volumes in PlayerPrefs under GameSound and EfectSound. In the Menu scene
 * the two sliders are loaded once from the saved values and then written back every frame. In
 * other scenes the saved values are pushed onto the music source and every effect source each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    [SerializeField] public AudioSource GamesSounds;
    [SerializeField] public AudioSource[] EfectSounds;
    /// <summary>
    /// In the Menu scene this needs at least two sliders: index 0 for music and index 1 for
    /// effects.
    /// </summary>
    [SerializeField] public Slider[] MusicSlider;
    private Scene m_Scene;
    void Start()
    {
        m_Scene = SceneManager.GetActiveScene();
        if (m_Scene.name == "Menu"){
            // GetFloat returns 0 when nothing has been saved yet, so on first run both sliders
            // start at zero.
            MusicSlider[0].value = PlayerPrefs.GetFloat("GameSound");
            MusicSlider[1].value = PlayerPrefs.GetFloat("EfectSound");
        }
    }

    // Update is called once per frame
    void Update()
    {
        m_Scene = SceneManager.GetActiveScene();

        if (m_Scene.name == "Menu")
        {
            // In the menu only the music source follows its slider live; effect volumes are stored
            // but not applied until another scene runs.
            GamesSounds.volume = MusicSlider[0].value;
            PlayerPrefs.SetFloat("GameSound", MusicSlider[0].value);
            PlayerPrefs.SetFloat("EfectSound", MusicSlider[1].value);
        }
        else 
        {
            // Outside the menu the saved values are re-read every frame, so slider changes made in
            // the menu apply after a scene change.
            GamesSounds.volume = PlayerPrefs.GetFloat("GameSound");
            for(int i=0;i<EfectSounds.Length;i++)
                EfectSounds[i].volume = PlayerPrefs.GetFloat("EfectSound");

        }
    }
}
