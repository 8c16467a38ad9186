/*
 * Builds the two scenes in code and registers each builder with Host, so that loading a scene
 * reruns its builder. It then drives the game one frame at a time from typed moves. Start puts the
 * Menu on screen, and Move turns each move into a touch, a button click or a run of frames. After
 * each accepted move, Show prints every active object's position, turn and scale, plus any sprite,
 * text, button state or particle colour it carries. Menu and Octagon create the objects and wire
 * script fields and button actions between them, with Make and the small helpers doing the
 * repeated setup.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does Unity's part for Octagon: builds the scenes Menu and Octagon (Unity keeps them in scene files),
// runs the frames, takes the player's moves as typed lines and prints what the screen shows.
public static class Game
{
    /// <summary>
    /// Reads moves until standard input ends and applies each one in turn; Start must run first so
    /// that the Menu exists.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;) Move(line);
    }

    public static void Start()
    {
        // Fixes number formatting and parsing, so Show prints 0.50 rather than 0,50 and wait 0.5
        // parses the same way on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.scenes["Menu"] = Menu;
        Host.scenes["Octagon"] = Octagon;
        // LoadScene only marks the scene as pending; the builder registered above runs at the end
        // of the next frame.
        SceneManager.LoadScene("Menu");
        Host.Frame(); // loads the Menu
        Host.Frame(); // starts it
        Show();
    }

    // left, right, click NAME or wait SECONDS.
    public static void Move(string line)
    {
        // Splits only once, so a button name with a space, such as Menu Button, stays whole in
        // words[1].
        string[] words = line.Trim().Split(' ', 2);
        // One frame by default, so a touch or click takes effect before the screen is printed.
        float frames = 1;
        // Touches a quarter of the way up the screen, at either the left or the right quarter
        // point: on the 1080 by 1920 screen, left is (270, 480) and right is (810, 480).
        if (line == "left" || line == "right") Host.Touch(Screen.width * (line == "left" ? 1 : 3) / 4f, Screen.height / 4f);
        else if (words[0] == "click" && words.Length == 2)
        {
            // A failed click runs no frame, but the screen is still printed below.
            if (!Host.Click(words[1]))
            {
                Console.WriteLine(words[1] + " can't be clicked");
                frames = 0;
            }
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)) frames = MathF.Round(seconds / Time.deltaTime);
        else
        {
            // An unknown move, or a wait whose number doesn't parse, prints the help and skips
            // both the frames and Show.
            Console.WriteLine("moves: left, right, click NAME, wait SECONDS");
            return;
        }
        // The frame count comes from the fixed 0.02 s step: wait 1 gives 50 frames, wait 0.1 gives
        // 5, and a negative wait gives none.
        for (int frame = 0; frame < frames; frame++) Host.Frame();
        Show();
    }

    static void Show()
    {
        // Host.scene names the scene whose builder ran last.
        Console.WriteLine("-- " + Host.scene);
        // Prefabs are not in Host.objects, so templates never print; inactive objects are skipped
        // as well.
        foreach (GameObject g in Host.objects.Where(g => g.activeSelf))
        {
            Transform t = g.transform;
            // Reads only z and w, so this is the turn about z alone. For a 45° turn, z = sin 22.5°
            // and w = cos 22.5°, so Atan2 gives π/8, and π/8 times 360/π gives 45. Adding 360 and
            // taking the remainder keeps negative turns in range, so −45 prints as 315; rounding
            // first makes 359.6 print as 0.
            double angle = Math.Round(MathF.Atan2(t.rotation.z, t.rotation.w) * 360 / MathF.PI + 360) % 360;
            string line = $"{g.name} at ({t.position.x:0.00}, {t.position.y:0.00}) turned {angle}° scale ({t.localScale.x:0.00}, {t.localScale.y:0.00})";
            // A SpriteRenderer's sprite wins; an Image's sprite is used only when there is no
            // renderer sprite.
            Sprite sprite = g.GetComponent<SpriteRenderer>()?.sprite ?? g.GetComponent<Image>()?.sprite;
            if (sprite != null) line += " sprite " + sprite.name;
            Text text = g.GetComponent<Text>();
            // Disabled text is left out, so hidden labels don't print their words.
            if (text != null && text.enabled) line += $" text \"{text.text}\"";
            Button button = g.GetComponent<Button>();
            // Uses the same test as Host.Click: the object is active, the button is interactable
            // and the x scale is nonzero.
            if (button != null) line += Host.CanClick(button) ? " can be clicked" : " can't be clicked";
            ParticleSystem particle = g.GetComponent<ParticleSystem>();
            if (particle != null) line += $" colour ({particle.main.startColor.r:0.00}, {particle.main.startColor.g:0.00}, {particle.main.startColor.b:0.00})";
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Menu scene: gives the Play script the camera, octagon and title it works on, and gives Mute
    /// both of its icons.
    /// </summary>
    static void Menu()
    {
        GameObject cam = Make("Main Camera", 0, 0);
        Sound(cam, "music").Play();
        GameObject octagon = Make("Octagon", 0, 0);
        Draw(octagon, "octagon");
        GameObject title = Make("OctagonText", 0, 3.5f, 2);
        title.AddComponent<Text>().text = "OCTAGON";
        title.AddComponent<Animator>();
        GameObject playButton = Make("Play", 0, -3, 2);
        Play play = playButton.AddComponent<Play>();
        play.octagon = octagon;
        play.octagonText = title;
        play.cam = cam;
        play.audio = Sound(playButton, "click");
        Press(playButton, play.PlayScene);
        // A prefab, so it stays out of Host.objects; MenuSpawner gets it as the square it copies.
        GameObject square = Make("MenuSquare", 0, 0, 0.4f, true);
        square.tag = "Square";
        Draw(square, "square1");
        MenuSquare menuSquare = square.AddComponent<MenuSquare>();
        menuSquare.square2 = Art("square2");
        menuSquare.square3 = Art("square3");
        menuSquare.square4 = Art("square4");
        menuSquare.speed = 2;
        Make("MenuSpawner", 0, 6).AddComponent<MenuSpawner>().square = square;
        GameObject muteButton = Make("Mute", 2.2f, 4.3f);
        muteButton.AddComponent<Image>();
        Mute mute = muteButton.AddComponent<Mute>();
        mute.soundIcon = Art("sound");
        mute.mutedSoundIcon = Art("muted");
        Press(muteButton, mute.mutedSound);
    }

    /// <summary>
    /// Octagon scene: the player with its inactive indications and spawner, the square template
    /// with its particle and sound templates, the score texts, and buttons wired to Replay,
    /// AdManager and Testing.
    /// </summary>
    static void Octagon()
    {
        GameObject player = Make("Player", 0, -3.38f, 0.6f);
        Draw(player, "octagon");
        player.AddComponent<CircleCollider2D>().radius = 2;
        Player p = player.AddComponent<Player>();
        p.sound = Sound(player, "turn").clip;
        p.indications = Make("Indications", 0, -1);
        Draw(p.indications, "indications");
        // Indications and Spawner start inactive, so the Spawner script gets no Start or Update
        // until something activates it.
        p.indications.SetActive(false);
        p.spawner = Make("Spawner", 0, 6);
        p.spawner.SetActive(false);
        Spawner spawner = p.spawner.AddComponent<Spawner>();
        spawner.particle = p.spawner.AddComponent<ParticleSystem>();
        spawner.square = Make("Square", 0, 0, 0.58f, true);
        spawner.square.tag = "Square";
        Draw(spawner.square, "square1");
        // The player's radius 2 at scale 0.6 reaches 1.2, and this collider's default 0.5 at scale
        // 0.58 reaches 0.29, so a clone touches the player once their centres are closer than
        // 1.49.
        spawner.square.AddComponent<CircleCollider2D>();
        Square square = spawner.square.AddComponent<Square>();
        square.speed = 3;
        square.square2 = Art("square2");
        square.square3 = Art("square3");
        square.square4 = Art("square4");
        square.particle = Make("Particle", 0, 0, 1, true).AddComponent<ParticleSystem>();
        square.sound = Make("Sound", 0, 0, 1, true);
        square.pointSound = Make("PointSound", 0, 0, 1, true);
        square.gameOverSound = Make("GameOverSound", 0, 0, 1, true);
        Write("Score", 4, 1, "score : 0");
        // GameOverScore, BestScore and GameOver start at scale 0, and the two scores start with
        // empty text.
        Write("GameOverScore", 1, 0, "");
        Write("BestScore", 0, 0, "");
        Write("GameOver", 2.5f, 0, "game over");
        // Replayers are made at scale 0, so CanClick refuses them until something scales them up.
        Replay replay = Replayer("ReplayButton", -1.2f);
        Press(replay.gameObject, replay.ReplayScene);
        Replay menu = Replayer("Menu Button", 1.2f);
        Press(menu.gameObject, menu.MenuScene);
        // Scale 0 already makes the reward button unclickable, and interactable is set to false as
        // well.
        GameObject rewardButton = Make("RewardButton", 0, -3.5f, 0);
        GameObject continueButton = Make("ContinueButton", 0, -3.5f);
        continueButton.SetActive(false);
        AdManager ads = Make("AdManager", 0, 0).AddComponent<AdManager>();
        // Disabled, so its Start and Update don't run until it is enabled.
        ads.enabled = false;
        ads.button = continueButton;
        Press(rewardButton, ads.RewardVideo).interactable = false;
        Press(continueButton, ads.Reward);
        GameOver gameOver = Make("GameManager", 0, 0).AddComponent<GameOver>();
        gameOver.spawner = p.spawner;
        gameOver.adManager = ads;
        gameOver.rewardButton = rewardButton.GetComponent<Button>();
        GameObject testing = Make("Testing", 2.2f, 4.3f);
        Press(testing, testing.AddComponent<Testing>().test);
    }

    /// <summary>
    /// Every object sits at z 0 with a uniform scale; prefab keeps it out of Host.objects so it can
    /// serve as a template.
    /// </summary>
    static GameObject Make(string name, float x, float y, float scale = 1, bool prefab = false)
    {
        var g = new GameObject(name, prefab);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(scale, scale, scale);
        return g;
    }

    /// <summary>
    /// Sprites are bare named objects; only the name carries meaning, for Show and for code that
    /// reads sprite names.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static void Draw(GameObject g, string sprite) => g.AddComponent<SpriteRenderer>().sprite = Art(sprite);

    static void Write(string name, float y, float scale, string text) => Make(name, 0, y, scale).AddComponent<Text>().text = text;

    static AudioSource Sound(GameObject g, string clip)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// Assigns rather than adds, so any earlier action on this button is replaced.
    /// </summary>
    static Button Press(GameObject g, Action click)
    {
        Button button = g.AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    static Replay Replayer(string name, float x)
    {
        GameObject g = Make(name, x, -2, 0);
        Replay replay = g.AddComponent<Replay>();
        replay.audio = Sound(g, "click");
        return replay;
    }
}
