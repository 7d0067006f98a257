/*
 * Balloon holding a bottle: when it touches a floor-tagged object it shatters the bottle, removes
 * its two d objects and collider, plays its clip and raises GameManager's landing flag.
 */
using UnityEngine;

public class Baloon : MonoBehaviour
{
    public GameObject Bottle;
    public GameObject Break;
    public AudioSource AS;
    public GameObject[] d;
    private void Update()
    {
        // Once the object has exactly two children left, the d objects and collider are removed
        // every frame from then on.
        if (gameObject.transform.childCount == 2)
        {
            Destroy(d[0]);
            Destroy(d[1]);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "floor")
        {
            Instantiate(Break, Bottle.transform.position, Quaternion.identity);
            Destroy(Bottle);
            Destroy(d[0]);
            Destroy(d[1]);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            AS.PlayOneShot(AS.clip);
            GameManager.ISBallon_Floor = true;
        }
    }
}
