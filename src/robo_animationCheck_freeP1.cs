/*
 * Selects the robot's legacy Animation clip from W/S (run, at double speed), A/D (walk) and J
 * (jump), falling back to idle when none is held. Input is read only while usable is true, which
 * EnableP1 sets, and while jumping is false; JumpUp clears jumping about a second after a jump
 * begins.
 */
using System;
using System.Collections;
using UnityEngine;

[ExecuteInEditMode()]
[Serializable]
public class robo_animationCheck_freeP1 : MonoBehaviour
{
    public bool jumping;
    private Animation anim;
    private string[] anims;
    public bool usable;

    public robo_animationCheck_freeP1()
    {
        this.anims = new string[] { "loop_idle", "loop_run_funny", "loop_walk_funny", "jump" };
        return;
    }

    public virtual void Start()
    {
        this.anim = (Animation)this.GetComponent(typeof(Animation));
        // Start needs an Animation component with a clip named loop_run_funny, or this line
        // throws.
        this.anim["loop_run_funny"].speed = 2f;
        return;
    }

    public virtual void Update()
    {
        if (this.usable && !this.jumping) 
        {
            // The order sets priority: W with A runs, and J is ignored while any movement key is
            // held.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S)) 
            {
                this.anim.Play("loop_run_funny", PlayMode.StopAll);
            }
            else
            {
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) 
                {
                    this.anim.Play("loop_walk_funny", PlayMode.StopAll);
                }
                else
                {
                    if (!Input.GetKey(KeyCode.J)) 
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
        // The loop runs once, so jumping stays true for one frame plus one second and repeated J
        // presses cannot restart the jump.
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

    public virtual void EnableP1(bool flag)
    {
        this.usable = flag;
        return;
    }

    public virtual void Main()
    {
        return;
    }

}
