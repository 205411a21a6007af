/*
 * After colliding with an object named Procedural, waits one second and then sets this object's
 * Rigidbody2D gravity scale to 7.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromptChangRigidbody : MonoBehaviour
{
    private Rigidbody2D PromptRigidbody2D;

    private void Start()
    {
        PromptRigidbody2D = gameObject.GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        //碰撞到提示物第一次出現
        if (other.gameObject.name == "Procedural")
        {
            // Each such collision starts another delay coroutine.
            StartCoroutine(Delay());
        }
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        PromptRigidbody2D.gravityScale = 7.5f;
    }
}
