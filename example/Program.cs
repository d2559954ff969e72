/*
 * Drives the game from standard input and prints what happens to standard output. Boot hooks
 * Scenes.Build to scene loading, requests scene Main and runs one frame, so the menu exists and
 * its scripts have started before any command is read. Run turns each line into key, axis,
 * contact, message or control changes, then runs one PlayerLoop frame so the scripts react. Hit
 * and Contact stand in for physics by sending OnTriggerEnter2D or OnCollisionEnter2D straight to
 * both objects. Show prints a snapshot of whichever scene is loaded.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start, in the host's place: loads scene Main, then turns typed commands into keys,
/// contacts, button clicks and frames until input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Boot();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Boot()
    {
        // Number parsing and printing then use '.' whatever the machine's locale, so "axis 0.5 -1"
        // parses the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Removing the handler before adding it keeps a single subscription when Boot runs twice;
        // otherwise every scene would be built twice.
        SceneManager.sceneLoaded -= Scenes.Build;
        SceneManager.sceneLoaded += Scenes.Build;
        // Resets the flag so that Boot can start a fresh run after an earlier one quit.
        Application.quitting = false;
        // The load only takes effect at the end of the next frame, which raises sceneLoaded,
        // builds Main and starts its scripts.
        SceneManager.LoadScene("Main");
        PlayerLoop.Frame();
    }

    /// <summary>Runs one command line; each acting command is followed by one frame.</summary>
    public static void Run(string line)
    {
        // Text after '#' is dropped and repeated spaces collapse, so "press Space   # launch"
        // gives ["press", "Space"]; a blank or comment-only line returns without running a frame.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A bad number, an unknown key name, a missing word or a lookup that finds nothing throws
        // here; the error is printed and no frame runs.
        try
        {
            switch (words[0])
            {
                case "press":
                    // Keys are pressed in order, so in "press Space Foo" Space is already held
                    // when Foo fails to parse.
                    foreach (var key in words.Skip(1)) Input.Press(Enum.Parse<KeyCode>(key));
                    break;
                case "release":
                    foreach (var key in words.Skip(1)) Input.Release(Enum.Parse<KeyCode>(key));
                    break;
                case "axis":
                    Input.SetAxis("Horizontal", float.Parse(words[1]));
                    Input.SetAxis("Vertical", float.Parse(words[2]));
                    break;
                case "frames":
                    // Returns rather than breaks, so "frames 3" runs exactly three frames with no
                    // extra one; zero or a negative count runs none.
                    for (int i = int.Parse(words[1]); i > 0; i--) PlayerLoop.Frame();
                    return;
                case "hit":
                    Hit(words[1]);
                    break;
                case "move":
                    NewestBall().transform.position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    break;
                case "click":
                    // In scene Main the message goes to the menu object; otherwise it goes to the
                    // gameSystem object, and with neither present the null access is caught below.
                    var menu = Object.FindObjectOfType<systemScript>();
                    (menu != null ? menu.gameObject : Object.FindObjectOfType<gameSystem>().gameObject).SendMessage(words[1]);
                    break;
                case "pick":
                    var control = GameObject.Find(words[1]);
                    // A Slider takes a float and a Dropdown an int; setting a value raises
                    // onValueChanged only when it differs, so picking the current value changes
                    // nothing.
                    if (control.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(words[2]);
                    else control.GetComponent<Dropdown>().value = int.Parse(words[2]);
                    break;
                case "show":
                    // Returns before the frame, so looking at the state never advances the game.
                    Console.Write(Show());
                    return;
                default:
                    Console.WriteLine($"unknown command: {words[0]}");
                    return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"cannot {line.Trim()}: {e.Message}");
            return;
        }
        // Pressed and released keys count as down or up during exactly this frame.
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Objects are listed in the order they entered the scene, so the last Ball is the most
    /// recently instantiated one; with no ball, Last throws and Run reports the error.
    /// </summary>
    static Ball NewestBall() => Object.FindObjectsOfType<Ball>().Last();

    /// <summary>
    /// The newest ball touches the named object: a trigger is entered, else both sides collide,
    /// each normal pointing from the other side towards its own.
    /// </summary>
    static void Hit(string name)
    {
        var ball = NewestBall().gameObject;
        var target = GameObject.Find(name);
        var collider = target?.GetComponent<Collider2D>();
        // A target with no Collider2D at all is not rejected here; it falls through to the
        // collision branch.
        if (target == null || collider?.enabled == false || target.GetComponent<Rigidbody2D>()?.simulated == false)
        {
            Console.WriteLine($"no contact: {name}");
        }
        else if (collider?.isTrigger == true)
        {
            // Each side receives the other side's collider; the ball's is null if it has none.
            target.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
            ball.SendMessage("OnTriggerEnter2D", collider);
        }
        else
        {
            target.SendMessage("OnCollisionEnter2D", Contact(ball, target));
            ball.SendMessage("OnCollisionEnter2D", Contact(target, ball));
        }
    }

    static Collision2D Contact(GameObject other, GameObject self)
    {
        // The ball at (0, 0) and the target at (3, 4) give Contact(ball, target) dx 3, dy 4,
        // length 5 and normal (0.6, 0.8).
        float dx = self.transform.position.x - other.transform.position.x, dy = self.transform.position.y - other.transform.position.y;
        var length = MathF.Sqrt(dx * dx + dy * dy);
        // Objects at the same position get a zero normal instead of dividing by zero.
        var normal = length == 0 ? new Vector2() : new Vector2(dx / length, dy / length);
        return new Collision2D { gameObject = other, rigidbody = other.GetComponent<Rigidbody2D>(), contacts = new[] { new ContactPoint2D { normal = normal } } };
    }

    /// <summary>The state of the scene, one "name: value" a line.</summary>
    public static string Show()
    {
        var text = new StringWriter();
        // These helpers write into text; Lights looks up name1 to namecount, and a missing one
        // throws, which Run reports.
        void Line(string name, object value) => text.WriteLine($"{name}: {value}");
        string OnOff(bool on) => on ? "on" : "off";
        starToggle[] Lights(string name, int count) => Enumerable.Range(1, count).Select(i => GameObject.Find(name + i).GetComponent<starToggle>()).ToArray();
        Line("scene", SceneManager.GetActiveScene().name);
        var menu = Object.FindObjectOfType<systemScript>();
        // The menu scene prints its own block and returns before any game lookups.
        if (menu != null)
        {
            Line("popup", menu.dPname.activeSelf ? "shown" : "hidden");
            Line("res", menu.res.value);
            Line("vol", menu.vol.value);
            Line("lF", menu.lF.value);
            Line("rF", menu.rF.value);
            Line("plunger", menu.plunger.value);
            Line("hiScores", string.Join(" ", menu.hiScore.Select(score => score.text)));
            Line("resolution", $"{Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}");
            // volume stays 0 when the mixer has never been given a "volume" value.
            menu.audioMixer.GetFloat("volume", out var volume);
            Line("volume", volume);
            return text.ToString();
        }
        var game = Object.FindObjectOfType<gameSystem>();
        // With neither the menu nor the game present, only the scene line is printed.
        if (game == null) return text.ToString();
        Line("score", game.scoreField.text);
        Line("ballCount", game.ballCount);
        Line("ball icons", string.Join(" ", Enumerable.Range(1, 6).Select(i => OnOff(GameObject.Find("ballP" + i).GetComponent<Image>().enabled))));
        foreach (var ball in Object.FindObjectsOfType<Ball>())
        {
            var body = ball.GetComponent<Rigidbody2D>();
            Line("ball", $"at {ball.transform.position} mass {body.mass} gravityScale {body.gravityScale} velocity {body.velocity}");
        }
        Line("plunger mass", game.plunger.GetComponent<Rigidbody2D>().mass);
        Line("pointsPerBall", game.pointsPerBall);
        Line("multiplier", game.multiplier);
        // The index of the first multiplier image whose animator bool "state" is set, or -1 if
        // none is.
        Line("multiplier image", Array.FindIndex(game.multiImages, image => image.GetComponent<Animator>().GetBool("state")));
        Line("multiball", game.multiball);
        Line("stars", string.Join(" ", Lights("star", 4).Select(star => OnOff(star.curState))));
        // A launch light is lit when hit; unlit, its animator shows state 0 (on) or 2 (off).
        Line("launch lights", string.Join(" ", Lights("launchLight", 3).Select(light =>
            light.curState ? "lit" : OnOff(light.animator.GetInteger("state") == 0))));
        Line("launch sensors", OnOff(GameObject.Find("launchSensor1").GetComponent<Rigidbody2D>().simulated));
        Line("flippers", $"left {OnOff(GameObject.Find("lFlipper").GetComponent<HingeJoint2D>().useMotor)} right {OnOff(GameObject.Find("rFlipper").GetComponent<HingeJoint2D>().useMotor)}");
        Line("holes lit", $"left {OnOff(game.lTrigger)} right {OnOff(game.rTrigger)}");
        Line("blocker", GameObject.Find("blocker").GetComponent<Rigidbody2D>().simulated ? "closed" : "open");
        var blackHole = GameObject.Find("blackHole");
        // On only when both the collider and the effector are enabled.
        Line("black hole", OnOff(blackHole.GetComponent<Collider2D>().enabled && blackHole.GetComponent<Effector2D>().enabled));
        Line("gravity well", OnOff(GameObject.Find("gravityWell").GetComponent<Effector2D>().enabled));
        Line("launcher", game.anmLauncher);
        Line("end screen", game.end.activeSelf ? $"shown, score {game.panalScore.text}" : "hidden");
        // Stored scores hiScore1 to hiScore5, each 0 when absent.
        Line("hiScores", string.Join(" ", Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("hiScore" + i))));
        return text.ToString();
    }
}
