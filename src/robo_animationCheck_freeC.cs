/*
 * Selects legacy Animation clips from held keys only while usable is true: the up/down arrows run
 * at double speed, A or D walk, Space jumps, and otherwise idle. EnableC sets usable, and jumping,
 * shared with JumpUp, blocks input until a jump finishes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class robo_animationCheck_freeC : MonoBehaviour
{
    public bool jumping;
    private Animation anim;
    private string[] anims;
    public bool usable;

    public robo_animationCheck_freeC()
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
        // usable gates everything, so while it is false the current clip keeps playing and no jump
        // can start.
        if (this.usable && !this.jumping) 
        {
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) 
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
                    // Space jumps only when no run or walk key is held, because those branches are
                    // checked first.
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
        // Executes once: it waits a frame and one second, fades to idle, then clears jumping so
        // Update resumes.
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

    public virtual void EnableC(bool flag)
    {
        this.usable = flag;
        return;
    }

    public virtual void Main()
    {
        return;
    }

}
