/*
 * These tests play waves, the two-player duel, losses, restarts and pause through the host's
 * click, hit, wait, touch and stick commands. They check health texts, the active enemies, camera
 * targets and culling mask, the kick text, body types and time scale. The helpers read a part's
 * health from whichever manager is above it, start wave one, check where the kick text stands, and
 * force a loss. Time-sensitive checks either wait a fixed span or use Until from a recorded
 * Time.time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Waves, hits, chasing, moving, losing, restarting, the menu, two players, pause.
public class WaveTests : GameTest
{
    /// <summary>
    /// Only Enemy0 to Enemy4 are scanned, and only those with activeSelf on are kept, in index
    /// order, which the camera target check relies on.
    /// </summary>
    static GameObject[] Enemies => Enumerable.Range(0, 5).Select(i => O("Enemy" + i)).Where(e => e.activeSelf).ToArray();

    /// <summary>
    /// The PlayerManager is tried first. When no PlayerManager is above the part, the ?? falls
    /// through to EnemyManager. A part with neither throws a NullReferenceException.
    /// </summary>
    static int Health(string part) =>
        O(part).transform.GetComponentInParent<PlayerManager>()?.PlayerHealth ?? O(part).transform.GetComponentInParent<EnemyManager>().PlayerHealth;

    void StartWave() => Run("click GameManager FirstPlayerMode", "click GameManager Initialize");

    // The kick text stands 18 units above the part, turned with it about the part.
    static void TextAbove(string part)
    {
        // For example, a part turned 180 degrees puts the text at position + (0, -18), and one
        // turned 90 degrees at position + (-18, 0). Near compares only x and y.
        var t = O(part).transform;
        Near(t.position + t.rotation * new Vector3(0, 18, 0), C<RectTransform>("KickText").anchoredPosition);
    }

    void Lose()
    {
        // An enemy arm on the head costs 15 (see the theory rows), so health 10 drops to -5 and
        // the player loses.
        C<PlayerManager>("StickmanPlayer").PlayerHealth = 10;
        Run("hit Head1 Enemy0Arm");
    }

    [Fact]
    public void SinglePlayerWaveStarts()
    {
        StartWave();

        Assert.True(O("StickmanPlayer").activeSelf);
        // Wave one must start with 150 on player one's health text and one to three enemies.
        Assert.Equal("150", C<Text>("Health1").text);
        Assert.InRange(Enemies.Length, 1, 3);
        Assert.Equal("W a v e  1", C<Text>("CountWave").text);
        Assert.False(C<Text>("WinText").enabled);
        var targets = C<CameraControl>("CameraRig").m_Targets;
        // The camera must target player one's head first, then each active enemy's head in index
        // order.
        Assert.Equal(new[] { "Head1" }.Concat(Enemies.Select(e => e.name + "Head")), targets.Select(t => t.name));
        // The rig must sit at the mean of the targets. For example, heads at x = -10 and x = 20
        // give x = 5.
        var mean = targets.Aggregate(Vector3.zero, (sum, t) => sum + t.position) / targets.Count;
        Near(mean, O("CameraRig").transform.position);
    }

    [Fact]
    public void FromWaveTenThreeToFiveEnemiesCome()
    {
        Run("click GameManager FirstPlayerMode");
        // _level is set between FirstPlayerMode and Initialize, so the enemies that Initialize
        // brings must number three to five.
        Manager._level = 10;
        Run("click GameManager Initialize");

        Assert.InRange(Enemies.Length, 3, 5);
    }

    [Fact]
    public void HittingAnEnemyHurtsItAndShowsTheKick()
    {
        StartWave();
        Run("hit Enemy0Head Arm1");

        // An arm on an enemy head costs 15, so an enemy at 200 ends at 185.
        Assert.Equal(185, Health("Enemy0Head"));
        Assert.Contains("KickText text: \"HEAD PUNCH\"", Output.ToString());
        Assert.Equal(O("Enemy0Head").transform.position, O("Blood").transform.position);
        Assert.True(C<ParticleSystem>("Blood").isPlaying);
        Assert.Equal("Punch", C<AudioSource>("Sounds").played.Last().name);
        Assert.True(C<SpriteRenderer>("Enemy0Head").color.g < 0.1f);
        // A hit halves time scale, and 2.5 s later the text is hidden, the head colour is white
        // again and time scale is back to 1.
        Assert.Equal(0.5f, Time.timeScale);

        Run("wait 2.5");
        Assert.Contains("KickText text: hidden", Output.ToString());
        Assert.Equal(Color.white, C<SpriteRenderer>("Enemy0Head").color);
        Assert.Equal(1f, Time.timeScale);

        // An unknown object or method must give a printed message rather than an exception.
        Run("click NoSuchThing Foo", "click GameManager Foo");
        Assert.Contains("no object named NoSuchThing", Output.ToString());
        Assert.Contains("GameManager has no public method Foo", Output.ToString());
    }

    [Fact]
    public void WinningAWaveBringsTheNext()
    {
        StartWave();
        // Player one is hit first, dropping from 150 to 135, so the 150 after the win shows that
        // the health text was reset.
        Run("hit Head1 Enemy0Arm");
        foreach (var enemy in Enemies)
        {
            // 15 health and a 15-point head punch leave exactly 0, which must count as a defeat
            // and drop the enemy from the camera targets.
            enemy.GetComponent<EnemyManager>().PlayerHealth = 15;
            Run($"hit {enemy.name}Head Arm1");
            Assert.False(enemy.activeSelf);
            Assert.DoesNotContain(O(enemy.name + "Head").transform, C<CameraControl>("CameraRig").m_Targets);
        }
        Assert.True(C<Text>("WinText").enabled);
        Assert.Equal("150", C<Text>("Health1").text);

        // The next wave must come within 4.5 s and hide the win text again.
        Run("wait 4.5");
        Assert.Equal("W a v e  2", C<Text>("CountWave").text);
        Assert.InRange(Enemies.Length, 1, 3);
        Assert.False(C<Text>("WinText").enabled);
    }

    [Fact]
    public void EnemiesChaseThePlayer()
    {
        StartWave();
        var head = O("Head1").transform.position;
        // The Vector2 cast drops z, so only distance in the plane is measured. The dragger must
        // close by more than 5 units in one second.
        float before = ((Vector2)(O("Enemy0Dragger").transform.position - head)).magnitude;

        Run("wait 1");

        Assert.True(((Vector2)(O("Enemy0Dragger").transform.position - head)).magnitude < before - 5);
    }

    [Fact]
    public void TheStickMovesThePlayersDragger()
    {
        StartWave();
        var start = O("Dragger1").transform.position;
        // The stick input only moves the dragger while the touch is down. While touching, the
        // dragger's spring must hold Head1's body, and lifting the finger must let it go.
        Run("touch down", "stick Horizontal 1", "wait 1");

        var moved = O("Dragger1").transform.position;
        Assert.True(moved.x > start.x + 5 && moved.y < start.y);
        Assert.Same(C<Rigidbody2D>("Head1"), C<SpringJoint2D>("Dragger1").connectedBody);

        Run("touch up");
        Assert.Null(C<SpringJoint2D>("Dragger1").connectedBody);
    }

    [Fact]
    public void GettingHurtToZeroLoses()
    {
        StartWave();
        // The turns are chosen so that TextAbove checks rotated offsets: 180 degrees for the head
        // and 90 degrees for the body.
        O("Head1").transform.rotation = Quaternion.Euler(0, 0, 180);
        O("Body1").transform.rotation = Quaternion.Euler(0, 0, 90);
        Run("hit Head1 Enemy0Arm");
        TextAbove("Head1");
        Run("hit Body1 Enemy0Leg");
        TextAbove("Body1");
        // 150 - 15 for the arm on the head - 10 for the leg on the body = 125.
        Assert.Equal("125", C<Text>("Health1").text);

        Lose();

        Assert.False(O("StickmanPlayer").activeSelf);
        Assert.Empty(Enemies);
        Assert.All(Manager._playerRbMassiv, rb => Assert.Equal(RigidbodyType2D.Static, rb.bodyType));
        Assert.False(C<CameraControl>("CameraRig").enabled);
        // After a loss the mask is 32, layer 5 only, and every check here describes the frozen
        // loss screen.
        Assert.Equal(32, C<Camera>("Main Camera").cullingMask);
        Assert.False(C<Image>("Stick1").enabled || C<Image>("Stick2").enabled);
        Assert.True(O("LossMenu").activeSelf);
        Assert.False(C<Text>("WinText").enabled);
    }

    [Fact]
    public void RestartingAfterALossReplaysTheWaveWithAnAdEverySecondTime()
    {
        StartWave();
        // _level is raised after the wave has started, so a resume must replay wave 3, not wave 1.
        Manager._level = 3;
        Lose();
        Run("click GameManager ResumeGame");

        Assert.All(Manager._playerRbMassiv, rb => Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType));
        Assert.True(C<Image>("Stick1").enabled && C<Image>("Stick2").enabled);
        // -1 sets every bit of the mask, so every layer is drawn again.
        Assert.Equal(-1, C<Camera>("Main Camera").cullingMask);
        Assert.Equal("W a v e  3", C<Text>("CountWave").text);
        Assert.NotEmpty(Enemies);
        // The first restart must show no large banner, and the second must show one.
        Assert.Equal(0, AdsController.Instance().largeBannersShown);

        Lose();
        Run("click GameManager ResumeGame");
        Assert.Equal(1, AdsController.Instance().largeBannersShown);
    }

    [Fact]
    public void BackToTheMenuAfterALossOrFromAWave()
    {
        StartWave();
        Lose();
        Run("click GameManager ContinueMenuAfterLoss");
        Assert.False(O("StickmanPlayer").activeSelf || O("StickmanPlayer2").activeSelf);
        Near(Vector3.zero, O("CameraRig").transform.position);
        // Going back to the menu after a loss must reset the level to 1 and return the rig to the
        // origin.
        Assert.Equal(1, Manager._level);

        StartWave();
        // Leaving from wave 4 through DisableAllEnemies must also start the next game at wave 1.
        Manager._level = 4;
        Run("click GameManager DisableAllEnemies");
        Assert.Empty(Enemies);
        Assert.False(O("StickmanPlayer").activeSelf);
        Near(Vector3.zero, O("CameraRig").transform.position);
        Assert.DoesNotContain(new[] { "Stick1", "Stick2", "Stick3", "Stick4" }, s => C<Image>(s).enabled);
        Run("click GameManager FirstPlayerMode", "click GameManager Initialize");
        Assert.Equal("W a v e  1", C<Text>("CountWave").text);
    }

    [Fact]
    public void TwoPlayersFightUntilOneWins()
    {
        // In two-player mode the wave counter is hidden and player two's head joins the camera
        // targets.
        Run("click GameManager TwoPlayerModeInstall", "click GameManager TwoPlayerMode", "click GameManager InitTwoPlayersGame");
        Assert.True(O("StickmanPlayer").activeSelf && O("StickmanPlayer2").activeSelf);
        Assert.False(C<Text>("CountWave").enabled);
        Assert.Contains(O("Head2").transform, C<CameraControl>("CameraRig").m_Targets);

        float start = O("Dragger2").transform.position.x;
        // Horizontal2 drives player two's dragger. Half a second at -1 must move it more than 3
        // units left.
        Run("touch down", "stick Horizontal2 -1", "wait 0.5");
        Assert.True(O("Dragger2").transform.position.x < start - 3);

        O("Head2").transform.rotation = Quaternion.Euler(0, 0, 90);
        Run("hit Head2 Arm1");
        TextAbove("Head2");
        Run("hit Head1 Arm2");
        // Each head takes one 15-point punch, so 150 - 15 = 135 on both texts.
        Assert.Equal("135", C<Text>("Health1").text);
        Assert.Equal("135", C<Text>("Health2").text);

        // 10 health against a 15-point punch knocks player two out, so player one's win text
        // appears.
        C<PlayerManager>("StickmanPlayer2").PlayerHealth = 10;
        Run("hit Head2 Arm1");
        Assert.Equal("Player 1 W IN!", C<Text>("WinTextTwoPlayers").text);
        Assert.True(C<Text>("WinTextTwoPlayers").enabled);

        // Four seconds after the win the main menu must be back, with both players and both health
        // texts off.
        Run("wait 4");
        Assert.True(O("MainMenu").activeSelf);
        Assert.False(O("StickmanPlayer").activeSelf || O("StickmanPlayer2").activeSelf);
        Assert.False(O("Health1").activeSelf || O("Health2").activeSelf);
    }

    [Fact]
    public void PlayerTwoWinsWhenPlayerOneFalls()
    {
        Run("click GameManager TwoPlayerModeInstall", "click GameManager TwoPlayerMode", "click GameManager InitTwoPlayersGame");
        // This mirrors the previous test: player one drops from 10 under player two's punch.
        C<PlayerManager>("StickmanPlayer").PlayerHealth = 10;
        Run("hit Head1 Arm2");

        Assert.Equal("Player 2 W IN!", C<Text>("WinTextTwoPlayers").text);
    }

    [Fact]
    public void PauseAndResume()
    {
        StartWave();
        Run("click GameManager PauseGame");
        Assert.All(Manager._playerRbMassiv, rb => Assert.Equal(RigidbodyType2D.Static, rb.bodyType));
        Assert.False(C<CameraControl>("CameraRig").enabled);
        Assert.Equal(32, C<Camera>("Main Camera").cullingMask);

        Run("click GameManager ResumeGame");
        Assert.All(Manager._playerRbMassiv, rb => Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType));
        Assert.True(C<CameraControl>("CameraRig").enabled);
        Assert.Equal(-1, C<Camera>("Main Camera").cullingMask);

        // ShowAd after PauseGame must leave the camera enabled and the mask at -1, as ResumeGame
        // does.
        Run("click GameManager PauseGame", "click GameManager ShowAd");
        Assert.True(C<CameraControl>("CameraRig").enabled);
        Assert.Equal(-1, C<Camera>("Main Camera").cullingMask);
    }

    // Each of the six hit handlers: a limb, a weapon, a shot and a trap, and an unknown tag.
    [Theory]
    [InlineData("Head1", "Enemy0Arm", 15, "HEAD PUNCH")]
    [InlineData("Head1", "Katana2", 20, "KATANA KICK")]
    [InlineData("Head1", "Shell2", 18, "REVOLVER SHOOT")]
    [InlineData("Head1", "Stone", 5, null)]
    [InlineData("Head1", "Wall", 0, null)]
    [InlineData("Body1", "Enemy0Leg", 10, "BODY KICK")]
    [InlineData("Body1", "Sword2", 14, "SWORD KICK")]
    [InlineData("Body1", "BlasterShell2", 12, "BLASTER SHOOT")]
    [InlineData("Body1", "Saw", 5, null)]
    [InlineData("Head2", "Arm1", 15, "HEAD PUNCH")]
    [InlineData("Head2", "Hammer1", 18, "HAMMER KICK")]
    [InlineData("Head2", "Shell1", 18, "REVOLVER SHOOT")]
    [InlineData("Head2", "Pick0", 3, null)]
    [InlineData("Body2", "Leg1", 10, "BODY KICK")]
    [InlineData("Body2", "Truncheon1", 14, "TRUNCHEON KICK")]
    [InlineData("Body2", "BlasterShell1", 12, "BLASTER SHOOT")]
    [InlineData("Body2", "Zipper", 10, null)]
    [InlineData("Enemy0Head", "Arm1", 15, "HEAD PUNCH")]
    [InlineData("Enemy0Head", "Lightsaber1", 21, "LIGHTSABER KICK")]
    [InlineData("Enemy0Head", "Shell1", 18, "REVOLVER SHOOT")]
    [InlineData("Enemy0Head", "Stone", 5, null)]
    [InlineData("Enemy0Body", "Leg1", 20, "BODY KICK")]
    [InlineData("Enemy0Body", "Sy1", 18, "SY KICK")]
    [InlineData("Enemy0Body", "BlasterShell1", 17, "BLASTER SHOOT")]
    [InlineData("Enemy0Body", "Zipper", 10, null)]
    [InlineData("Enemy0Body", "Wall", 0, null)]
    public void AHitCostsWhatItsTagSays(string part, string attacker, int damage, string text)
    {
        // The same two-player setup serves every row. The rows target player one, player two and
        // Enemy0.
        Run("click GameManager TwoPlayerMode", "click GameManager Initialize");
        // The attacker and any inactive parents are turned on first, so weapons, shells and traps
        // that are off in the scene take part.
        On(attacker);
        int before = Health(part);

        Run($"hit {part} {attacker}");

        // The cost depends on the target as well as the attacker. For example, a leg costs 10 on
        // Body1 but 20 on Enemy0Body, and a Wall costs nothing.
        Assert.Equal(before - damage, Health(part));
        // Rows with a null text expect the kick text to stay disabled, which covers the traps, the
        // stone and the wall.
        Assert.Equal(text != null, C<Text>("KickText").enabled);
        if (text != null) Assert.Equal(text, C<Text>("KickText").text);
    }

    [Fact]
    public void AHeadButtOnAnEnemyShowsNoTextOfItsOwn()
    {
        StartWave();
        Run("hit Head1 Enemy0Head");

        // 200 - 183 = 17 is taken from the enemy head, and the text shows HEAD BOUNCE. The head
        // keeps its white colour, unlike an arm punch, which turns it red.
        Assert.Equal(183, Health("Enemy0Head"));
        Assert.Equal("HEAD BOUNCE", C<Text>("KickText").text);
        Assert.Equal(Color.white, C<SpriteRenderer>("Enemy0Head").color);
    }

    [Fact]
    public void ASecondHitWithinASecondKeepsItsTextButDoesNotRestartTheBlood()
    {
        // The second hit lands 0.3 s after the first and replaces the text.
        StartWave();
        Run("hit Enemy0Head Arm1");
        float first = Time.time;
        Run("wait 0.3", "hit Enemy0Body Leg1");
        float second = Time.time;

        Assert.Equal("BODY KICK", C<Text>("KickText").text);
        Assert.Equal(O("Enemy0Body").transform.position, O("Blood").transform.position);
        // At first + 1.01 s the text must still be shown while the blood has stopped. By second +
        // 1.01 s, about 0.3 s later, the text must be gone, so only the text's timer restarts.
        Until(first + 1.01f);
        Assert.True(C<Text>("KickText").enabled);
        Assert.False(C<ParticleSystem>("Blood").isPlaying);
        Until(second + 1.01f);
        Assert.False(C<Text>("KickText").enabled);
    }
}
