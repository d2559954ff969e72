/*
 * Builds the objects of scenes Main and game when SceneManager reports that one of them has
 * loaded; any other scene name builds nothing. The objects get the names, tags, components,
 * positions and cross-references that the game scripts look up or are handed, and UI events are
 * wired to the menu methods. Make and Add create each object in the live scene, and Light,
 * StarTrigger and Bumper repeat the setup shared by similar parts. The ball is built as a template
 * outside the scene so that only its copies are found.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the editor scenes' part: when scene Main or game loads, builds its objects with the names,
/// tags, components and fields that the scripts look up or are handed. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Main") BuildMain();
        else if (scene.name == "game") BuildGame();
    }

    static void BuildMain()
    {
        var menu = Add<systemScript>("menu");
        menu.res = Add<Dropdown>("res");
        menu.vol = Add<Slider>("vol");
        menu.lF = Add<Dropdown>("lF");
        menu.rF = Add<Dropdown>("rF");
        menu.plunger = Add<Dropdown>("plunger");
        menu.hiScore = new Text[5];
        // Named hiScore1 to hiScore5, matching the one-based numbering of the stored scores.
        for (int i = 0; i < 5; i++) menu.hiScore[i] = Add<Text>("hiScore" + (i + 1));
        menu.dPname = Make("popup");
        // The mixer starts with no parameters, so reading "volume" fails until the menu sets it.
        menu.audioMixer = new AudioMixer { name = "mixer" };
        // Changing the res value calls setResolution and ignores the new index; vol passes its
        // value on to SetVolume.
        menu.res.onValueChanged.AddListener(value => menu.setResolution());
        menu.vol.onValueChanged.AddListener(menu.SetVolume);
    }

    static void BuildGame()
    {
        var game = Add<gameSystem>("gameSystem");
        Sound(game.gameObject);
        game.gameObject.AddComponent<points>();
        game.scoreField = Add<Text>("score");
        Make("endScreen");
        game.panalScore = Add<Text>("endScore");
        game.plunger = Make("plunger", 4.38f, -3.2f);
        game.plunger.AddComponent<Rigidbody2D>();
        game.plunger.AddComponent<Collider2D>();
        Sound(game.plunger);
        // Kept out of the scene, so Find and FindObjectsOfType never see the template; only copies
        // made by Instantiate count as balls, and they copy the components added below.
        game.ball = GameObject.Prefab("ball");
        game.ball.AddComponent<Ball>();
        game.ball.AddComponent<Rigidbody2D>();
        game.ball.AddComponent<Collider2D>();
        Sound(game.ball);
        Make("launchblocker", 4.38f, 3.6f).AddComponent<Collider2D>();
        var blocker = Make("blocker", 3.9f, 3.9f);
        blocker.AddComponent<Collider2D>();
        // The blocker body starts unsimulated, which Show reports as open.
        blocker.AddComponent<Rigidbody2D>().simulated = false;
        // Six ball icons, with icons 1 to 3 enabled at the start.
        for (int i = 1; i <= 6; i++) Add<Image>("ballP" + i).enabled = i <= 3;
        game.multiImages = new GameObject[5];
        for (int i = 0; i < 5; i++) game.multiImages[i] = Add<Animator>("multiplier" + i).gameObject;
        game.animator = Add<Animator>("launcher");

        var stars = new GameObject[4];
        var lights = new GameObject[3];
        var sensors = new GameObject[3];
        // Stars sit at x -1.5, -0.5, 0.5 and 1.5 (i - 1.5) and y 0.5.
        for (int i = 0; i < 4; i++) stars[i] = Light("star" + (i + 1), i - 1.5f, 0.5f);
        for (int i = 0; i < 3; i++)
        {
            lights[i] = Light("launchLight" + (i + 1), i - 1, 2.5f);
            // Animator state 2 is what Show reads as an unlit light that is off.
            lights[i].GetComponent<Animator>().SetInteger("state", 2);
        }
        var governor = Add<starGoverner>("starGoverner");
        governor.star1 = stars[0];
        governor.star2 = stars[1];
        governor.star3 = stars[2];
        governor.star4 = stars[3];
        // The flag is true only for the left flipper; flippers push with force 3, bumpers with 2.
        foreach (var (name, left, x) in new[] { ("lFlipper", true, -1.2f), ("rFlipper", false, 0.8f) })
        {
            var flipper = Add<flipper>(name, x, -3.3f);
            flipper.Flipper = left;
            flipper.sGov = governor.gameObject;
            flipper.gameObject.AddComponent<HingeJoint2D>();
            flipper.gameObject.AddComponent<Collider2D>();
            flipper.gameObject.AddComponent<force>().f = 3;
            Sound(flipper.gameObject);
        }
        // sensors is still empty here, but each trigger keeps the same array, so it sees the
        // sensors filled in by the next loop.
        for (int i = 0; i < 4; i++) StarTrigger("starTrigger" + (i + 1), stars[i], stars, sensors, lights);
        for (int i = 0; i < 3; i++)
        {
            sensors[i] = StarTrigger("launchSensor" + (i + 1), lights[i], stars, sensors, lights).gameObject;
            // Launch sensors start unsimulated, so Hit reports no contact with them until a script
            // turns them on.
            sensors[i].AddComponent<Rigidbody2D>().simulated = false;
        }
        var tree = Add<anmXMasTree>("lL3off");
        tree.animator1 = lights[0].GetComponent<Animator>();
        tree.animator2 = lights[1].GetComponent<Animator>();
        tree.animator3 = lights[2].GetComponent<Animator>();

        var blackHole = Make("blackHole", 0, 1.5f);
        blackHole.AddComponent<Collider2D>();
        blackHole.AddComponent<Effector2D>();
        var well = Make("gravityWell", 0, 1.5f);
        well.AddComponent<Effector2D>();
        var wellLight = well.AddComponent<Animator>();
        // Their ids are 1, 2 and 3, in the order left, right, singularity.
        var holes = new[] { Add<Singularity>("leftHole", -2.5f, 1), Add<Singularity>("rightHole", 2.5f, 1), Add<Singularity>("singularity", 0, 1.5f) };
        for (int i = 0; i < 3; i++)
        {
            holes[i].id = i + 1;
            holes[i].bHole = blackHole;
            holes[i].GWell = well;
            holes[i].blocker = blocker;
            holes[i].leftT = holes[0].gameObject;
            holes[i].rightT = holes[1].gameObject;
            holes[i].gameObject.AddComponent<Collider2D>().isTrigger = true;
            holes[i].gameObject.AddComponent<Animator>();
            Sound(holes[i].gameObject);
        }
        // A second pass is needed because the holes only get their Animators in the loop above;
        // during its first pass holes[1] and holes[2] had none yet.
        foreach (var hole in holes)
        {
            hole.wHoleL = holes[0].GetComponent<Animator>();
            hole.wHoleR = holes[1].GetComponent<Animator>();
            hole.sing = holes[2].GetComponent<Animator>();
            hole.gWell = wellLight;
        }

        // Bumpers are told apart by tag and score 100, 50 or 10 points.
        Bumper("bumper1", "bbumpers", -1, 2.2f, 100);
        Bumper("bumper2", "bbumpers", 1, 2.2f, 100);
        Bumper("bumper3", "bbumpers", 0, 3, 100);
        Bumper("ting1", "tingbumpers", -2, -0.5f, 50);
        Bumper("ting2", "tingbumpers", 2, -0.5f, 50);
        Bumper("bottomBumpers", "Untagged", 0, -2.6f, 10);
        // target1 has no collider, so Hit treats it as a plain collision.
        Add<points>("target1", -2.8f, 2).pointvalue = 1000;
        var lane = Add<points>("lane1", 3.2f, 3.2f);
        lane.pointvalue = 5000;
        // The lane is a trigger, so Hit sends it OnTriggerEnter2D instead of a collision.
        lane.gameObject.AddComponent<Collider2D>().isTrigger = true;
    }

    static GameObject Make(string name, float x = 0, float y = 0)
    {
        // The constructor puts the object straight into the scene.
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() => Make(name, x, y).AddComponent<T>();

    /// <summary>
    /// Each clip is named after its owner.
    /// </summary>
    static void Sound(GameObject owner) => owner.AddComponent<AudioSource>().clip = new AudioClip { name = owner.name };

    static GameObject Light(string name, float x, float y)
    {
        var light = Add<starToggle>(name, x, y);
        light.ren = light.gameObject.AddComponent<SpriteRenderer>();
        light.spriteOn = new Sprite { name = "on" };
        light.spriteOff = new Sprite { name = "off" };
        // Every light starts out showing its off sprite.
        light.ren.sprite = light.spriteOff;
        light.animator = light.gameObject.AddComponent<Animator>();
        return light.gameObject;
    }

    static starTrigger StarTrigger(string name, GameObject litUp, GameObject[] stars, GameObject[] sensors, GameObject[] lights)
    {
        // Each trigger sits 0.3 below the object it lights; star1 at (-1.5, 0.5) gets its trigger
        // at (-1.5, 0.2).
        var trigger = Add<starTrigger>(name, litUp.transform.position.x, litUp.transform.position.y - 0.3f);
        trigger.litUp = litUp;
        trigger.SLight = stars;
        trigger.LSen = sensors;
        trigger.LLight = lights;
        trigger.gameObject.AddComponent<Collider2D>().isTrigger = true;
        Sound(trigger.gameObject);
        return trigger;
    }

    static void Bumper(string name, string tag, float x, float y, int value)
    {
        var bumper = Make(name, x, y);
        bumper.tag = tag;
        bumper.AddComponent<Collider2D>();
        bumper.AddComponent<force>().f = 2;
        bumper.AddComponent<points>().pointvalue = value;
        Sound(bumper);
    }
}
