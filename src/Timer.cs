/*
 * Runs a memory round on a grid of 20 buttons. When flagStart is set, Update shows count random
 * tiles and records their indices in array. The first mouse click hides those tiles again. A
 * static 60-second countdown drives the fill bar and time text, turning the bar red in the last 10
 * seconds. Once time drops below zero, flagStart is cleared and the rewarded panel is lowered step
 * by step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    [SerializeField] public GameObject RewardedPanel;
    public Image fillImage;
    [SerializeField] public Text oyun;
    [SerializeField] public Sprite transparentImage;
    [SerializeField] public Sprite[] Image2;
    /// <summary>
    /// Static; ScoreManager.Start resets it to 60.
    /// </summary>
    public static float time = 60;
    private bool flag;
    public Text timeTxt;
    public GameObject buttons;
    /// <summary>
    /// statica and staticb hold the start value and step drawn for the last tile placed.
    /// </summary>
    public static int statica;
    public static int staticb;
    /// <summary>
    /// Number of tiles to reveal; Start sets it to 3, and it can rise by one per reveal.
    /// </summary>
    public static int count;
    public static List<int> array = new List<int>();
    /// <summary>
    /// Static trigger: while true, the next Update builds a new reveal and then clears the flag.
    /// </summary>
    public static bool flagStart = true;

    // Start is called before the first frame update
    void Start()
    {
        count = 3;
        
    }

    // Update is called once per frame
    void Update()
    {


        if (flagStart)
        {
            // On a reveal where hardness is a non-negative multiple of 3 the tile count grows by
            // one; for example, hardness 0 makes the first reveal show 4 tiles.
            if (ButtonVisible.hardness % 3 == 0 && ButtonVisible.hardness >= 0 )
            {
                count++;
            }

           
            array.Clear();
            oyun.enabled = true;
            oyun.text =string.Empty;
            flag = true;
            // All 20 children are reset first, so buttons must have at least 20 children.
            for (int i = 0; i < 20; i++)
            {
                GameObject myButton = buttons.transform.GetChild(i).gameObject;
                myButton.GetComponent<Image>().sprite = transparentImage;
            }
            // Picks count distinct tiles from children 1 to 19, since Range excludes 20 and child
            // 0 is never picked. A tile already set is retried by undoing i, so count must stay at
            // or below 19 or the loop never ends.
            for (int i = 0; i < count; i++)
            {
                int index = UnityEngine.Random.Range(1, 20);
                GameObject myButton = buttons.transform.GetChild(index).gameObject;
                if (myButton.GetComponent<Image>().sprite == transparentImage)
                {
                    int ii = UnityEngine.Random.Range(0, 10);
                    int variousArith = UnityEngine.Random.Range(1, 3);
                    statica = ii;
                    staticb = variousArith;
                    // Each pass assigns the same sprite, chosen by index alone; for example, index
                    // 11 gives Image2[2].
                    for (int q = 0; q < count; q++)
                    {
                        myButton.GetComponent<Image>().sprite = Image2[index%9];
                        
                        ii += variousArith;
                    }

                    array.Add(index);
                }
                else
                {
                    i--;
                }
            }

            Debug.Log(count);

            flagStart = false;
        }

        
        // While time is non-negative it counts down, and the bar shows time / 60. The rewarded
        // panel is pushed up at 2000 units per second until it passes twice the screen height,
        // which keeps it off-screen.
        if (time >= 0)
        {
            time -= Time.deltaTime;
            fillImage.fillAmount = time / 60;
            timeTxt.text = time.ToString("0.");

        
            
            if (RewardedPanel.transform.position.y <= Screen.height * 2)
            {
                RewardedPanel.transform.Translate(0, Time.deltaTime * 2000, 0);
            }
        }
        else
        {
            oyun.enabled = true;
            // A new coroutine starts on every frame after time runs out. Each one waits 0.1 s and
            // moves the panel down a single frame's step, so the panel keeps descending until its
            // y drops below Screen.height + 20.
            StartCoroutine(LowerRewardedPanel());
            flagStart = false;
        }

        // flag is true only between a reveal and the first click, so a single click hides the
        // shown tiles.
        if (Input.GetMouseButtonDown(0) && flag)
        {
            
            foreach (int i in Timer.array)
            {
                GameObject myButton = buttons.transform.GetChild(i).gameObject;
                myButton.GetComponent<Image>().sprite = transparentImage;
            }

            flag = false;
            oyun.enabled = false;
        }

        if(time<=10)
        {
            fillImage.color = Color.red;
        }
    }

    IEnumerator LowerRewardedPanel()
    {


        yield return new WaitForSeconds(0.1f);
       
        if (RewardedPanel.transform.position.y >= Screen.height + 20)
        {

            RewardedPanel.transform.Translate(0, -Time.deltaTime * 2000, 0);
    
        }
    }
}
