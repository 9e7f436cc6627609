/*
 * Shows a loading bar while a coroutine started in Start loads the current chapter's episode scene
 * in the background. OnGUI sizes the bar from a 1179 by 664 reference layout and sets the thumb
 * size to the load progress. Once progress passes half, Time.time is stored in Global.FPS a single
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class preloader : MonoBehaviour
{
    public AsyncOperation async;
    public bool isLoading;

    private string k;
    private float y1;

    private bool isCalc = false;


    // Use this for initialization
    void Start()
    {
        isLoading = true;
        StartCoroutine("LoadLevel");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        if (isLoading)
        {
            // The arithmetic is done in integers before the float conversion: a 1179 pixel wide
            // screen gives exactly 256, and narrower screens round down.
            float posX = Screen.width * 256 / 1179;
            float posY = Screen.height * 528 / 664;
            float leng = Screen.width * 635 / 1179;
            float height = Screen.height * 64 / 664;

            GUI.HorizontalScrollbar(new Rect(posX, posY, leng, height), 0.0f, async.progress * 100.0f, 0.0f, 100.0f);
        }

        if (async.progress * 100.0f > 50 && isCalc == false)
        {
            isCalc = true;
            Global.FPS = Time.time;

        }
    }


    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync("episode_" + Global.CHAPTER_CURRENT.ToString() + "_2");
        while (!async.isDone)
        {
            yield return null;
        }
        isLoading = false;
        yield return async;
    }
    
}
