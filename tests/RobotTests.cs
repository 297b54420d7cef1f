/*
 * Tests the controller variants and DarknessScript through the engine stubs. Each test gets a new
 * robot with four clips, adds a controller found by type name and sends its Enable message when
 * the variant has one. It then holds keys for frames of 0.5 s and reads the clip the Animation was
 * last told to play. The controller's jumping field is read by reflection. Input and
 * RenderSettings are static, so the tests run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Input and RenderSettings are static, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RobotTests
{
    private readonly GameObject robot = new GameObject();
    private readonly Animation anim;
    private MonoBehaviour controller;

    /// <summary>
    /// xUnit builds a new instance for each test, so no robot, clip or controller carries over
    /// between tests. The clip names must match the ones the controllers play, because the
    /// Animation indexer throws on an unknown name.
    /// </summary>
    public RobotTests()
    {
        anim = robot.AddComponent<Animation>();
        foreach (var clip in new[] { "loop_idle", "loop_run_funny", "loop_walk_funny", "jump" })
            anim.AddClip(clip);
    }

    // controller, its Enable message, a run, a walk and a jump key, and keys of other variants that
    // it must ignore; the first is always on and has every key.
    public static TheoryData<string, string, KeyCode, KeyCode, KeyCode, KeyCode[]> Controllers => new()
    {
        { "robo_animationCheck_free", null, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.J, null },
        { "robo_animationCheck_freeC", "EnableC", KeyCode.UpArrow, KeyCode.D, KeyCode.Space, new[] { KeyCode.W, KeyCode.LeftArrow, KeyCode.J } },
        { "robo_animationCheck_freeP1", "EnableP1", KeyCode.S, KeyCode.A, KeyCode.J, new[] { KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.Space } },
        { "robo_animationCheck_freeP2", "EnableP2", KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.Space, new[] { KeyCode.S, KeyCode.A, KeyCode.J } },
        { "robo_animationCheck_freeS", "EnableS", KeyCode.W, KeyCode.LeftArrow, KeyCode.Space, new[] { KeyCode.J } },
    };

    /// <summary>
    /// Skipping the first row drops the always-on variant, which has no Enable message and a null
    /// list of other keys that KeysOfOtherVariantsDoNothing could not iterate.
    /// </summary>
    public static IEnumerable<object[]> Gated => Controllers.Skip(1);

    private void Attach(string name, string enable)
    {
        // GetType with true throws when no type of that name exists in DarknessScript's assembly,
        // so a wrong row fails instead of silently adding nothing.
        controller = (MonoBehaviour)robot.AddComponent(typeof(DarknessScript).Assembly.GetType(name, true));
        // The stub finds the receiver by name with a bool parameter and silently skips behaviours
        // that lack it.
        if (enable != null)
            robot.SendMessage(enable, true);
    }

    /// <summary>
    /// Every key not passed is released. Coroutines resume only after Update and once their wait
    /// has passed.
    /// </summary>
    private string Frame(params KeyCode[] keys)
    {
        Input.Hold(keys);
        robot.Frame(0.5f);
        // This is null until any clip has played.
        return anim.playing?.name;
    }

    private bool Jumping => (bool)controller.GetType().GetField("jumping").GetValue(controller);

    [Theory, MemberData(nameof(Controllers))]
    public void KeysPlayRunWalkJumpAndIdle(string name, string enable, KeyCode run, KeyCode walk, KeyCode jump, KeyCode[] _)
    {
        Attach(name, enable);
        Assert.Equal("loop_run_funny", Frame(run));
        // Running plays the run clip at double speed.
        Assert.Equal(2f, anim["loop_run_funny"].speed);
        Assert.Equal("loop_walk_funny", Frame(walk));
        Assert.Equal("loop_idle", Frame());
        Assert.Equal("jump", Frame(jump));
    }

    [Theory, MemberData(nameof(Controllers))]
    public void RunKeysWinOverWalkAndMovementKeysOverJump(string name, string enable, KeyCode run, KeyCode walk, KeyCode jump, KeyCode[] _)
    {
        Attach(name, enable);
        Assert.Equal("loop_run_funny", Frame(run, walk, jump));
        Assert.Equal("loop_walk_funny", Frame(walk, jump));
        Assert.False(Jumping);
    }

    [Theory, MemberData(nameof(Gated))]
    public void KeysOfOtherVariantsDoNothing(string name, string enable, KeyCode run, KeyCode walk, KeyCode jump, KeyCode[] others)
    {
        Attach(name, enable);
        foreach (var key in others)
        {
            Assert.Equal("loop_idle", Frame(key));
            Assert.False(Jumping);
        }
    }

    [Theory, MemberData(nameof(Controllers))]
    public void JumpIgnoresKeysUntilTheWaitEnds(string name, string enable, KeyCode run, KeyCode walk, KeyCode jump, KeyCode[] _)
    {
        Attach(name, enable);
        Frame(jump);
        // The jump keeps ignoring both keys for the next two frames. On the third frame it ends at
        // idle even with run held, and run takes effect only on the frame after that.
        Assert.Equal(("jump", true), (Frame(run), Jumping));
        Assert.Equal(("jump", true), (Frame(walk), Jumping));
        Assert.Equal(("loop_idle", false), (Frame(run), Jumping));
        Assert.Equal("loop_run_funny", Frame(run));
    }

    [Theory, MemberData(nameof(Gated))]
    public void GateHoldsTheLastClipUntilEnabled(string name, string enable, KeyCode run, KeyCode walk, KeyCode jump, KeyCode[] _)
    {
        // With the gate never opened, no clip plays, so playing stays null.
        Attach(name, null);
        Assert.Null(Frame(run));
        robot.SendMessage(enable, true);
        Assert.Equal("loop_run_funny", Frame(run));
        // Once the gate is closed, neither walk nor jump changes the clip, and no jump starts.
        robot.SendMessage(enable, false);
        Assert.Equal("loop_run_funny", Frame(walk));
        Assert.Equal("loop_run_funny", Frame(jump));
        Assert.False(Jumping);
    }

    [Fact]
    public void FogTurnsDarkBelowTheLevelAndBackAbove()
    {
        var darkness = robot.AddComponent<DarknessScript>();
        darkness.darkLevel = 0f;
        darkness.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        darkness.inDarkColor = new Color(0f, 0f, 0f, 1f);
        var written = new Color(0.2f, 0.3f, 0.4f, 1f);
        RenderSettings.fogColor = written;
        RenderSettings.fogDensity = 0.1f;

        robot.Frame(0.5f);
        Assert.Equal((written, 0.1f), (RenderSettings.fogColor, RenderSettings.fogDensity));

        robot.transform.position = new Vector3(0f, -1f, 0f);
        robot.Frame(0.5f);
        Assert.Equal((darkness.inDarkColor, 0.55f), (RenderSettings.fogColor, RenderSettings.fogDensity));

        // The color written here survives the next frame, so fog is set only when the height
        // crosses darkLevel, not on every frame.
        RenderSettings.fogColor = written;
        robot.Frame(0.5f);
        Assert.Equal(written, RenderSettings.fogColor);

        // Rising back to the level restores the normal color with a density of 0.
        robot.transform.position = new Vector3(0f, 0f, 0f);
        robot.Frame(0.5f);
        Assert.Equal((darkness.normalColor, 0f), (RenderSettings.fogColor, RenderSettings.fogDensity));
    }
}
