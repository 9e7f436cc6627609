/*
 * Runs the end-of-level screen: it decides win or loss from collected pearls, shows the matching
 * image and music, and on a win unlocks the next level, and at level 20 the next chapter. The
 * LAYOUT object is placed at x = 1 and slid left 0.05 per physics step, reaching 0 after 20 steps,
 * and only then are the buttons and Escape handled. Next advances the level counters before
 * loading the preload scene; Repeat loads it with the counters unchanged.
 */
using UnityEngine;

public class Result : MonoBehaviour
{
    Button Repeat;
    Button Next;
    Button Menu;
    
    void Start()
    {
        // isWin is only set to true here, so a win already set elsewhere stands even if the pearls
        // fall short.
        if (Global.PERLS >= Levels.TARGET) Global.isWin = true;

        if (Global.isWin == true)
            GameObject.Find("result").guiTexture.texture = GameObject.Find("victory").guiTexture.texture;
        else
            GameObject.Find("result").guiTexture.texture = GameObject.Find("youlose").guiTexture.texture;

        Repeat = new Button(GameObject.Find("repeat"), GameObject.Find("repeat_pressed"), new Vector2(0.25f, 0.50f), new Vector2(0.25f, 0.15f));
        Next = new Button(GameObject.Find("next"), GameObject.Find("next_pressed"), new Vector2(0.75f, 0.50f), new Vector2(0.25f, 0.15f));
        Menu = new Button(GameObject.Find("menu"), GameObject.Find("menu_pressed"), new Vector2(0.50f, 0.60f), new Vector2(0.25f, 0.15f));


        if (Global.isWin)
        { // открыть новый уровень

            if(Global.MUSIC) GameObject.Find("music").audio.Play();
            // Unlocks the level after the current one; for level 20 this passes 21, and the
            // chapter is opened separately below.
            Global.CompleteLevel(Global.LEVEL_CURRENT + 1);

            if (Global.LEVEL_CURRENT == 20)
            {
                Global.CHAPTER_OPEN(Global.CHAPTER_CURRENT + 1);
                // Chapter 5 is the last, so its level 20 has no next level to load.
                Next.isNotLocked = Global.CHAPTER_CURRENT < 5;
            }

        }
        else
        {
            // A lost level cannot be skipped with Next.
            Next.isNotLocked = false;
            if (Global.MUSIC) GameObject.Find("musiclose").audio.Play();
        }

        GameObject.Find("LAYOUT").transform.position = new Vector3(1, 0, 0);
    }

    // Escape is down for one frame only, which may have no FixedUpdate, so it is read here.
    void Update()
    {
        if (GameObject.Find("LAYOUT").transform.position.x <= 0.0f && Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MENU");
    }

    void FixedUpdate()
    {
        if (GameObject.Find("LAYOUT").transform.position.x > 0.0f)
            GameObject.Find("LAYOUT").transform.position += new Vector3(-0.05f, 0, 0);
        else
        {
            if (Menu.isClicked())
                Application.LoadLevel("MENU");
            if (Next.isClicked())
            {
                // After level 20 the number wraps to 1 in the next chapter, which Start opened.
                if (Global.LEVEL_CURRENT == 20)
                {
                    Global.LEVEL_CURRENT = 0;
                    Global.CHAPTER_CURRENT += 1;
                }

                Global.LEVEL_CURRENT += 1;
                Application.LoadLevel("preload");
            }

            if (Repeat.isClicked())
                Application.LoadLevel("preload");

        }
    }
}
