/*
 * Pushes a spawned fragment once with force F at start, then destroys it two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Break_F : MonoBehaviour
{
    private Rigidbody2D rb;
    public Vector2 F;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(F);
        StartCoroutine(WaitForDestroy());
    }
    private IEnumerator WaitForDestroy()
    {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }
}
