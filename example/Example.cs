// One small level on the stand-in, printing what the scripts did.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The heart shares its object, named and tagged Global, with the Global script whose clip the last
// line prints by name.
PlayHeartBeat heart = Add<PlayHeartBeat>("Global", 0);
heart.gameObject.AddComponent<Global>().audioClipHeartBeat = new AudioClip { name = "heartbeat" };
Add<Camera>("MainCamera", 5);
Lemming prefab = Add<Lemming>("Lemming", 0);
GameObject lemmingPrefab = prefab.gameObject;
// Lemming's Awake needs the AudioSource, Run reads the Collider's position, and the bridge state
// below is handed the Animator.
lemmingPrefab.AddComponent<AudioSource>();
lemmingPrefab.AddComponent<Collider>();
lemmingPrefab.AddComponent<Animator>();
(prefab.moveSpeed, prefab.prefabBridge, prefab.prefabExplosion) = (new Vector3(1, 0, 0), Prefab("Bridge"), Prefab("Explosion"));
// Inactive, the prefab stays out of frames and tag searches, while the lemmings copied from it are
// active.
lemmingPrefab.SetActive(false);
LemmingsManager manager = Add<LemmingsManager>("Manager", 0);
(manager.lemmingsToSpawn, manager.delayFirstSpawn, manager.delaySpawn) = (3, 1, 1.5f);
(manager.spawnPoint, manager.prefabLemming) = (manager.transform, lemmingPrefab);
GameObject blocker = Add<LemmingBlockTrigger>("Blocker", 6).gameObject;
blocker.AddComponent<Collider>();
AudioSource pendulum = Add<AudioSource>("Pendulum", 2), platform = Add<AudioSource>("Platform", 8);
pendulum.gameObject.AddComponent<Pendulum>();
Moveable door = Add<Moveable>("Door", 4);
(door.limitRotationZ, door.transform.rotation) = (true, Quaternion.Euler(new Vector3(0, 0, -20)));
Mover mover = platform.gameObject.AddComponent<Mover>();
(mover.destinationPosition, mover.movementTime, mover.clipDone) = (new Vector3(8, 3, 0), 2, new AudioClip());
Text loading = Add<Text>("Loading", 0);
loading.gameObject.AddComponent<LoadingDots>();
Image left = Add<Image>("Left", 0), right = Add<Image>("Right", 1);
GameEngineUILineConnection line = Add<GameEngineUILineConnection>("Line", 0);
(line.from, line.to, line.color, left.color, right.color) = (left.transform, right.transform, new Color { a = 1 }, new Color { a = 1 }, new Color { a = 0.3f });
line.gameObject.AddComponent<LimitLineAlpha>();

// 27 frames make 2.7 s, by which two lemmings are out, as lemmings[1] below needs.
Run(27);
Console.WriteLine($"loading {loading.text}; line alpha {line.color.a}, ends {left.color.a} and {right.color.a}");
GameObject[] lemmings = GameObject.FindGameObjectsWithTag("Lemming");
Lemming first = lemmings[0].GetComponent<Lemming>(), second = lemmings[1].GetComponent<Lemming>();
LemmingBehaviourBridge bridge = new LemmingBehaviourBridge();
Animator animator = first.GetComponent<Animator>();
bridge.OnStateEnter(animator, new AnimatorStateInfo(), 0);
// Only the update past the threshold lays a bridge, at the first lemming's position; the later one
// in the same entry lays none.
foreach (float time in new[] { 0.5f, 0.8f, 0.9f }) bridge.OnStateUpdate(animator, new AnimatorStateInfo { normalizedTime = time }, 0);
Console.WriteLine($"bridges {GameObject.FindGameObjectsWithTag("Bridge").Length}, at {first.transform.position}");
LemmingExploder exploder = second.exploder = Add<LemmingExploder>("Countdown", 0);
(exploder.lemming, exploder.textMesh, exploder.timeLeft) = (second, exploder.gameObject.AddComponent<TextMeshPro>(), 3);
string digits = exploder.textMesh.text = "";
// The countdown ends by deactivating its object; a frame's text is added only when what was
// collected does not already end with it, so each digit appears once.
while (exploder.gameObject.activeSelf) {
    Run(1);
    digits += digits.EndsWith(exploder.textMesh.text) ? "" : exploder.textMesh.text;
}
Console.WriteLine($"countdown {digits}, explosion at {GameObject.Find("Explosion(Clone)").transform.position}, lemming {(bool)second}");
// Two runs of 1.1 s: the first leaves the 2 s trip under way with its sound on, the second ends it
// at (8, 3, 0) with one done clip played.
mover.OnTriggered();
for (int i = 0; i < 2; i++) {
    Run(11);
    Console.WriteLine($"mover at {mover.transform.position}, sound {platform.isPlaying}, done clips {platform.playedOneShots.Count}");
}
Console.WriteLine($"{manager.lemmingsSpawned} spawned at {manager.spawnPoint.position}; first turned, speed {first.moveSpeed.x}");
Console.WriteLine($"door z {door.transform.rotation.eulerAngles.z}, set -20; pendulum sound {pendulum.isPlaying}");
heart.PlayHeartBeatSound();
AudioSource shot = GameObject.Find("One shot audio").GetComponent<AudioSource>();
Console.WriteLine($"{shot.clip.name} at {shot.transform.position}, the camera's");

T Add<T>(string name, float x) where T : Component, new()
{
    T component = new GameObject(name) { tag = name }.AddComponent<T>();
    component.transform.position = new Vector3(x, 0, 0);
    return component;
}

GameObject Prefab(string name)
{
    GameObject prefab = new GameObject(name) { tag = name };
    prefab.SetActive(false);
    return prefab;
}

// Runs frames, and tells the pendulum and the blocker when a lemming reaches them, as physics would.
void Run(int frames)
{
    for (int frame = 0; frame < frames; frame++) {
        Engine.Frame(0.1f);
        foreach (GameObject lemming in GameObject.FindGameObjectsWithTag("Lemming")) {
            Collider collider = lemming.GetComponent<Collider>();
            // Lemmings move 0.1 per frame, so a window of 0.05 either side of the pendulum at x 2,
            // or of 5.5 where the blocker is told, matches a walking lemming for at most one
            // frame.
            float x = collider.bounds.center.x;
            if (Math.Abs(x - 2) < 0.05f) pendulum.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = collider });
            if (Math.Abs(x - 5.5f) < 0.05f) blocker.SendMessage("OnTriggerEnter", collider);
        }
    }
}
