/*
 * Controls an enemy that climbs to a ladder top, slides back down after a random pause, or chases
 * the player until within two units and then attacks. The slide, climb and chase states are
 * checked in that order each frame, and Idle plays only when none of them is active. Once an
 * attack begins, hit freezes every further behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Clown : MonoBehaviour
{
    //Public Variables
    [HideInInspector]
    public bool canChase, climb;
    public Transform player;
    public Transform ladderTop;
    public AudioClip chaseSound;

    //Private Variables
    bool hit;
    bool slide;
    float slideDelay;
    Animation anim;

    //Unity Functions
    void Start()
    {
        anim = GetComponent<Animation>();
        anim["Idle"].speed = 0.3f;
        anim["IdleLadder"].speed = 0.3f;
    }

    void Update()
    {
        // StartCoroutine runs Attack up to its first yield straight away, so hit is already true
        // on the next frame and the attack starts only once.
        if (hit)
            return;

        if (slide)
        {
            anim.Play("IdleLadder");

            // Waits 3–7 s, returning early so nothing else runs, then descends one unit per second
            // for two seconds before clearing slide.
            slideDelay -= Time.deltaTime;
            if (slideDelay > 0f)
                return;

            if(slideDelay > -2f)
                transform.Translate(-Vector3.up * Time.deltaTime);
            else
                slide = false;
        }

        if (climb)
        {
            if(Vector3.Distance(transform.position, ladderTop.position) > 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, ladderTop.position, Time.deltaTime);
                anim.Play("Climb");
            }
            else
            {
                anim.Play("IdleLadder");
                climb = false;
            }
        }

        if(canChase)
        {
            if (Vector3.Distance(transform.position, player.position) > 2f)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * 2.5f);
                anim.Play("Chase");
            }
            else
                StartCoroutine("Attack");
        }
        
        if (!climb && !slide && !canChase)
            anim.Play("Idle");

        Functions.SmoothLookAt(transform, player.position, 100f, true);
    }

    //Public Functions
    public void Chase()
    {
        canChase = true;
        transform.LookAt(player.position);
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
        Functions.PlaySound(chaseSound, null, 1f, 0.1f);
    }

    public IEnumerator Attack()
    {
        hit = true;
        anim.Play("Hit");
        yield return new WaitForSeconds(0.7f);
        // This uses SendMessage's default options, so the player object needs a Kill receiver.
        player.SendMessage("Kill");
    }

    public IEnumerator AttackFromLadder()
    {
        hit = true;
        anim.Play("HitLadder");
        yield return new WaitForSeconds(0.7f);
        player.SendMessage("Kill");
    }

    public void SlideDown()
    {
        slide = true;
        slideDelay = Random.Range(3f, 7f);
    }
}
