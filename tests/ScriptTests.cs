/*
 * Tests the game scripts on small scenes built on the stub engine and stepped by hand in frames of
 * 0.1 seconds. The constructor empties the static scene list first. Objects are tagged with their
 * own names, so Tagged counts them by name; prefabs are inactive, so frames and Tagged skip them
 * while their Instantiate copies are active. Tests send OnTriggerEnter and OnCollisionEnter
 * themselves where physics would.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time.
public class ScriptTests {
    public ScriptTests() => Engine.Clear();

    static T Add<T>(string name, float x = 0) where T : Component, new()
    {
        T component = new GameObject(name) { tag = name }.AddComponent<T>();
        component.transform.position = new Vector3(x, 0, 0);
        return component;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name) { tag = name };
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// A lemming walking right at 1 unit per second, with an oh-oh clip, inactive prefabs and an
    /// exploder on its own Countdown object; nothing wakes until the first frame.
    /// </summary>
    static Lemming Walker(float x, float seconds)
    {
        Lemming lemming = Add<Lemming>("Lemming", x);
        lemming.gameObject.AddComponent<AudioSource>();
        (lemming.moveSpeed, lemming.clipOhOh, lemming.prefabBridge, lemming.prefabExplosion) = (new Vector3(1, 0, 0), new AudioClip(), Prefab("Bridge"), Prefab("Explosion"));
        LemmingExploder exploder = lemming.exploder = Add<LemmingExploder>("Countdown");
        (exploder.lemming, exploder.textMesh, exploder.timeLeft) = (lemming, exploder.gameObject.AddComponent<TextMeshPro>(), seconds);
        return lemming;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(0.1f);
    }

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    [Fact]
    public void ManagerSpawnsAfterTheFirstDelayThenEveryDelayUntilNoneAreLeft()
    {
        LemmingsManager manager = Add<LemmingsManager>("Manager", 3);
        (manager.lemmingsToSpawn, manager.delayFirstSpawn, manager.delaySpawn) = (2, 1, 2);
        (manager.spawnPoint, manager.prefabLemming) = (manager.transform, Prefab("Lemming"));
        // Nine frames reach 0.9 s, short of the 1 s first delay; at 1.2 s one lemming stands at x
        // 3; at 2.9 s the 2 s gap has not passed; by 5.9 s none remain to spawn.
        Run(9);
        Assert.Empty(Tagged("Lemming"));
        Run(3);
        Assert.Equal(new Vector3(3, 0, 0), Assert.Single(Tagged("Lemming")).transform.position);
        Run(17);
        Assert.Single(Tagged("Lemming"));
        Run(30);
        Assert.Equal((2, 2, 0), (Tagged("Lemming").Length, manager.lemmingsSpawned, manager.lemmingsToSpawn));
    }

    [Fact]
    public void BlockerTurnsOnlyALemmingHeadingToItsCentre()
    {
        GameObject blocker = Add<LemmingBlockTrigger>("Blocker", 3).gameObject;
        blocker.AddComponent<Collider>();
        Lemming lemming = Walker(2.5f, 10);
        Collider collider = lemming.gameObject.AddComponent<Collider>();
        lemming.gameObject.tag = "Box";
        // The first frame wakes the scripts and walks the lemming from 2.5 to 2.6, left of the
        // blocker at 3 and heading to it.
        Run(1);
        blocker.SendMessage("OnTriggerEnter", collider);
        Assert.Equal(1f, lemming.moveSpeed.x);
        lemming.gameObject.tag = "Lemming";
        blocker.SendMessage("OnTriggerEnter", collider);
        Assert.Equal((-1f, 180f, 180f), (lemming.moveSpeed.x, lemming.transform.rotation.eulerAngles.y, lemming.exploder.textMesh.transform.rotation.eulerAngles.y));
        // This frame walks it back to 2.5, now heading away from 3, so a further trigger must
        // leave it turned.
        Run(1);
        blocker.SendMessage("OnTriggerEnter", collider);
        Assert.Equal((2.5f, -1f), (lemming.transform.position.x, lemming.moveSpeed.x));
    }

    [Fact]
    public void BridgeStateLaysOneBridgePastSeventyPercentPerEntry()
    {
        Animator animator = Walker(2, 10).gameObject.AddComponent<Animator>();
        LemmingBehaviourBridge state = new LemmingBehaviourBridge();
        void Update(float time) => state.OnStateUpdate(animator, new AnimatorStateInfo { normalizedTime = time }, 0);
        // With no frame run, the state alone lays one bridge at x 2 once normalizedTime passes a
        // point between 0.5 and 0.75, none more at 1.5, and one more after a new entry.
        state.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Update(0.5f);
        Assert.Empty(Tagged("Bridge"));
        Update(0.75f);
        Update(1.5f);
        Assert.Equal(new Vector3(2, 0, 0), Assert.Single(Tagged("Bridge")).transform.position);
        state.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Update(0.8f);
        Assert.Equal(2, Tagged("Bridge").Length);
    }

    [Fact]
    public void ExploderCountsDownSaysOhOhThenExplodes()
    {
        Lemming lemming = Walker(0, 3);
        foreach (string digit in new[] { "3", "2", "1" }) {
            // Frame one (0.1 s) shows 3, and each ten frames lower it: 2 at 1.1 s, 1 at 2.1 s,
            // with the lemming still walking.
            Run(digit == "3" ? 1 : 10);
            Assert.Equal(digit, lemming.exploder.textMesh.text);
        }
        Assert.Equal(1f, lemming.moveSpeed.x);
        // At 2.5 s the lemming has stopped and said oh-oh once with no explosion yet; by 3.1 s one
        // stands where it stopped.
        Run(4);
        Assert.Equal((0f, 0), (lemming.moveSpeed.x, Tagged("Explosion").Length));
        Assert.Single(lemming.GetComponent<AudioSource>().playedOneShots, lemming.clipOhOh);
        Run(6);
        Assert.Equal(lemming.transform.position, Assert.Single(Tagged("Explosion")).transform.position);
        Assert.False(lemming || lemming.exploder.gameObject.activeSelf);

        lemming = Walker(0, 10);
        Run(1);
        // With ten seconds left, this call must still destroy the lemming by the end of the next
        // frame.
        lemming.exploder.ExplodeImmediately();
        Run(1);
        Assert.False(lemming);
    }

    [Fact]
    public void LineAlphaIsCappedAtItsFainterEnd()
    {
        Image left = Add<Image>("Left"), right = Add<Image>("Right");
        GameEngineUILineConnection line = Add<GameEngineUILineConnection>("Line");
        (line.from, line.to, line.color, left.color, right.color) = (left.transform, right.transform, new Color { a = 1 }, new Color { a = 0.8f }, new Color { a = 0.4f });
        line.gameObject.AddComponent<LimitLineAlpha>();
        Run(1);
        // The line takes the fainter end's 0.4, then follows the left end down to 0.2.
        Assert.Equal(0.4f, line.color.a);
        left.color = new Color { a = 0.2f };
        Run(1);
        Assert.Equal(0.2f, line.color.a);
        line.color = new Color { a = 0.1f };
        Run(1);
        Assert.Equal(0.1f, line.color.a);
    }

    [Fact]
    public void LoadingDotsStepEveryHalfSecond()
    {
        Text text = Add<Text>("Loading");
        text.gameObject.AddComponent<LoadingDots>();
        foreach (string dots in new[] { ".", "..", "...", "." }) {
            // The first dot appears by 0.3 s, then each half second adds one, and after three it
            // starts again at one.
            Run(text.text == null ? 3 : 5);
            Assert.Equal(dots, text.text);
        }
    }

    [Fact]
    public void MoveableClampsZAndDampsSlowDriftSoonAfterACollision()
    {
        Moveable door = Add<Moveable>("Door");
        Rigidbody body = door.gameObject.AddComponent<Rigidbody>();
        (door.limitRotationZ, door.dragX) = (true, true);
        // z is held within 1.5 degrees of zero: 10 becomes 1.5, -10 becomes 358.5 as eulerAngles
        // runs 0..360, and 1 stays.
        foreach ((float z, float clamped) in new[] { (10f, 1.5f), (-10f, 358.5f), (1f, 1f) }) {
            door.transform.rotation = Quaternion.Euler(new Vector3(0, 0, z));
            Run(1);
            Assert.Equal(clamped, door.transform.rotation.eulerAngles.z, 3);
        }
        Run(3);
        // A drift of 0.4 is kept without a collision, cut to 0.1 two frames after one, and a speed
        // of 2 is kept even after a collision.
        foreach ((float velocity, float damped, bool collide) in new[] { (0.4f, 0.4f, false), (0.4f, 0.1f, true), (2f, 2f, true) }) {
            if (collide) door.gameObject.SendMessage("OnCollisionEnter", new Collision());
            body.velocity = new Vector3(velocity, 0, 0);
            Run(2);
            Assert.Equal(damped, body.velocity.x, 5);
        }
    }

    [Fact]
    public void MoverTravelsToItsDestinationOnceTriggered()
    {
        Mover mover = Add<Mover>("Platform");
        AudioSource audio = mover.gameObject.AddComponent<AudioSource>();
        (mover.destinationPosition, mover.movementTime, mover.clipDone) = (new Vector3(0, 4, 0), 2, new AudioClip());
        Run(5);
        Assert.Equal(Vector3.zero, mover.transform.position);
        mover.OnTriggered();
        // After 1 s of the 2 s movement time it must be halfway, y 2 of 4, with its sound on;
        // later it rests at the destination, silent, with clipDone played once.
        Run(10);
        Assert.Equal(2f, mover.transform.position.y, 3);
        Assert.True(audio.isPlaying);
        Run(15);
        Assert.Equal((new Vector3(0, 4, 0), false), (mover.transform.position, audio.isPlaying));
        Assert.Same(mover.clipDone, Assert.Single(audio.playedOneShots));
    }

    [Fact]
    public void PendulumSoundsOnlyWhenALemmingHitsIt()
    {
        AudioSource audio = Add<AudioSource>("Pendulum");
        audio.gameObject.AddComponent<Pendulum>();
        Run(1);
        audio.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Add<Collider>("Box") });
        Assert.False(audio.isPlaying);
        audio.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Add<Collider>("Lemming") });
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void HeartBeatPlaysGlobalClipAtTheMainCamera()
    {
        AudioClip clip = Add<Global>("Global").audioClipHeartBeat = new AudioClip();
        Add<Camera>("MainCamera", 7);
        PlayHeartBeat heart = Add<PlayHeartBeat>("Heart", 2);
        Run(1);
        heart.PlayHeartBeatSound();
        AudioSource shot = GameObject.Find("One shot audio").GetComponent<AudioSource>();
        // The clip plays at the camera's x 7, not at the heart's x 2.
        Assert.Equal((clip, 7f), (shot.clip, shot.transform.position.x));
    }
}
