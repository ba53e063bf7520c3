/*
 * Slides a settings panel and a profile panel vertically so they trade places above the screen.
 * Each Update first snaps a panel back to Screen.height + 20 if it has dropped below Screen.height
 * - 20. It then moves the panels at 2000 units per second: with flag 1 the settings panel comes
 * down while the profile panel rises past twice the screen height, and flag 0 does the reverse.
 */
using EasyMobile;
using UnityEngine;


public class SettingsManager : MonoBehaviour
{

    /// <summary>
    /// Static, so every SettingsManager shares it; any value other than 0 or 1 leaves both panels
    /// still.
    /// </summary>
    public static int flag;
    public GameObject SettingPanel;
    public GameObject ProfilPanel;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Guards the lower limit, so neither panel stays below Screen.height - 20.
        if (SettingPanel.transform.position.y < Screen.height - 20)
        {

            SettingPanel.transform.position =  new Vector3(SettingPanel.transform.position.x, Screen.height + 20, SettingPanel.transform.position.z);
            
        }
        if (ProfilPanel.transform.position.y < Screen.height - 20)
        {

            ProfilPanel.transform.position = new Vector3(ProfilPanel.transform.position.x, Screen.height + 20, ProfilPanel.transform.position.z);
            
        }
        if (flag == 1)
        {

            // The panel moves only while its y is at or above Screen.height + 20, so it stops
            // within one frame's step below that line, about 33 units at 60 frames per second.
            if (SettingPanel.transform.position.y >= Screen.height + 20)
            {
                SettingPanel.transform.Translate(0, -Time.deltaTime * 2000, 0);
            }
            if (ProfilPanel.transform.position.y <= Screen.height * 2 + 20)
            {
                ProfilPanel.transform.Translate(0, Time.deltaTime * 2000, 0);
            }
        }
        if (flag == 0)
        {

            if (SettingPanel.transform.position.y <= Screen.height * 2 + 20)
            {
                SettingPanel.transform.Translate(0, Time.deltaTime * 2000, 0);
            }
            if (ProfilPanel.transform.position.y >= Screen.height + 20)
            {
                ProfilPanel.transform.Translate(0, -Time.deltaTime * 2000, 0);
            }
        }

    }

    public void SettingsOpen()
    {
        
        // Flips between 0 and 1; any other value becomes 0.
        if (flag == 0)
            flag = 1;
        else flag = 0;

    }
}
