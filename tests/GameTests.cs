/*
 * Drives the game through Game.Move exactly as typed moves would, then checks both the scene
 * objects and the captured console output. Each test calls Start, which clears saved ints,
 * captures output in its own writer and rebuilds the Menu; it can also click Play and wait out the
 * move to the Octagon scene. Meet and Lose build on Until, which steps 0.02 s frames until a
 * condition holds, to line the player's face up with a falling square's colour and then wait for
 * the result. Tests that depend on the score use the Testing button, which adds 50 per click.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Plays Octagon through the example's moves, as a player types them.
public class GameTests
{
    /// <summary>
    /// Collects all console output, so tests can look for lines such as sound: click or ad: video.
    /// </summary>
    readonly StringWriter screen = new StringWriter();

    // A new run of the game, on the Menu, or in the first game when play is set.
    void Start(bool play = false)
    {
        // PlayerPrefs is one static dictionary for the whole test process, so saved ints such as
        // BestScore and Ad are cleared before each run.
        PlayerPrefs.DeleteAll();
        Console.SetOut(screen);
        Game.Start();
        if (play)
        {
            Game.Move("click Play");
            // One second covers Play's transition; the Play test shows the scene is Octagon by
            // then.
            Game.Move("wait 1");
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws if the object is missing or inactive, because Find then gives null.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static int Face => Find("Player").GetComponent<Player>().face;

    static void Until(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            // 500 frames of 0.02 s make up the 10 s limit that the message names.
            Assert.True(frame < 500, "waited 10 s");
            Game.Move("wait 0.02");
        }
    }

    // Turns the octagon so that the lowest square meets its own colour, or another, and waits until the square is gone.
    static int Meet(bool match)
    {
        // Square(Clone) is the name Instantiate gives a copy of the Square template; Find returns
        // the first active one.
        Until(() => Find("Square(Clone)") != null);
        Game.Move("wait 0.02"); // its Start picks its colour
        GameObject square = Find("Square(Clone)");
        // Sprite names run from square1 to square4, so the character at index 6 is the colour
        // digit: square3 gives 3.
        int number = square.GetComponent<SpriteRenderer>().sprite.name[6] - '0';
        // Each left moves the face one step (1, 2, 3, 4, then back to 1), so at most four turns
        // reach a face that matches, or one that doesn't.
        for (int turns = 0; turns < 4 && (Face == number) != match; turns++) Game.Move("left");
        // The square leaves Host.objects only when its Destroy comes due, so this waits until it
        // is really gone.
        Until(() => !Host.objects.Contains(square));
        return number;
    }

    // Loses the game, then waits for the game over screen to grow.
    static void Lose()
    {
        Meet(match: false);
        Game.Move("wait 1");
    }

    [Fact]
    public void MenuSquaresFallFromTheSpawnerAndGoBelowTheScreen()
    {
        Start();
        // 7 s is 350 frames.
        Game.Move("wait 7");
        GameObject[] squares = GameObject.FindGameObjectsWithTag("Square");
        Assert.Equal(3, squares.Length); // dropped at 2, 4 and 6 s; the one of 0 s went below -6
        Assert.All(squares, s => Assert.InRange(s.transform.position.x, -2f, 2f));
        Assert.All(squares, s => Assert.Matches("^square[1-4]$", s.GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void PlayStopsTheMenuAndSlidesTheOctagonIntoTheGame()
    {
        Start();
        Game.Move("click Play");
        // The menu music must stop in the same frame as the click.
        Assert.False(Find("Main Camera").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("sound: click", screen.ToString());
        Game.Move("wait 0.5");
        GameObject square = Find("MenuSquare(Clone)");
        Assert.Equal(0, square.GetComponent<MenuSquare>().speed);
        Assert.True(square.transform.localScale.x < 0.1f);
        Assert.Equal("Menu", Host.scene);
        Game.Move("wait 0.5");
        Assert.Equal("Octagon", Host.scene);
    }

    [Fact]
    public void MuteSilencesTheGameUntilClickedAgain()
    {
        Start();
        Game.Move("click Mute");
        Assert.Equal("muted", Find("Mute").GetComponent<Image>().sprite.name);
        // Muting zeroes the listener volume and saves Sound as 0; unmuting restores both to 1.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Game.Move("click Mute");
        Assert.Equal("sound", Find("Mute").GetComponent<Image>().sprite.name);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Muted again, so Play's click sound prints nothing, because PlayOneShot prints only above
        // zero volume.
        Game.Move("click Mute");
        screen.GetStringBuilder().Clear();
        Game.Move("click Play");
        Assert.DoesNotContain("sound:", screen.ToString());
        Game.Move("wait 1");
        SceneManager.LoadScene("Menu"); // as the Menu Button does
        Game.Move("wait 0.04");
        // The muted icon is expected to survive the reload of the Menu scene.
        Assert.Equal("muted", Find("Mute").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FirstGameWaitsForTheFirstTouch()
    {
        // The first game waits for a touch: no square falls in 2 s, and the first touch makes
        // Indications unfindable and Spawner findable.
        Start(play: true);
        Assert.NotNull(Find("Indications"));
        Game.Move("wait 2");
        Assert.Null(Find("Square(Clone)"));
        Game.Move("left");
        Assert.Null(Find("Indications"));
        Assert.NotNull(Find("Spawner"));
    }

    [Fact]
    public void TouchTurnsTheOctagonWithASoundAndASquashAndFacesWrapBothWays()
    {
        Start(play: true);
        Game.Move("left");
        // One left from face 1 gives face 2.
        Assert.Equal(2, Face);
        Assert.Contains("sound: turn", screen.ToString());
        Game.Move("wait 0.1");
        Assert.True(Find("Player").transform.localScale.x < 0.6f);
        Game.Move("wait 2.5");
        // Show rounds the turn to whole degrees, so the settled turn after one left prints as
        // exactly 45°.
        Assert.Contains("Player at (0.00, -3.38) turned 45°", screen.ToString());
        foreach (int face in new[] { 3, 4, 1 })
        {
            Game.Move("left");
            Assert.Equal(face, Face);
        }
        // Right from face 1 wraps back to 4.
        Game.Move("right");
        Assert.Equal(4, Face);
    }

    [Fact]
    public void SpawnerDropsSquaresOfAnotherColourThanTheFirst()
    {
        Start(play: true);
        Game.Move("left");
        Game.Move("wait 1.7");
        GameObject[] squares = GameObject.FindGameObjectsWithTag("Square");
        Assert.Equal(2, squares.Length);
        Assert.NotEqual(squares[0].GetComponent<SpriteRenderer>().sprite, squares[1].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(3, squares[1].GetComponent<Square>().speed);
        // squares[0] was added to Host.objects first, so it is the older square and has fallen
        // further.
        Assert.True(squares[0].transform.position.y < squares[1].transform.position.y);
    }

    [Fact]
    public void SquaresSpeedUpWithTheScoreUntil150()
    {
        Start(play: true);
        // Two Testing clicks put the score at 100, where a speed of 4 is expected; a third click,
        // at 150, gives the newest square a speed of 7.
        Game.Move("click Testing");
        Game.Move("click Testing");
        Game.Move("left");
        Game.Move("wait 1");
        Assert.Equal(4, Find("Square(Clone)").GetComponent<Square>().speed);
        Game.Move("click Testing");
        Game.Move("wait 0.8");
        GameObject[] squares = GameObject.FindGameObjectsWithTag("Square");
        Assert.Equal(7, squares[^1].GetComponent<Square>().speed);
    }

    [Fact]
    public void AMatchingSquareScoresWithSoundsAndAParticleOfItsColour()
    {
        Start(play: true);
        Game.Move("left");
        int number = Meet(match: true);
        Assert.Equal("score : 1", Text("Score"));
        Assert.NotNull(Find("Sound(Clone)"));
        Assert.NotNull(Find("PointSound(Clone)"));
        Color colour = Find("Particle(Clone)").GetComponent<ParticleSystem>().main.startColor;
        // Expected green parts of the particle colour for colours 1 to 4, indexed by the square's
        // colour number.
        Assert.Equal(new[] { 1f, 0.1372549f, 0.7450981f, 0.6078432f }[number - 1], colour.g);
    }

    [Fact]
    public void GameOverStopsTheGameAndShowsTheScores()
    {
        Start(play: true);
        // One Testing click sets the score to 50 before the loss, so both shown scores read 50.
        Game.Move("click Testing");
        Game.Move("left");
        Lose();
        Assert.NotNull(Find("GameOverSound(Clone)"));
        Assert.Null(Find("Spawner"));
        Assert.False(Find("Score").GetComponent<Text>().enabled);
        Assert.False(Find("Player").GetComponent<Player>().enabled);
        Assert.True(Find("Player").transform.localScale.x < 0.01f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Square"));
        Assert.Equal("new score : 50", Text("GameOverScore"));
        Assert.Equal("best score : 50", Text("BestScore"));
        Assert.Equal(2.5f, Find("ReplayButton").transform.localScale.x, 0.01f);
    }

    [Fact]
    public void AWorseGameKeepsTheBestScore()
    {
        Start(play: true);
        // Set after Play so that Start's DeleteAll can't clear it; this game's lower score must
        // leave 80 in place.
        PlayerPrefs.SetInt("BestScore", 80);
        Game.Move("left");
        Lose();
        Assert.Equal(80, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("best score : 80", Text("BestScore"));
    }

    [Fact]
    public void ReplayStartsANewGameAndMenuButtonGoesBack()
    {
        Start(play: true);
        Game.Move("click Testing");
        Game.Move("left");
        Lose();
        Game.Move("click ReplayButton");
        Game.Move("wait 0.1");
        Assert.NotNull(Find("GameOverSound(Clone)"));
        Game.Move("wait 0.2");
        Assert.Equal("score : 0", Text("Score"));
        Assert.Null(Find("Indications"));
        Assert.NotNull(Find("Spawner"));
        Lose();
        Game.Move("click Menu Button");
        Game.Move("wait 0.3");
        Assert.Equal("Menu", Host.scene);
    }

    [Fact]
    public void EverySixthGameOverShowsAnAd()
    {
        Start(play: true);
        Game.Move("left");
        Lose();
        // The Ad counter counts game overs; setting it to 5 makes the next loss the sixth, which
        // shows the video and resets the counter to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Ad"));
        Assert.DoesNotContain("ad: video", screen.ToString());
        PlayerPrefs.SetInt("Ad", 5);
        Game.Move("click ReplayButton");
        Game.Move("wait 0.3");
        Lose();
        Assert.Contains("ad: video", screen.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Ad"));
    }

    [Fact]
    public void RewardContinuesWithTheScoreButNotTwiceInARow()
    {
        Start(play: true);
        Game.Move("click Testing");
        Game.Move("left");
        Lose();
        // The reward button shows the rewarded video; the continue button then resumes with the
        // score kept.
        Game.Move("click RewardButton");
        Assert.Contains("ad: rewardedVideo", screen.ToString());
        Game.Move("click ContinueButton");
        Game.Move("wait 0.02");
        Assert.Equal("score : 50", Text("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ad2"));
        Lose();
        // After one continue, the next loss leaves the reward button not interactable.
        Assert.False(Find("RewardButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TestingAddsFiftyToTheScore()
    {
        Start(play: true);
        Game.Move("click Testing");
        Assert.Equal("score : 50", Text("Score"));
        Game.Move("click Testing");
        Assert.Equal("score : 100", Text("Score"));
    }
}
