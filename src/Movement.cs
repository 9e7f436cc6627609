/*
 * Moves the player each physics step. It turns the player from the A/D keys or a touch in the left
 * or right third of the screen, raises or lowers a shared speed, and moves the player along its
 * forward axis. A hit from an object tagged Enemy costs one life and starts a period in which the
 * player's first child blinks and further hits are ignored. Other scripts read the speed, the
 * flags and the position through public static fields.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    GameObject Player; //Player
    public static float SPEED = 0; // скорость объекта
    public static Vector3 POSITION = Vector3.zero; // посещаемая позиция
    /// <summary>
    /// While false, enemy contacts are ignored and the blink timer runs; it turns true again only
    /// when the timer ends and isMasked is false.
    /// </summary>
    public static bool isVisible = true; // поймал ли игрока враг
    public static bool isMasked = false;
    public static bool isQuickMove = false;
    private float invisibleTimer; // таймер невидимости игрока

    // Use this for initialization
    void Start()
    {
        Player = GameObject.Find("Player");
        // Static fields keep their values across scene loads, so the flags are reset here for each
        // new level; SPEED and POSITION are not.
        isMasked = false;
        isQuickMove = false;
        isVisible = true;
    }

    // Вызывается при ПРОСЧЕТЕ физики
    void FixedUpdate()
    {
        if (!Global.isPaused)
        {
            // обработка КЛАВИШ
            if (Input.GetKey(KeyCode.A))
                Player.transform.Rotate(Vector3.up, -2);
            else
                if (Input.GetKey(KeyCode.D))
                    Player.transform.Rotate(Vector3.up, 2);

            // обработка ТАЧСКРИН
            if (Input.touches.Length > 0)
            {
                // Integer division: on a 900 pixel wide screen the left third ends at 300 and the
                // right third starts at 600.
                if (Input.touches[0].position.x < (Screen.width) / 3) //левая треть экрана
                    Player.transform.Rotate(Vector3.up, -2);
            }
            if (Input.touches.Length > 0)
            {
                if (Input.touches[0].position.x > (Screen.width) * 2 / 3) //правая треть экрана
                    Player.transform.Rotate(Vector3.up, 2);
            }

            // ускорение игрока
            if (Movement.SPEED < 0.2f)
                SPEED += 0.005f;

            // Normal speed climbs 0.005 per step up to 0.2, which takes 40 steps from rest. Quick
            // move adds a second 0.005 per step up to 0.3, and once it ends the speed is cut back
            // to 0.2.
            if (isQuickMove)
            {
                if (Movement.SPEED < 0.3f)
                    SPEED += 0.005f;
            }

            if (!isQuickMove)
            {
                if (Movement.SPEED > 0.2f)
                    SPEED = 0.2f;
            }

            // замедление с клавиатуры или с тачскрина
            if ((Input.touches.Length > 0 && (Input.touches[0].position.x > (Screen.width) / 3 && Input.touches[0].position.x < (Screen.width) * 2 / 3))
                || Input.GetKey(KeyCode.S))
            {
                // The middle third of the screen or S brakes by 0.01 per step against the 0.005
                // added above, and stops once speed is at or below -0.03, so the player can drift
                // slightly backwards.
                if (Movement.SPEED > -0.03f)
                    SPEED -= 0.01f;
            }

            // In quick move the brake runs a second time each step, matching the doubled
            // acceleration.
            if (isQuickMove)
            {
                if ((Input.touches.Length > 0 && (Input.touches[0].position.x > (Screen.width) / 3 && Input.touches[0].position.x < (Screen.width) * 2 / 3))
                    || Input.GetKey(KeyCode.S))
                {
                    if (Movement.SPEED > -0.03f)
                        SPEED -= 0.01f;
                }
            }

            // смещение игрока
            Player.transform.position += Player.transform.forward * SPEED;


            if (isVisible == false)
            {
                // The timer gains 20 per step, so the 2200 limit below is passed after about 110
                // steps.
                invisibleTimer += 20;
            }

            // Blinks the first child: it is hidden while the timer is in (0,200), (400,600) and so
            // on, and shown in the windows between, each lasting 10 steps; at an exact multiple of
            // 200 the scale is left as it was.
            for (int i = 0; i < 2200; i += 400)
            {
                if (invisibleTimer > i && invisibleTimer < i + 200)
                    Player.transform.GetChild(0).transform.localScale = Vector3.zero;
                if (invisibleTimer > i + 200 && invisibleTimer < i + 400)
                    Player.transform.GetChild(0).transform.localScale = Vector3.one;
            }


            // After the last window the child is shown again and the timer cleared; while isMasked
            // is set the player stays invisible.
            if (invisibleTimer > 2200)
            {
                Player.transform.GetChild(0).transform.localScale = Vector3.one;
                if (!isMasked) isVisible = true;
                invisibleTimer = 0;
            }
         
            POSITION = Player.transform.position; // посылаем его позицию врагу по проверки на пересечения            
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The isVisible check gives immunity during the blink period, so one enemy contact cannot
        // take several lives in a row.
        if (other.gameObject.tag == "Enemy" && isVisible == true)
        {
            isVisible = false; // убираем возможность наблюдать игргока (невидим)
            SPEED = 0; // обнуляем скорость для сброса инерции            
            Global.HEALTH--; // уменьшаем количество жизней
            Interface.DAMAGE();           
            Destroy(other.gameObject); // уничтожаем того кто врезался в игрока
        }
    }

}
