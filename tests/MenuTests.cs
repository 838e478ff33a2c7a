/*
 * These tests drive props, the shop, skins, locks, sound, language, menu screens and links through
 * the host's text commands, then read object activity, component fields and the captured console
 * output. Some tests set a GameManager or component field first (_counterLock, _index) to reach a
 * state that menu clicks alone would not give. Fired steps single frames until a shell turns on
 * and returns the scaled time, and the gun test measures its Until deadlines from that moment.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Traps, guns, the speed cap, skins, the shop, locks, sound, language, menus, links, resets and
// the experimental follower.
public class MenuTests : GameTest
{
    [Fact]
    public void TrapsSpinPickShowAndThrowTheZipper()
    {
        // After 0.1 s the saw's z angle must equal 8 * 1000 / 60 = 133.33, which is already below
        // 360, within 0.1 degrees.
        Run("click Saw SetActive true", "wait 0.1");
        Assert.Equal(8 * 1000f / 60 % 360, O("Saw").transform.rotation.eulerAngles.z, 0.1f);

        Run("click Picks SetActive true");
        // Exactly one of the three picks may be on after Picks is enabled.
        Assert.Single(new[] { "Pick0", "Pick1", "Pick2" }, p => O(p).activeSelf);

        // Seven seconds after Bobbina is turned on, the zipper must be out at (0, -13.44), turned
        // between about 50 and 149 degrees, and moving at speed 8.
        Run("click Bobbina SetActive true", "wait 7");
        var zipper = O("Zipper").transform;
        Assert.True(zipper.gameObject.activeSelf);
        Near(new Vector3(0, -13.44f, 0), zipper.position);
        Assert.InRange(zipper.rotation.eulerAngles.z, 49.9f, 149.1f);
        Assert.Equal(8, C<Rigidbody2D>("Zipper").velocity.magnitude, 0.01f);

        // A wall hit takes the zipper off again.
        Run("hit Zipper Wall");
        Assert.False(zipper.gameObject.activeSelf);
    }

    // Frames until the shell is out; the scaled time it came out.
    static float Fired(string shell)
    {
        // The loop is capped at 1000 frames, so a shell that never appears fails the next assert
        // instead of hanging the run.
        for (int i = 0; i < 1000 && !O(shell).activeSelf; i++) Engine.Frame(Host.Step);
        Assert.True(O(shell).activeSelf);
        return Time.time;
    }

    [Fact]
    public void GunsShootWhileNoShellIsOut()
    {
        // Four DecrementIndex steps on Shop1 must leave Revolver1 as the active weapon of player
        // one.
        Run("click GameManager TwoPlayerMode", "click GameManager Initialize");
        for (int i = 0; i < 4; i++) Run("click Shop1 DecrementIndex");
        Assert.True(O("Revolver1").activeSelf);

        float fired = Fired("Shell1");
        // The first shot must come between 3 and 3.2 s of scaled time and start at the revolver's
        // position.
        Assert.InRange(fired, 3, 3.2f);
        Near(O("Revolver1").transform.position, O("Shell1").transform.position);
        Until(fired + 0.1f);
        // 10 * 1.41421356 gives an expected speed of about 14.14, checked 0.1 s after the shot.
        Assert.Equal(10 * 1.41421356f, C<Rigidbody2D>("Shell1").velocity.magnitude, 0.01f);
        // The shell must be off by fired + 2.95 and on again by fired + 3.05, so the next shot
        // comes roughly three seconds after the first.
        Until(fired + 2.95f);
        Assert.False(O("Shell1").activeSelf);
        Until(fired + 3.05f);
        Assert.True(O("Shell1").activeSelf);

        // A wall hit or a hit on player two's head removes the shell, but a hit on Enemy0Head
        // leaves it flying.
        Run("hit Shell1 Wall");
        Assert.False(O("Shell1").activeSelf);
        Fired("Shell1");
        Run("hit Enemy0Head Shell1");
        Assert.True(O("Shell1").activeSelf);
        Run("hit Head2 Shell1");
        Assert.False(O("Shell1").activeSelf);

        // One step up from the revolver gives the blaster. Its shell moves left, turns right off a
        // wall, and is moving left again four seconds later.
        Run("click Shop1 IncrementIndex");
        Fired("BlasterShell1");
        Run("wait 0.1");
        var blast = C<Rigidbody2D>("BlasterShell1");
        Assert.True(blast.velocity.x < 0);
        Run("hit BlasterShell1 Wall");
        Assert.True(O("BlasterShell1").activeSelf && blast.velocity.x > 0);
        Until(Time.time + 4);
        Assert.True(O("BlasterShell1").activeSelf && blast.velocity.x < 0);
    }

    [Fact]
    public void PartsAreHeldToTheSpeedCap()
    {
        // (12, 9) has length 15 and must come out as (8, 6), length 10 with the direction kept. An
        // angular speed of 80 must come out as 50.
        Run("click GameManager FirstPlayerMode", "click Head1 set_velocity 12,9", "click Head1 set_angularVelocity 80");
        Near(new Vector2(8, 6), C<Rigidbody2D>("Head1").velocity);
        Assert.Equal(50, C<Rigidbody2D>("Head1").angularVelocity);

        // (3, 4) has length 5 and 20 is under 50, so both must pass through unchanged.
        Run("click Head1 set_velocity 3,4", "click Head1 set_angularVelocity 20");
        Near(new Vector2(3, 4), C<Rigidbody2D>("Head1").velocity);
        Assert.Equal(20, C<Rigidbody2D>("Head1").angularVelocity);
    }

    [Fact]
    public void SkinsGoRoundBothWays()
    {
        // Five increments from the starting skin must walk the five names in order. Each name is
        // paired with the prefix of its head, hand and leg sprite names.
        Run("click GameManager InstallPositionOnePlayersMenu");
        foreach (var (name, art) in new[] { ("Chubakka", "Chubakka"), ("Soldier", "WhiteShturm"), ("Yoda", "Yoda"), ("Weider", "DartWeaider"), ("C3Po", "C3Po") })
        {
            Run("click Skins IncrementColorOneStickman");
            Assert.Equal(name, C<Text>("SkinName").text);
            Assert.Equal(art + "Head", C<SpriteRenderer>("Head1").sprite.name);
            Assert.Equal(art + "Hands", C<SpriteRenderer>("Arm1").sprite.name);
            Assert.Equal(art + "AllParts", C<SpriteRenderer>("Leg1").sprite.name);
        }
        // One step back from the fifth name gives the fourth, and exactly one of the five skin
        // icons stays on.
        Run("click Skins DecrementColorOneStickman");
        Assert.Equal("Weider", C<Text>("SkinName").text);
        Assert.Single(Enumerable.Range(0, 5), i => O("SkinIcon" + i).activeSelf);
        Assert.True(O("SkinIcon4").activeSelf);

        // Player two's first increment also gives the first name. Two decrements then wrap past
        // the start to the fourth name, and one increment gives the fifth.
        Run("click GameManager InstallPositionTwoPlayersMenu", "click Skins IncrementColorTwoStickman");
        Assert.Equal("Chubakka", C<Text>("SkinName").text);
        Run("click Skins DecrementColorTwoStickman", "click Skins DecrementColorTwoStickman");
        Assert.Equal("Weider", C<Text>("SkinName").text);
        Run("click Skins IncrementColorTwoStickman");
        Assert.Equal("C3Po", C<Text>("SkinName").text);
    }

    [Fact]
    public void TheShopSwapsWeaponsRoundBothWays()
    {
        // One step back swaps Katana1 for Box1, and each weapon's shop icon follows it.
        Run("click Shop1 DecrementIndex");
        Assert.True(O("Box1").activeSelf && O("Shop1Box1Icon").activeSelf);
        Assert.False(O("Katana1").activeSelf || O("Shop1Katana1Icon").activeSelf);

        // The IncrementIndexTypes and DecrementIndexTypes steps must also leave exactly one of the
        // reset weapons on.
        Run("click Shop1 IncrementIndex", "click Shop1 IncrementIndexTypes");
        Assert.True(O("Sword1").activeSelf && O("Shop1Sword1Icon").activeSelf);
        Assert.Single(Manager._resetWeapons, w => w.activeSelf);

        Run("click Shop1 DecrementIndexTypes", "click Shop1 DecrementIndexTypes");
        Assert.True(O("Box1").activeSelf);
        Assert.Single(Manager._resetWeapons, w => w.activeSelf);
    }

    [Fact]
    public void AWatchedVideoOpensTheLock()
    {
        // Two locks are set, so Next and Play must stay off until both have been opened.
        Run("click Locks SetActiveLock 0", "click Locks SetActiveLock 1");
        Assert.False(C<Button>("NextButton").interactable || C<Button>("PlayButton").interactable);

        // The first reward plays AnimAds, logs a rewarded video and opens Lock0, but one lock is
        // still set, so the buttons stay off.
        Run("click Shop1 UserWatchAdFinish");
        Assert.True(O("AnimAds").activeSelf);
        Assert.Contains("rewarded video", Output.ToString());
        Assert.False(O("Lock0").activeSelf);
        Assert.False(C<Button>("NextButton").interactable || C<Button>("PlayButton").interactable);

        Run("click Shop2 UserWatchAdFinish");
        Assert.True(C<Button>("NextButton").interactable && C<Button>("PlayButton").interactable);

        // Split gives one more part than there are matches, so subtracting 1 counts three logged
        // rewarded videos across Shop1, Shop2 and Skins.
        Run("click Skins UserWatchAdFinish");
        Assert.Equal(3, Output.ToString().Split("rewarded video").Length - 1);
    }

    [Fact]
    public void TheLockCountNeverGoesBelowZero()
    {
        Run("click Locks SetActiveLock 0");
        // The counter is forced to 0 while a lock is set. Deactivating must then leave it at 0,
        // not -1, and must turn Play on.
        Manager._counterLock = 0;
        Run("click Locks DeactivateLock 0");

        Assert.Equal(0, Manager._counterLock);
        Assert.True(C<Button>("PlayButton").interactable);
    }

    [Fact]
    public void TheHandsLockOpensOnceForGood()
    {
        Run("click HandsLock SetActive true");
        Assert.Equal("Watch a video to unlock", C<Text>("LockText").text);
        Assert.True(O("HandsLockIcon").activeInHierarchy);

        // Clicking Yes plays the ad and hides the lock icon. Turning HandsLock off and on again
        // must not bring the icon back.
        Run("click YesButton");
        Assert.True(O("AnimAds").activeSelf);
        Assert.False(O("HandsLockIcon").activeSelf);

        Run("click HandsLock SetActive false", "click HandsLock SetActive true");
        Assert.False(O("HandsLockIcon").activeSelf);
    }

    [Fact]
    public void HandsUnderTheBorderHaveNoLock()
    {
        // The index is set before HandsLock turns on, so the lock check at that moment sees index
        // 1 and shows no icon and an empty text.
        C<HandsSpriteControls>("HandsLock")._index = 1;
        Run("click HandsLock SetActive true");

        Assert.False(O("HandsLockIcon").activeSelf);
        Assert.Equal("", C<Text>("LockText").text);
    }

    [Fact]
    public void SoundsPlayAndMute()
    {
        Run("click GameManager FirstPlayerMode", "click GameManager Initialize");
        On("Hammer1");
        // A hammer hit on an enemy head must make BluntHit the last clip played on the Sounds
        // source.
        Run("hit Enemy0Head Hammer1");
        Assert.Equal("BluntHit", C<AudioSource>("Sounds").played.Last().name);

        // Each toggle is sent twice, so both sources must be muted after the first pair and
        // unmuted after the second.
        Run("click SoundManager InsertSoundStatus", "click SoundManager InsrtMusicStatus");
        Assert.True(C<AudioSource>("Sounds").mute && C<AudioSource>("Music").mute);
        Run("click SoundManager InsertSoundStatus", "click SoundManager InsrtMusicStatus");
        Assert.False(C<AudioSource>("Sounds").mute || C<AudioSource>("Music").mute);
    }

    [Theory]
    [InlineData("ru-RU", "БОИ СТИКМЕНОВ", "В о л н а  1", "Посмотри видео, чтобы открыть")]
    [InlineData("en-US", "STICKMAN FIGHTS", "W a v e  1", "Watch a video to unlock")]
    public void LabelsFollowTheLanguage(string culture, string title, string wave, string lockText)
    {
        // The Host is rebuilt under the new culture because the stub's Application.systemLanguage
        // reads CurrentUICulture. The finally block restores the culture before the asserts, so
        // the labels must already have been set during setup.
        var before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Game = new Host();
            Run("click GameManager FirstPlayerMode", "click GameManager Initialize", "click HandsLock SetActive true");
        }
        finally { CultureInfo.CurrentUICulture = before; }

        Assert.Equal(title, C<Text>("Title").text);
        Assert.Equal(wave, C<Text>("CountWave").text);
        Assert.Equal(lockText, C<Text>("LockText").text);
    }

    [Fact]
    public void MenuScreensSetTheCameraAndTheStickmanShown()
    {
        Run("click GameManager InsertLayerPlayersShowMenu");
        // The mask is layers 5, 8 and 10: 32 + 256 + 1024 = 1312. The slider also moves to (-28,
        // -225).
        Assert.Equal((1 << 5) | (1 << 8) | (1 << 10), C<Camera>("Main Camera").cullingMask);
        Assert.Equal(10, C<Camera>("Main Camera").orthographicSize);
        Near(new Vector2(-28, -225), C<RectTransform>("Slider").anchoredPosition);

        // The one-player menu must show player one with none of its reset weapons on, and move the
        // slider up to (-28, -22).
        Run("click GameManager InstallPositionOnePlayersMenu", "click GameManager FirstPlayerModeInstall");
        Assert.True(O("StickmanPlayer").activeSelf);
        Assert.DoesNotContain(Manager._resetWeapons, w => w.activeSelf);
        Near(new Vector2(-28, -22), C<RectTransform>("Slider").anchoredPosition);

        Run("click GameManager InstallPositionTwoPlayersMenu");
        Assert.True(O("StickmanPlayer2").activeSelf && !O("StickmanPlayer").activeSelf);
        Assert.DoesNotContain(Manager._resetWeaponsPlayer2, w => w.activeSelf);

        // A mask of 32 is layer 5 alone, and ResetHealthUi must hide both health texts.
        Run("click GameManager InsertLayerPlayersDontShowMenu", "click GameManager ResetHealthUi");
        Assert.Equal(32, C<Camera>("Main Camera").cullingMask);
        Assert.False(O("Health1").activeSelf || O("Health2").activeSelf);
    }

    [Fact]
    public void LinksOpenTheScenesAddresses()
    {
        // The stub's OpenURL prints each address, so the test finds them in the captured output.
        Run("click GameManager MoreGames", "click GameManager PrivacyPolicy");

        Assert.Contains("https://example.org/more-games", Output.ToString());
        Assert.Contains("https://example.org/privacy-policy", Output.ToString());
    }

    [Fact]
    public void PartsGoBackWhenTurnedOn()
    {
        Run("click GameManager FirstPlayerMode", "click GameManager Initialize");
        // The parts are moved away before the off and on switch. Turning them back on must return
        // Head1 to (-10, 4) with no z turn, and the enemy head to (20, 4).
        O("Head1").transform.position = new Vector3(3, 3, 0);
        O("Head1").transform.rotation = Quaternion.Euler(0, 0, 40);
        O("Enemy0Head").transform.position = new Vector3(3, 3, 0);
        Run("click StickmanPlayer SetActive false", "click StickmanPlayer SetActive true",
            "click Enemy0 SetActive false", "click Enemy0 SetActive true");
        Near(new Vector3(-10, 4, 0), O("Head1").transform.position);
        Assert.Equal(0, O("Head1").transform.rotation.eulerAngles.z, 0.01f);
        Near(new Vector3(20, 4, 0), O("Enemy0Head").transform.position);

        // Going back to the one-player menu after a loss must place Head1 at (0, 6) instead.
        Run("click GameManager ContinueMenuAfterLoss", "click GameManager InstallPositionOnePlayersMenu");
        Near(new Vector3(0, 6, 0), O("Head1").transform.position);
    }

    [Fact]
    public void TheExperimentalFollowerStaysOnTheHead()
    {
        // After 0.1 s the follower must sit on Head1 with a zero spring anchor. It must also have
        // logged its x difference, which includes Head1's x of -10.
        Run("click GameManager FirstPlayerMode", "click ExperimentalEnemy SetActive true", "wait 0.1");

        Near(O("Head1").transform.position, O("ExperimentalEnemy").transform.position);
        Near(Vector3.zero, C<SpringJoint2D>("ExperimentalEnemy").anchor);
        Assert.Contains("_headPlayer.position.x - -10", Output.ToString());
    }
}
