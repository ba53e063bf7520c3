/*
 * Moves the object right and down each frame at 240 and 130 units per second, then slows to 40 and
 * 30.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Delete : MonoBehaviour
{
    private float twoSecond;
    void Start()
    {
        // Starting at 1 leaves about one second of fast movement.
        twoSecond = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (twoSecond <= 2)
        {
            transform.Translate(Time.deltaTime * 240, Time.deltaTime * -130, 0);
            twoSecond += Time.deltaTime;
        }
        else
        {
            transform.Translate(Time.deltaTime * 40, Time.deltaTime * -30, 0);
        }

    }
}
