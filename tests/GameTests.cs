/*
 * Checks the example end to end by driving a fresh Scene with the same text lines Main reads. Each
 * test asserts on positions, angles, velocity, fade alpha, log text and which zones still exist.
 * xUnit builds a new instance per test, so each test starts from a reset engine; parallel runs are
 * off because the engine, clock and input are static. Times add up across Play calls at 0.02 s a
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test a job, through the example's scene.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Not readonly: some tests replace the scene to start over partway through.
    /// </summary>
    Scene scene = new Scene();
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Debug.Log writes to standard error here, so dialogue lines end up in log.
    /// </summary>
    public GameTests() => Console.SetError(log);

    Transform Player => scene.player.transform;
    Transform Boat => scene.boat.transform;
    Rigidbody Body => scene.boat.GetComponent<Rigidbody>();
    float Alpha => scene.fade.GetComponent<Image>().color.a;
    bool Alive(int zone) => Engine.objects.Contains(scene.zones[zone].gameObject);

    void Play(params string[] lines) => Array.ForEach(lines, line => scene.Play(line));

    /// <summary>
    /// Compares through Vector3.ToString, which rounds to two decimals, so small float drift still
    /// passes.
    /// </summary>
    static void At(string position, Transform t) => Assert.Equal(position, t.position.ToString());

    [Fact]
    public void WalkMovesAlongZAtSpeedOnlyWhileCanMove()
    {
        // 20 frames at speed 5: 0.4 × 5 = 2, so z goes from 40 to 42.
        Play("Move 1", "wait 0.4");
        At("(0.00, 9.95, 42.00)", Player);
        scene.player.CanMove = false;
        Play("wait 0.4");
        At("(0.00, 9.95, 42.00)", Player);
    }

    [Fact]
    public void LookYawsThePlayerAndPitchesTheCameraWithinTheirClampsWhileCanLook()
    {
        Cursor.lockState = CursorLockMode.None;
        // The scene is rebuilt after unlocking, and no frame runs before the assert, so the lock
        // must come from construction itself.
        scene = new Scene();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        string Look() => $"{Scene.Yaw(Player):F0} {Scene.Pitch(Player.GetChild(0)):F0}";
        Play("Look 10 -10", "wait 0.1");
        Assert.Equal("10 18", Look());
        // Opposite input held for 2 s stops at yaw -45 and pitch 10, the limits the test's name
        // calls clamps.
        Play("Look -10 10", "wait 2");
        Assert.Equal("-45 10", Look());
        scene.player.CanLook = false;
        Play("Look 10 -10", "wait 1");
        Assert.Equal("-45 10", Look());
    }

    [Fact]
    public void LockedBoatIgnoresPressesThenEachPressIsAnImpulseAlongZ()
    {
        AudioSource audio = scene.boat.GetComponent<AudioSource>();
        Play("wait 0.02", "Boat", "wait 0.1");
        At("(-2.09, 8.93, 49.02)", Boat);
        Assert.False(audio.isPlaying);
        scene.boat.CanMove = true;
        Play("Boat", "Boat", "wait 0.02");
        // Two presses of 10 each give 20. One damped frame gives 20 / (1 + 0.02 × 0.2) ≈ 19.92,
        // which rounds to 20.
        Assert.Equal((20, 0.2f), (MathF.Round(Body.linearVelocity.z), Body.linearDamping));
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void DockingLevelsTheBoatAndTheBoardedPlayerRidesWithIt()
    {
        // One frame first, so every script's Start has run before docking.
        Play("wait 0.02");
        scene.boat.SetPos();
        scene.player.SetNewParent(Boat);
        At("(0.00, 8.99, 51.85)", Boat);
        Assert.Equal(new Quaternion(0, 0, 0, 1), Boat.rotation);
        // The player becomes the boat's first child, so it moves the same 5 along z when the boat
        // does.
        Assert.Same(Player, Boat.GetChild(0));
        At("(0.00, 9.95, 49.67)", Player);
        Boat.position += new Vector3(0, 0, 5);
        At("(0.00, 9.95, 54.67)", Player);
    }

    [Fact]
    public void FadeGoesBlackHoldsThenClearsWhileOnlyFadeStaysBlack()
    {
        scene.fade.GoFade(2);
        // Alpha is sampled at 0.5, 2.9, 3.5 and 4.5 s. It rises at 1 a second, stays black until
        // about 3 s, then falls.
        foreach ((string wait, float alpha) in new[] { ("0.5", 0.5f), ("2.4", 1), ("0.6", 0.5f), ("1", 0) })
        {
            Play("wait " + wait);
            Assert.Equal(alpha, Alpha, 0.05);
        }
        scene.fade.GoOnlyFade(1);
        Play("wait 3");
        Assert.Equal(1, Alpha, 0.05);
    }

    [Fact]
    public void RabbitTurnsTowardThePlayerEveryFrame()
    {
        Play("wait 0.02");
        // Rabbit2 sits at (2, 9.95, 42) and the player at (0, 9.95, 40), a direction of (-2, 0,
        // -2), which gives -135. After the player walks to z 42 the direction is (-2, 0, 0), which
        // gives -90.
        Assert.Equal(-135, Scene.Yaw(scene.rabbits[1].transform), 0.01);
        Play("Move 1", "wait 0.4");
        Assert.Equal(-90, Scene.Yaw(scene.rabbits[1].transform), 0.01);
    }

    [Fact]
    public void RabbitHopsBetweenItsHeightAndAQuarterAboveForEverAfterTheDelay()
    {
        scene.rabbits[1].StartJumping(1);
        Play("wait 0.9");
        string path = "";
        // 300 frames are 6 s. Every sample must lie between the base and 0.25 above it, and the
        // path must start at the base and reach the top three times.
        for (int i = 0; i < 300; i++, Play("wait 0.02"))
        {
            float y = scene.rabbits[1].transform.position.y;
            Assert.InRange(y, 9.95f, 9.95f + 0.25f);
            path += y == 9.95f ? "b" : y == 9.95f + 0.25f ? "t" : "";
        }
        Assert.Matches("^b+t+b+t+b+t", path);
    }

    [Fact]
    public void SeatsTakeFreeSlotsInOrderOnceEachAndIgnoreNullOrOverflow()
    {
        Play("wait 0.02");
        scene.seats.Seat(null);
        // Four riders for three slots: null is skipped without taking a slot, and the fourth rider
        // stays unparented at the origin.
        Transform[] riders = Enumerable.Range(0, 4).Select(i => new GameObject("P" + i).transform).ToArray();
        Array.ForEach(riders, scene.seats.Seat);
        Boat.position += new Vector3(0, 0, 5);
        for (int i = 0; i < 3; i++)
        {
            Assert.Same(scene.seats.transform.GetChild(i), riders[i].parent);
            At(riders[i].parent.position.ToString(), riders[i]);
        }
        Assert.Null(riders[3].parent);
        At("(0.00, 0.00, 0.00)", riders[3]);
    }

    [Fact]
    public void BoatZoneStopsThePlayerFadesThenDocksAndTalksAtThreeSecondsAndIsGoneAtFour()
    {
        // The player enters the zone's unit box once z passes 43, about 0.62 s in. The checks at
        // 3.5, 3.7, 4.5 and 4.7 s bracket roughly three and four seconds after that.
        Play("Move 1", "wait 1.64");
        Assert.False(scene.player.CanMove);
        Assert.Equal(1, Alpha, 0.05);
        Play("wait 1.86");
        At("(-2.09, 8.93, 49.02)", Boat);
        Play("wait 0.2");
        At("(0.00, 8.99, 51.85)", Boat);
        Assert.Contains("Rabbit: Row out", log.ToString());
        Play("wait 0.8");
        Assert.True(Alive(0));
        Play("wait 0.2");
        Assert.False(Alive(0));
    }

    [Fact]
    public void WaterZoneDialogueStopsTheBoatThenTheZoneFadesFreesItAtThreeSecondsAndGoesAtFour()
    {
        // By 4 s the player is aboard. One press and 1.5 s later the boat is stopped with damping
        // 100, and the player has turned toward the seated rabbit.
        Play("Move 1", "wait 4", "Boat", "wait 1.5");
        Assert.Equal((0, 100), (MathF.Round(Body.linearVelocity.z, 2), Body.linearDamping));
        Assert.Equal(-17.5, Scene.Yaw(Player), 0.1);
        Play("wait 2.5", "Boat", "wait 0.02");
        Assert.Equal(10, Body.linearVelocity.z, 0.1);
        Assert.True(Alive(1));
        Play("wait 1");
        Assert.False(Alive(1));
        // A second scene puts the player straight into the Water zone without the boat. By 4.1 s
        // that zone is gone while the boat zone remains.
        scene = new Scene();
        Player.position = scene.zones[1].transform.position;
        Play("wait 4.1");
        Assert.True(Alive(0) && !Alive(1));
    }

    void EnterLastZone()
    {
        Play("wait 0.02");
        // The boat's non-trigger collider, placed on the zone's centre, is inside the zone's unit
        // box on the next frame.
        Boat.position = scene.zones[2].transform.position;
    }

    [Fact]
    public void LastZoneCallsLastEnterAtOnceTalksAtThreeSecondsDialogueEnterAtTwentyAndGoesAtOneTwenty()
    {
        // In running time, rabbits hop by 2.12 s. No line has been logged at 2.12 s, but one has
        // by 3.12 s. Alpha is still clear at 18.92 s and black by 21.42 s. The zone is alive at
        // 119.42 s and gone by 121.42 s.
        EnterLastZone();
        Play("wait 2.1");
        Assert.NotEqual(9.95f, scene.rabbits[1].transform.position.y);
        Assert.DoesNotContain("Rabbit:", log.ToString());
        Play("wait 1");
        Assert.Contains("Rabbit: Is the boat", log.ToString());
        Play("wait 15.8");
        Assert.Equal(0, Alpha, 0.05);
        Play("wait 2.5");
        Assert.Equal(1, Alpha, 0.05);
        Play("wait 98");
        Assert.True(Alive(2));
        Play("wait 2");
        Assert.False(Alive(2));
    }

    [Fact]
    public void BoatSinksHalfADegreeASecondOnceInTheLastZoneAndStopsAtMinusTwenty()
    {
        EnterLastZone();
        Play("wait 20");
        // Pitch is negative when the forward axis points up. -10 after 20 s is 0.5° a second;
        // after 50 s it holds at -20 and GoTon is cleared.
        Assert.Equal(-10, Scene.Pitch(Boat), 0.1);
        Play("wait 30");
        Assert.Equal(-20, Scene.Pitch(Boat), 0.01);
        Assert.False(scene.boat.GoTon);
    }
}
