/*
 * Moves the attached tk2dSprite upward along a randomly mirrored four-point iTween path, then
 * fades it out. Start caches the sprite and initializes iTween after 0.1 seconds. FloatUp builds
 * the path from the current position, makes the sprite opaque white and starts the move. Two
 * seconds later it starts a 1-to-0 value tween that feeds FadeOut.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Floaty : MonoBehaviour
{
    tk2dSprite floatySprite;

    Vector3[] floatyPath = new Vector3[4];

    int polarity;

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        // The sprite is cached before the tenth-of-a-second wait, so FloatUp may be called at once.
        floatySprite = GetComponent(typeof(tk2dSprite)) as tk2dSprite;
        yield return new WaitForSeconds(0.1f);
        iTween.Init(gameObject);
    }

    public virtual IEnumerator FloatUp()
    {
        // A polarity of -1 flips the sign of every x offset below; for example, -50 becomes +50.
        if (UnityEngine.Random.value <= 0.5f)
            polarity = -1;
        else
            polarity = 1;

        // Points climb in 50-unit steps, ending 200 above the start, while x zigzags.
        floatyPath[0] = new Vector3(transform.position.x - 50 * polarity, transform.position.y + 50,
                                                    transform.position.z);

        floatyPath[1] = new Vector3(transform.position.x + 10 * polarity, transform.position.y + 100,
                                                    transform.position.z);

        floatyPath[2] = new Vector3(transform.position.x - 60 * polarity, transform.position.y + 150,
                                                    transform.position.z);

        floatyPath[3] = new Vector3(transform.position.x + 20 * polarity, transform.position.y + 200,
                                                    transform.position.z);

        floatySprite.color = new Color(1, 1, 1, 1);

        iTween.MoveTo(gameObject, new Hashtable { { "path", floatyPath }, { "easeType", "linear" }, { "speed", 150 } });
        yield return new WaitForSeconds(2);
        // iTween calls FadeOut by name with each interpolated value over 2 seconds.
        iTween.ValueTo(gameObject, new Hashtable { { "from", 1f }, { "to", 0f }, { "onupdate", "FadeOut" }, { "time", 2 }, { "easetype", "linear" } });
    }

    public virtual void FadeOut(float alpha)
    {
        // Only alpha changes; the tint stays white.
        floatySprite.color = new Color(1, 1, 1, alpha);
    }
}
