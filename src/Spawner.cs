/*
 * Spawns 25 arithmetic meteors, one every 3 seconds after a 1-second delay, each at a random
 * offset from this spawner and parented to the canvas. Each meteor's child label shows a sum,
 * difference or product. The answer is appended to the static result list and also becomes the
 * meteor's name, so the two stay in spawn order together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Spawner : MonoBehaviour
{
    public GameObject Meteors;
    public GameObject canvas;
    public Vector3 SpawnValues;
    /// <summary>
    /// Operands of the current problem; operatorSign 1, 2 or 3 selects +, - or x.
    /// </summary>
    int sayi1, sayi2, operatorSign;
    public static int i;
    /// <summary>
    /// Answers in spawn order; nothing here clears it, and as a static list it keeps entries across
    /// scene loads.
    /// </summary>
    public static List<int> result = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitSpawner());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator WaitSpawner()
    {
        yield return new WaitForSeconds(1f);
        for (i = 0; i < 25; i++)
        {
            
            // Random x and y within plus or minus SpawnValues, with z fixed at 1;
            // TransformPoint(0,0,0) adds this spawner's world position.
            Vector3 SpawnPosition = new Vector3(UnityEngine.Random.Range(-SpawnValues.x, +SpawnValues.x), UnityEngine.Random.Range(-SpawnValues.y, +SpawnValues.y), 1);
            GameObject meteor = (GameObject)Instantiate(Meteors, SpawnPosition + transform.TransformPoint(0, 0, 0), gameObject.transform.rotation);
            // The meteor prefab needs a child at index 0 that carries a Text component.
            var label = meteor.transform.GetChild(0).gameObject;
            // Integer Range excludes its upper bound, so the sign is 1, 2 or 3.
            operatorSign = UnityEngine.Random.Range(1, 4);
            if (operatorSign == 1) { 
                // Both operands are 1 to 99, so sums run from 2 to 198.
                sayi1 = UnityEngine.Random.Range(1, 100);
                sayi2 = UnityEngine.Random.Range(1, 100);
                label.GetComponent<Text>().text = sayi1.ToString() + "+" + sayi2.ToString();
                result.Add(sayi1+sayi2);
                meteor.name = (sayi1 + sayi2).ToString();
            }
            else if (operatorSign == 2) {
                sayi1 = UnityEngine.Random.Range(1, 100);
                // sayi2 stays below sayi1, so the difference is never negative; when sayi1 is 1,
                // Range(1, 1) returns 1 and the answer is 0.
                sayi2 = UnityEngine.Random.Range(1, sayi1);
                label.GetComponent<Text>().text = sayi1.ToString() + "-" + sayi2.ToString();
                result.Add(sayi1 - sayi2);
                meteor.name = (sayi1 - sayi2).ToString();
            }
            else if(operatorSign == 3)
            {
                // Operands are 1 to 9 and 1 to 19, so products reach at most 171.
                sayi1 = UnityEngine.Random.Range(1, 10);
                sayi2 = UnityEngine.Random.Range(1, 20);
                label.GetComponent<Text>().text = sayi1.ToString() + "x" + sayi2.ToString();
                result.Add(sayi1 * sayi2);
                meteor.name = (sayi1 * sayi2).ToString();
            }
            // With worldPositionStays false the local position keeps its values, so the spawn
            // coordinates end up relative to the canvas.
            meteor.transform.SetParent(canvas.transform, false);




            yield return new WaitForSeconds(3f);
        }

    }
}
