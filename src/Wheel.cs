/*
 * Runs one round of a sequence puzzle. panel1 shows five sprites picked from a random start index
 * and step. Panels 3, 4 and 5 offer three candidate rows: panel3 keeps the true sequence, and the
 * other two have one slot swapped for a different sprite. Start builds the rows and shuffles them
 * vertically. Success, Fail1 and Fail2 record the player's pick; ShowAnswer then rolls the wheel,
 * raises the picked row, scores the answer and reloads the Wheel scene. Because time, score,
 * correct and wrong are static, they carry across those reloads, so one 60-second countdown spans
 * every round until the rewarded panel slides down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Wheel : MonoBehaviour
{
    /// <summary>
    /// Slides down into view once time drops below zero.
    /// </summary>
    [SerializeField] public GameObject RewardedPanel;
    /// <summary>
    /// Static, so the countdown survives the scene reloads between rounds; ScoreManager.Start sets
    /// it back to 60.
    /// </summary>
    public static float time = 60;
    public GameObject wheel;
    /// <summary>
    /// Sprites is read at indices 0 to 8 and Sprites2 at 0 to 9, so they need at least 9 and 10
    /// entries.
    /// </summary>
    public Sprite[] Sprites, Sprites2;
    public GameObject panel1;
    public Image fillImage;
    public GameObject panel3;
    public GameObject panel4;
    public GameObject panel5;
    /// <summary>
    /// Set by ShowAnswer 0.3 s after a pick; while true, Update rolls the wheel to the right.
    /// </summary>
    private bool flag;
    public Text timeTxt, scoreTxt;
    /// <summary>
    /// Stays 0 until a pick; then 1, 2 or 3 names the row (panel3, panel4 or panel5) that Update
    /// raises.
    /// </summary>
    private int chooser;
    /// <summary>
    /// Fill timers for the tick and cross marks; at 200 per second each reaches 60, a full image,
    /// after 0.3 s.
    /// </summary>
    private float timecheck, timex;
    private bool checkFlag, checkFlagx;
    public GameObject Check, Checkx;
    /// <summary>
    /// Static running counts of right and wrong picks; correct also selects the scoring tier in
    /// ShowAnswer.
    /// </summary>
    public static int correct, wrong;

    public AudioSource confirm, loose;
    public static int score;


    /// <summary>
    /// Builds a fresh round each time the scene loads, so every reload from ShowAnswer produces a
    /// new puzzle.
    /// </summary>
    void Start()
    {
        checkFlag = false;
        checkFlagx = false;
        flag = false;
       
        // answer (0..9) and difference (1..2) define the sequence. slot (1..4) picks the slot to
        // alter.
        int answer = UnityEngine.Random.Range(0, 10);
        int difference = UnityEngine.Random.Range(1, 3);
        int slot = UnityEngine.Random.Range(1, 5);
        // Fills the five slots of each row. With answer 7 and difference 2 the indices are 7, 0,
        // 2, 4, 6, since each is taken modulo 9, so all four rows show the same sequence at this
        // point.
        for (int i = 0; i < 5; ++i)
        {
            GameObject girdi1 = panel1.transform.GetChild(i).gameObject;
            GameObject girdi2 = panel3.transform.GetChild(i).gameObject;
            GameObject girdi3 = panel4.transform.GetChild(i).gameObject;
            GameObject girdi4 = panel5.transform.GetChild(i).gameObject;
            girdi1.GetComponent<Image>().sprite = Sprites[answer % 9];
            girdi2.GetComponent<Image>().sprite = Sprites2[answer % 9];
            girdi3.GetComponent<Image>().sprite = Sprites2[answer % 9];
            girdi4.GetComponent<Image>().sprite = Sprites2[answer % 9];
            answer += difference;
        }
        // Only panel4 and panel5 get a changed sprite at this slot, and panel3 keeps the true
        // sequence. Range(1, 5) yields 1 to 4, so slot 0 is never altered.
        GameObject rewardImage = panel3.transform.GetChild(slot).gameObject;
        GameObject rewardImage2 = panel4.transform.GetChild(slot).gameObject;
        GameObject rewardImage3 = panel5.transform.GetChild(slot).gameObject;
        // Draws indices 0 to 9 until the sprite differs from panel3's sprite at the same slot, so
        // panel4 always shows a wrong entry there.
        while (true)
        {
            answer = UnityEngine.Random.Range(0, 10);
            rewardImage2.GetComponent<Image>().sprite = Sprites2[answer];
            if (rewardImage.GetComponent<Image>().sprite != Sprites2[answer])
            {
                break;
            }

        }
        // The same draw for panel5; it is independent of panel4's, so both may end up with the
        // same wrong sprite.
        while (true)
        {
            answer = UnityEngine.Random.Range(0, 10);
            rewardImage3.GetComponent<Image>().sprite = Sprites2[answer];
            if (rewardImage.GetComponent<Image>().sprite != Sprites2[answer])
            {
                break;
            }
        }
        
        // Shuffles the rows. The first draw, 1 to 3, puts panel3 at a vertical offset of 0, -110
        // or -220 times the wheel's x scale. The second draw, 2 or 3, decides which of panel4 and
        // panel5 takes the higher of the two offsets left. All three shift by the same x amount:
        // the wheel's x minus 382 times its scale.
        int Random = UnityEngine.Random.Range(1, 4);
        if (Random == 1)
        {
            panel3.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), 0, 0);
            Random = UnityEngine.Random.Range(2, 4);
            if (Random == 2) {
                panel4.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 110, 0);
                panel5.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 220, 0);


            }
            else
            {
                panel5.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 110, 0);
                panel4.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 220, 0);

            }
        }
        else if(Random == 2)
        {
            // For example, a first draw of 2 and a second of 3 put panel3 in the middle at -110,
            // panel5 on top at 0 and panel4 at the bottom at -220.
            panel3.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 110, 0);
            Random = UnityEngine.Random.Range(2, 4);
            if (Random == 2)
            {
                panel4.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), 0, 0);
                panel5.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 220, 0);


            }
            else
            {
                panel5.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), 0, 0);
                panel4.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 220, 0);

            }

        }
        else 
        {
            panel3.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 220, 0);
            Random = UnityEngine.Random.Range(2, 4);
            if (Random == 2)
            {
                panel4.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), 0, 0);
                panel5.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 110, 0);


            }
            else
            {
                panel5.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), 0, 0);
                panel4.transform.Translate((wheel.transform.position.x - wheel.transform.lossyScale.x * 382), -wheel.transform.lossyScale.x * 110, 0);

            }

        }
        
       
    }

    // Update is called once per frame
    void Update()
    {
        


        // The wheel moves a fixed 30 times its x scale and turns -18 degrees about z on each
        // frame, not scaled by deltaTime, until its x passes 580 times the scale.
        if (flag)
        {
            if (wheel.transform.position.x <= wheel.transform.lossyScale.x * 580)
            {
                wheel.transform.position += Vector3.right * wheel.transform.lossyScale.x * 30;
                wheel.transform.Rotate(0, 0, -18);
            }
        }

        // Raises the picked row every frame; the pick handler has already deactivated the other
        // two rows.
        if(chooser == 1)
        {
            Replace(panel3);
        }
        else if (chooser == 2)
        {
            Replace(panel4);
        }
        else if (chooser == 3)
        {
            Replace(panel5);
        }

        // While time is non-negative it counts down, and the bar shows the fraction left, e.g. 45
        // s gives a fill of 0.75. The "0." format rounds to a whole number, so 12.6 shows as 13.
        if (time >= 0)
        {
            time -= Time.deltaTime;
            fillImage.fillAmount = time / 60;
            timeTxt.text = time.ToString("0.");
            scoreTxt.text = score.ToString();
        }
        else
        {
            // After time runs out, the rewarded panel moves down at 2000 units per second until
            // its y falls below Screen.height + 20.
            if (RewardedPanel.transform.position.y >= Screen.height + 20){
              

                RewardedPanel.transform.Translate(0, -Time.deltaTime * 2000, 0);

            }
        }
        // Only ShowAnswer sets checkFlag, and only Start clears it, so once shown the tick stays
        // for the rest of the round.
        if (checkFlag) {
            Check.SetActive(true);
            timecheck += Time.deltaTime*200;
            Check.GetComponent<Image>().fillAmount = timecheck / 60;

        }
        else
        {
            timecheck = 0;
            Check.GetComponent<Image>().fillAmount = 0;
            Check.SetActive(false);
        }

        if(checkFlagx)
        {
            Checkx.SetActive(true);
            timex += Time.deltaTime * 200;
            Checkx.GetComponent<Image>().fillAmount = timex / 60;
        }
        else
        {
            timex = 0;
            Checkx.GetComponent<Image>().fillAmount = 0;
            Checkx.SetActive(false);
        }
        if (time <= 10)
        {
            fillImage.color = Color.red;
        }
        

    }


    /// <summary>
    /// Handles a pick of panel3, the row with the true sequence: it hides the other two rows, marks
    /// panel3 for raising and starts the correct-answer path.
    /// </summary>
    public void Success()
    {
        // chooser is set by the first answer, so later taps on this board are ignored.
        if (chooser != 0)
        {
            return;
        }
        
        panel4.SetActive(false);
        panel5.SetActive(false);
        chooser = 1;
        StartCoroutine(ShowAnswer(true));
       
        Debug.Log("successss");
    }

    /// <summary>
    /// Handles a pick of panel4, a row with one swapped sprite. It uses the same one-pick guard as
    /// Success, then hides the other rows and starts the wrong-answer path.
    /// </summary>
    public void Fail1()
    {
        if (chooser != 0)
        {
            return;
        }

        panel3.SetActive(false);
        panel5.SetActive(false);
        chooser = 2;
        StartCoroutine(ShowAnswer(false));
    }

    /// <summary>
    /// Same as Fail1, but for panel5.
    /// </summary>
    public void Fail2()
    {
        if (chooser != 0)
        {
            return;
        }
        panel3.SetActive(false);
        panel4.SetActive(false);
        chooser = 3;
        StartCoroutine(ShowAnswer(false));
    }
    /// <summary>
    /// Raises the panel at 1200 units per second until its y passes the wheel's y minus 220 times
    /// the wheel's y scale.
    /// </summary>
    private void Replace(GameObject panel)
    {
        if (panel.transform.position.y <= wheel.transform.position.y - wheel.transform.lossyScale.y * 220)
        {
            panel.transform.position += Vector3.up * Time.deltaTime* 1200;

        }
    }


    /// <summary>
    /// Runs after a pick. After 0.3 s the wheel starts rolling; 0.6 s later the result is shown and
    /// scored; another 0.3 s later the scene reloads for a new round.
    /// </summary>
    IEnumerator ShowAnswer(bool isCorrect)
    {
        yield return new WaitForSeconds(0.3f);
        flag = true;
        yield return new WaitForSeconds(0.6f);

        if (isCorrect == true)
        {
            checkFlag = true;
            chooser = 1;
            correct++;
            confirm.Play();
            // Each hit adds ButtonVisible.GetNthFibonacci_Rec(correct) divided by a tier divisor:
            // 1 below 7 correct, 2 from 7, 8 from 14, 20 from 18, 30 from 21 and 50 from 23. For
            // example, with correct = 15 the gain is that value / 8. The checks run from the
            // highest threshold down, so each count falls into exactly one tier, and score and
            // ButtonVisible.bestScore receive the same gain.
            if(correct>=23)
            {
                score += ButtonVisible.GetNthFibonacci_Rec(correct) / 50;
                ButtonVisible.bestScore += ButtonVisible.GetNthFibonacci_Rec(correct) / 50;

            }
            else if (correct >= 21)
            {
                score += ButtonVisible.GetNthFibonacci_Rec(correct) / 30;
                ButtonVisible.bestScore += ButtonVisible.GetNthFibonacci_Rec(correct) / 30;

            }
            else if (correct >= 18)
            {
                score += ButtonVisible.GetNthFibonacci_Rec(correct) / 20;
                ButtonVisible.bestScore += ButtonVisible.GetNthFibonacci_Rec(correct) / 20;

            }
            else if (correct >= 14)
            {

                score += ButtonVisible.GetNthFibonacci_Rec(correct) / 8;
                ButtonVisible.bestScore += ButtonVisible.GetNthFibonacci_Rec(correct) / 8;
            }
            else if (correct >= 7)
            {
                score += ButtonVisible.GetNthFibonacci_Rec(correct) / 2;
                ButtonVisible.bestScore += ButtonVisible.GetNthFibonacci_Rec(correct) / 2;
            }
            else
            {

                score += ButtonVisible.GetNthFibonacci_Rec(correct);
                ButtonVisible.bestScore += ButtonVisible.GetNthFibonacci_Rec(correct) ;
            }
            scoreTxt.text=score.ToString();
            yield return new WaitForSeconds(0.3f);
            // Under one second left, the scene is not reloaded; Update keeps counting down until
            // the rewarded panel comes down.
            if (time >= 1)
            {
                SceneManager.LoadScene("Wheel");
            }
        }
        else if (isCorrect == false)
        {
            // A wrong pick scores nothing; it plays the loss sound, adds to wrong and shows the
            // cross mark.
            loose.Play();
            wrong++;
            checkFlagx = true;
            yield return new WaitForSeconds(0.3f);
            if (time >= 1)
            {
                SceneManager.LoadScene("Wheel");
            }

        }

    }
}
