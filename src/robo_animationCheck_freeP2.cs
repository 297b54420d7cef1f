/*
 * Maps arrow keys and Space to legacy Animation clips: up/down run, left/right walk, Space jumps,
 * and nothing held idles. Handling happens only while usable is true, as set by EnableP2, and not
 * while jumping, which JumpUp holds true from the jump's start until it fades back to idle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class robo_animationCheck_freeP2 : MonoBehaviour
{
    public bool jumping;
    private Animation anim;
    private string[] anims;
    public bool usable;

    public robo_animationCheck_freeP2()
    {
        this.anims = new string[] { "loop_idle", "loop_run_funny", "loop_walk_funny", "jump" };
        return;
    }

    public virtual void Start()
    {
        this.anim = (Animation)this.GetComponent(typeof(Animation));
        // The run loop plays at twice its normal rate.
        this.anim["loop_run_funny"].speed = 2f;
        return;
    }

    public virtual void Update()
    {
        // With usable false no clip is chosen here, so whatever is playing continues.
        if (this.usable && !this.jumping) 
        {
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) 
            {
                this.anim.Play("loop_run_funny", PlayMode.StopAll);
            }
            else
            {
                if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)) 
                {
                    this.anim.Play("loop_walk_funny", PlayMode.StopAll);
                }
                else
                {
                    // Space is checked last, so it starts a jump only when no arrow is held.
                    if (!Input.GetKey(KeyCode.Space)) 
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

    public virtual IEnumerator JumpUp()
    {
        this.anim.CrossFade("jump");
        // The body runs a single time: one frame, a one-second wait, a crossfade to idle, then
        // jumping turns false.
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

    public virtual void EnableP2(bool flag)
    {
        this.usable = flag;
        return;
    }

    public virtual void Main()
    {
        return;
    }

}
