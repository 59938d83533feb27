/*
 * Counts overlaps with triggers tagged "Ground" and publishes the result in a static flag, so
 * leaving one ground collider while still touching another keeps it true; each landing also
 * briefly pulses the animator's "Grounded" bool.
 */
using System.Collections;
using UnityEngine;

public class IsGround: MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one value; PlayerManager checks it before allowing a jump
    /// or an attack.
    /// </summary>
    public static bool isGround;
    public Animator anim;
    private int groundCount;//Сколько коллайдеров земли касается


    void Update()
    {
        print(isGround);

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            groundCount++;
            isGround = true;
            StartCoroutine(FlashGrounded());
        }
        
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            isGround = --groundCount > 0;//Пока касается другой земли, игрок стоит
        }
    }

    private IEnumerator FlashGrounded()
    {
        anim.SetBool("Grounded", true);
        // The pulse lasts about 0.01 seconds, so "Grounded" is usually true for only a frame or
        // so.
        yield return new WaitForSeconds(0.010f);
        anim.SetBool("Grounded", false);
    }
}
