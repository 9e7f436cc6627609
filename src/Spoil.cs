/*
 * Collects a pearl when the player's published position comes within 2 units of it on both x and
 * z, ignoring height, so the pickup area is a square.
 */
using UnityEngine;

public class Spoil : MonoBehaviour
{
    GameObject PerlSound;

    void Start()
    {
        PerlSound = GameObject.Find("perlsnd");
    }

    // Update is called once per frame
    void Update()
    {
        if (!Global.isPaused)
        {
            if (Mathf.Abs(Movement.POSITION.x - transform.position.x) < 2)
            {
                if (Mathf.Abs(Movement.POSITION.z - transform.position.z) < 2)
                {
                    // The renderer's enabled flag marks the pearl as taken, so it is counted and
                    // sounded only once.
                    if (renderer.enabled == true)
                    {
                        renderer.enabled = false;
                        Global.PERLS++;
                        if (Global.SFX) PerlSound.audio.Play();
                        Interface.ADDPerl();
                    }

                }
            }
        }
    }
}
