/*
 * Runs the start menu. Start wraps each named picture pair of the scene in a Button or CheckBox
 * and shows the Start layout. Update then polls only the controls of the screen in Current, and
 * SHOW is the one way to change screens. Chapter clicks set Global.CHAPTER_CURRENT and relock the
 * levels from saved progress, and level clicks set Global.LEVEL_CURRENT and load the preloader.
 */
using UnityEngine;

/// <summary>
/// The start screen. Each State has a layout named after it; the one shown stands at x 0 and the
/// others at x 1, off the screen, where their buttons cannot be hit.
/// </summary>
public class Menu : MonoBehaviour
{
    State Current;
    // Start's buttons and the screens they open.
    string[] Names = { "play", "options", "help", "authors", "gold" };
    State[] Opens = { State.Chapters, State.Options, State.HelpScreen, State.AuthorsScreen, State.Gold };
    Button[] Open = new Button[5];
    Button Exit;
    /// <summary>
    /// Indexed by State. Slot 0 stays null, and Update returns before reading Back while the Start
    /// screen is shown.
    /// </summary>
    Button[] Back = new Button[7];
    Button[] Chapter = new Button[5];
    Button[] Level = new Button[20];
    CheckBox Music;
    CheckBox Sfx;

    void Start()
    {
        for (int i = 0; i < 5; i++)
            Open[i] = NEW(Names[i], new Vector2(0.5f, 0.15f + 0.13f * i));
        Exit = NEW("exit", new Vector2(0.5f, 0.85f));
        // Every screen but Start has its own back button.
        for (int s = 1; s < 7; s++)
            Back[s] = NEW("back" + (State)s, new Vector2(0.1f, 0.93f));
        for (int c = 0; c < 5; c++)
        {
            Chapter[c] = NEW("chapter" + (c + 1), new Vector2(0.2f * c + 0.1f, 0.5f));
            // Chapter locks are read only here, so a chapter opened while this scene runs still
            // shows as locked until the menu is loaded again.
            Chapter[c].isNotLocked = Global.CHAPTER_OPENED(c + 1);
        }
        // Levels sit in rows of five from the top: level 8 (l = 7) lands at x 0.5, y 0.4.
        for (int l = 0; l < 20; l++)
            Level[l] = NEW("level" + (l + 1), new Vector2(0.2f * (l % 5) + 0.1f, 0.2f * (l / 5) + 0.2f));

        Music = new CheckBox(GameObject.Find("music"), GameObject.Find("music_pressed"), new Vector2(0.5f, 0.4f), new Vector2(0.3f, 0.15f));
        Sfx = new CheckBox(GameObject.Find("sfx"), GameObject.Find("sfx_pressed"), new Vector2(0.5f, 0.6f), new Vector2(0.3f, 0.15f));
        if (Global.MUSIC) Music.CHECK();
        if (Global.SFX) Sfx.CHECK();

        // The buttons are placed first, so that they move with their layouts.
        SHOW(State.Start);
    }

    Button NEW(string name, Vector2 position)
    {
        return new Button(GameObject.Find(name), GameObject.Find(name + "_pressed"), position, new Vector2(0.15f, 0.1f));
    }

    void SHOW(State screen)
    {
        Current = screen;
        for (int s = 0; s < 7; s++)
            GameObject.Find(((State)s).ToString()).transform.position = new Vector3(s == (int)screen ? 0 : 1, 0, 0);
    }

    void Update()
    {
        if (Current == State.Start)
        {
            for (int i = 0; i < 5; i++)
                if (Open[i].isClicked()) SHOW(Opens[i]);
            if (Exit.isClicked() || Input.GetKeyDown(KeyCode.Escape))
                Application.LoadLevel("EXIT");
            return;
        }
        if (Back[(int)Current].isClicked() || Input.GetKeyDown(KeyCode.Escape))
            SHOW(State.Start);

        if (Current == State.Chapters)
            for (int c = 0; c < 5; c++)
                if (Chapter[c].isClicked())
                {
                    Global.CHAPTER_CURRENT = c + 1;
                    for (int l = 0; l < 20; l++)
                        Level[l].isNotLocked = l < Global.LEVEL_OPENED(c + 1);
                    SHOW(State.Levels);
                }

        if (Current == State.Levels)
            for (int l = 0; l < 20; l++)
                if (Level[l].isClicked())
                {
                    Global.LEVEL_CURRENT = l + 1;
                    Application.LoadLevel("preload");
                }

        if (Current == State.Options)
        {
            // The switches are copied from the boxes on every frame the Options screen is up,
            // after both boxes have been polled.
            Music.isClicked();
            Sfx.isClicked();
            Global.MUSIC = Music.isPressed;
            Global.SFX = Sfx.isPressed;
        }
    }
}
