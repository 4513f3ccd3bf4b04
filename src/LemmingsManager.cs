/*
 * Spawns a set number of lemmings from a prefab at one spawn point. After an initial delay it
 * spawns one at once, then one every delaySpawn seconds until lemmingsToSpawn reaches zero.
 */
using UnityEngine;

public class LemmingsManager : MonoBehaviour {
    public int lemmingsToSpawn;
    public int lemmingsSpawned;
    public float delayFirstSpawn;
    public float delaySpawn;
    public Transform spawnPoint;
    public GameObject prefabLemming;

    float nextSpawn;
    // Start is called before the first frame update
    void Start()
    {
        this.nextSpawn = 0f;
    }

    void Spawn()
    {
        Instantiate(this.prefabLemming, this.spawnPoint.position, Quaternion.identity);
        this.lemmingsSpawned++;
        this.lemmingsToSpawn--;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.lemmingsToSpawn > 0) {
            if (this.delayFirstSpawn > 0f) {
                this.delayFirstSpawn -= Time.deltaTime;
            } else {
                // nextSpawn starts at zero, so the first spawn comes on the frame after the first
                // delay runs out. With a first delay of 2 and a gap of 1, spawns come at about 2,
                // 3 and 4 seconds.
                this.nextSpawn -= Time.deltaTime;
                if (this.nextSpawn <= 0) {
                    this.Spawn();
                    this.nextSpawn = this.delaySpawn;
                }
            }
        }
    }
}
