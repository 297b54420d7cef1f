/*
 * Chooses the robot's legacy Animation clip from held keys, accepting both W/A/S/D and the arrows:
 * forward/back run at double speed, sideways walk, Space jumps, and otherwise idle. Nothing
 * happens unless usable is true, which EnableS sets, and during a jump the jumping flag, cleared
 * by JumpUp, freezes clip selection.
 */
using System;
using System.Collections;
using UnityEngine;

[ExecuteInEditMode()]
[Serializable]
public class robo_animationCheck_freeS : MonoBehaviour
{
    public bool jumping;
    private Animation anim;
    private string[] anims;
    public bool usable;

    public robo_animationCheck_freeS()
    {
        this.anims = new string[] { "loop_idle", "loop_run_funny", "loop_walk_funny", "jump" };
        return;
    }

    public virtual void Start()
    {
        this.anim = (Animation)this.GetComponent(typeof(Animation));
        this.anim["loop_run_funny"].speed = 2f;
        return;
    }

    public virtual void Update()
    {
        // Each frame while enabled and not jumping, exactly one clip is played or a jump begins,
        // checked in the priority order run, walk, jump, idle.
        if (this.usable && !this.jumping) 
        {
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
                    if (!Input.GetKey(KeyCode.Space)) 
                    {
                        this.anim.Play("loop_idle", PlayMode.StopAll);
                    }
                    else
                    {
                        // Setting jumping before starting the coroutine keeps the next frames from
                        // starting a second jump.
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
        // Runs once: after a frame and one second the jump fades to idle and jumping is cleared.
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

    public virtual void EnableS(bool flag)
    {
        this.usable = flag;
        return;
    }

    public virtual void Main()
    {
        return;
    }

}
