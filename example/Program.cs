// Plays the engine's part for the scripts: builds the robot, then runs one frame of 0.5 s for each
// line of standard input and prints what the frame left playing.
using System.Globalization;
using UnityEngine;

var robot = new GameObject();
var anim = robot.AddComponent<Animation>();
foreach (var clip in new[] { "loop_idle", "loop_run_funny", "loop_walk_funny", "jump" })
    anim.AddClip(clip);
var controllerName = args.Length > 0 ? args[0] : "robo_animationCheck_free";
var controller = robot.AddComponent(typeof(DarknessScript).Assembly.GetType(controllerName, true));
var darkness = robot.AddComponent<DarknessScript>();
darkness.darkLevel = 0f;
darkness.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
darkness.inDarkColor = new Color(0f, 0f, 0f, 1f);

string line;
while ((line = Console.ReadLine()) != null)
{
    var keys = new List<KeyCode>();
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        var pair = word.Split('=');
        if (pair.Length == 1)
            keys.Add(Enum.Parse<KeyCode>(word));
        else if (pair[0] == "y")
            robot.transform.position = new Vector3(0f, float.Parse(pair[1], CultureInfo.InvariantCulture), 0f);
        else
            robot.SendMessage(pair[0], bool.Parse(pair[1]));
    }
    Input.Hold(keys.ToArray());
    robot.Frame(0.5f);
    var jumping = controller.GetType().GetField("jumping").GetValue(controller);
    Console.WriteLine($"clip {anim.playing?.name ?? "none"} x{anim.playing?.speed ?? 0} jumping={jumping} fog {RenderSettings.fogColor} density {RenderSettings.fogDensity}");
}
