/*
 * On pointer enter it sets the animator's "click" flag and plays info.ClickSound once, and on exit
 * it clears the flag. It needs an Animator and an AudioSource on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIAnim : MonoBehaviour ,IPointerEnterHandler ,IPointerExitHandler
{
    private Animator animator;
    public GameInfo info;
    private AudioSource AS;

    void Start()
    {
        animator = GetComponent<Animator>();
        AS = GetComponent<AudioSource>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        animator.SetBool("click", true);
        AS.PlayOneShot(info.ClickSound);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        animator.SetBool("click", false);
    }
}
