/*
 * Drives the player. A click made while no UI is hovered records the world point, moves the gun
 * marker there and requests a shot, and each frame the player slides horizontally toward that
 * point. Power_Shooting honours a request only after info.Power seconds have passed since the last
 * shot. Ray tests what lies under the marker and updates GameManager break flags, bottle count,
 * score and health, saving score and health to PlayerPrefs.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameManager Manager;
    
    public GameInfo info;

    public GameObject Gun_Marker;

    private bool Is_Shooting;

    private float LastFire;

    private Animator animator;

    private AudioSource audioSource;

    /// <summary>
    /// It is static, so every instance shares it; while it is true, clicks are ignored and the
    /// player stops moving.
    /// </summary>
    public static bool Is_Hover;
    
    private Vector3 TouchPos;

    private void Start()
    {
        // A player with 1 to 4 health regains one point on start; 0 and 5 are left unchanged.
        if (info.Health < 5 && info.Health != 0)
        {
            info.Health++;
            PlayerPrefs.SetInt("yu_health", info.Health);
        }

        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        Power_Shooting();

        if (Is_Hover == false)
        {
            Fire_Btn();
            // The saved "speed" is the largest distance moved per frame, not per second, and only
            // x changes.
            transform.position = Vector3.MoveTowards(transform.position,
                new Vector3(TouchPos.x, transform.position.y, transform.position.z),
                PlayerPrefs.GetFloat("speed"));
        }

       
    }

    public void Fire_Btn()
    {
        if (Input.GetMouseButtonDown(0))
        {
            TouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Gun_Marker.transform.position = TouchPos;
            Is_Shooting = true;
        }
    }

    private void Player_MouseController()
    {
        // This pins the player to the bottom edge of the view and clamps both the player and the
        // marker to the camera's visible rectangle.
        Vector2 TouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        float Min_x = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, transform.position.z)).x;
        float Max_x = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, transform.position.z)).x;

        float Min_y = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, transform.position.z)).y;
        float Max_y = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, transform.position.z)).y;

        transform.position = new Vector3(Mathf.Clamp(TouchPos.x + 0.2f, Min_x, Max_x), Min_y,
            transform.position.z);

        Gun_Marker.transform.position =
            new Vector3(Mathf.Clamp(TouchPos.x, Min_x, Max_x), Mathf.Clamp(TouchPos.y, Min_y, Max_y),
                transform.position.z);

        if (Input.GetMouseButtonDown(0))
        {
            Is_Shooting = true;
        }
    }

    private void Power_Shooting()
    {
        if (Is_Shooting)
        {
            // A request that arrives during cooldown is dropped, not queued: with Power 0.5 and
            // the last shot at 3.0, a click at 3.4 is lost and a click at 3.6 fires.
            if (Time.time > info.Power + LastFire)
            {
                animator.SetBool("fire", true);
                Is_Shooting = false;
                LastFire = Time.time;
                audioSource.PlayOneShot(info.fireSound);
            }
            else
            {
                Is_Shooting = false;
            }
        }
        else
        {
            // "fire" is cleared on the frame after a shot, so the animator sees it true for a
            // single frame.
            animator.SetBool("fire", false);
        }
    }

    public void Ray()
    {
        // A zero-direction ray at the marker reports the collider that contains that point.
        RaycastHit2D Hit = Physics2D.Raycast(
            new Vector2(Gun_Marker.transform.position.x, Gun_Marker.transform.position.y),
            Vector2.zero);

        //برخورد تلسکوپ سفید با لامپ سفید
        if (Hit.collider != null && Hit.collider.tag == "lamp_white")
        {
            GameManager.Lamp_White_Id = Hit.collider.gameObject.GetComponent<ID>().id;
            GameManager.IsBreakLamp_White = true;
        }
        
        //برخورد تلسکوپ سفید با چوب
        if (Hit.collider != null && Hit.collider.tag == "separ")
        {
            audioSource.PlayOneShot(info.SeparSound);
        }

        //برخورد تلسکوپ سفید با سنگ
        if (Hit.collider != null && Hit.collider.tag == "gari")
        {
            audioSource.PlayOneShot(info.GariSound);
        }

        //برخورد تلسکوپ سفید با بطری سبز
        if (Hit.collider != null && Hit.collider.tag == "bottle_green")
        {
            GameManager.Bottle_Green_Id = Hit.collider.gameObject.GetComponent<ID>().id;
            GameManager.IsBreakBottle_Green = true;
            Manager.Bottles_Number--;
            Manager.Score += 1;
            PlayerPrefs.SetInt("yu_score", Manager.Score);
        }

        //برخورد تلسکوپ سفید با بطری قرمز
        else if (Hit.collider != null && Hit.collider.tag == "bottle_red")
        {
            // A red bottle leaves the score unchanged but still saves it, sets IsBreakAll and
            // shakes the camera.
            GameManager.Bottle_Red_Id = Hit.collider.gameObject.GetComponent<ID>().id;
            GameManager.IsBreakBottle_Red = true;
            Manager.Bottles_Number--;
            PlayerPrefs.SetInt("yu_score", Manager.Score);
            GameManager.IsBreakAll = true;
            EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
        }
        
        
        //برخورد تلسکوپ سفید با بطری آبی
        else if (Hit.collider != null && Hit.collider.tag == "bottle_blue")
        {
            GameManager.Bottle_Blue_Id = Hit.collider.gameObject.GetComponent<ID>().id;
            GameManager.IsBreakBottle_Blue = true;
            Manager.Bottles_Number--;
            Manager.Score += 1;
            PlayerPrefs.SetInt("yu_score", Manager.Score);

            // The added health stays only in info until a later miss or Start writes it to
            // "yu_health".
            if (info.Health < 5)
            {
                info.Health++;
            }
        }
        else
        {
            // Any result that is not a bottle costs one health point, saved at once. This includes
            // a lamp, "separ", "gari" or empty space.
            info.Health -= 1;
            PlayerPrefs.SetInt("yu_health", info.Health);
        }
    }

    public void Selected()
    {
        Is_Hover = true;
    }

    public void DeSelected()
    {
        Is_Hover = false;
    }
}
