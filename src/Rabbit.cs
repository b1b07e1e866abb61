/*
 * Once the delay passed to StartJumping has elapsed, the object bobs up to 0.25 units above its
 * start height and back down, without end. y is the per-frame step: it grows by deltaTime/7 while
 * rising and shrinks three times as fast while falling.
 */
using System.Collections;
using UnityEngine;

public class Rabbit : MonoBehaviour
{
    bool goJump;
    bool jumpPerformed;

    Vector3 stP, enP;

    float y;

    void Start()
    {
        stP = transform.position;
        enP = new Vector3(stP.x, stP.y + 0.25f, stP.z);
    }

    void Update()
    {
        if (goJump)
        {
            Hop();
            Debug.Log(gameObject.name + " " + goJump);
        }
    }

    void Hop()
    {
        float sp = 7;

        Vector3 pos = transform.position;
        float newY = pos.y + y;
        newY = Mathf.Clamp(newY, stP.y, enP.y);

        Vector3 jump = new Vector3(pos.x, newY, pos.z);
        if (!jumpPerformed)
        {
            y += Time.deltaTime / sp;
            // Switches to falling once the clamped height touches enP. The other branch switches
            // back only when the height is back down at stP.
            jumpPerformed = jump.y >= enP.y;
        }
        else
        {
            y -= Time.deltaTime / (sp / 3);
            jumpPerformed = jump.y > stP.y;
        }
        transform.position = jump;
    }

    public void StartJumping(float t)
    {
        StartCoroutine(Jump(t));
    }

    IEnumerator Jump(float time)
    {
        yield return new WaitForSeconds(time);
        goJump = true;
    }
}
