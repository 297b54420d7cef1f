/*
 * Picks a legacy Animation clip each frame from held keys: forward/back keys play a sped-up run
 * loop, side keys a walk loop, J or Space with no movement key a jump, and otherwise idle. The
 * jumping flag, shared with the JumpUp coroutine, pauses key handling during a jump.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class robo_animationCheck_free : MonoBehaviour
{
    public bool jumping;
    private Animation anim;
    private string[] anims;

    public robo_animationCheck_free()
    {
        this.anims = new string[] { "loop_idle", "loop_run_funny", "loop_walk_funny", "jump" };
        return;
    }

    public virtual void Start()
    {
        this.anim = (Animation)this.GetComponent(typeof(Animation));
        // Doubles the run loop's playback rate, and throws if no Animation component is attached.
        this.anim["loop_run_funny"].speed = 2f;
        return;
    }

    public virtual void Update()
    {
        if (!this.jumping) 
        {
            // Run wins over walk and jump, so W plus A plays the run loop, and StopAll halts any
            // other clip.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) 
            {
                this.anim.Play("loop_run_funny", PlayMode.StopAll);
            }
            else
            {
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)) 
                {
                    this.anim.Play("loop_walk_funny", PlayMode.StopAll);
                }
                else
                {
                    if (!Input.GetKey(KeyCode.J) && !Input.GetKey(KeyCode.Space)) 
                    {
                        this.anim.Play("loop_idle", PlayMode.StopAll);
                    }
                    else
                    {
                        this.jumping = true;
                        this.StartCoroutine(this.JumpUp());
                    }
                }
            }
        }
        return;
    }


    public virtual System.Collections.IEnumerator JumpUp()
    {
        this.anim.CrossFade("jump");
        // The body runs at most once: it waits one frame, then one second, then fades back to idle
        // before jumping is cleared.
        while (this.anim != null)
        {
            yield return null;
            yield return new WaitForSeconds(1f);
            this.anim.CrossFade("loop_idle");
            break;
        }
        this.jumping = false;
        yield break;
    }

    public virtual void Main()
    {
        return;
    }

}
