using UnityEngine;

public class decor : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Overlapping decorations are pruned: anything other than the floor, other decor, player or
    /// enemy removes this one.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name != name && other.gameObject.tag != "plane1" && other.gameObject.tag != "decor" && other.gameObject.tag != "Player" && other.gameObject.tag != "Enemy")
            Destroy(gameObject);
        else
            if (other.gameObject.tag == "decor")
            {
                // Of two overlapping decorations, the one with the smaller x scale is removed; on
                // equal scale, the one with the lower instance id.
                if (other.gameObject.transform.localScale.x > gameObject.transform.localScale.x)
                    Destroy(gameObject);
                else if (other.gameObject.transform.localScale.x < gameObject.transform.localScale.x || other.gameObject.GetInstanceID() < gameObject.GetInstanceID())
                    Destroy(other.gameObject);
            }

    }

}
