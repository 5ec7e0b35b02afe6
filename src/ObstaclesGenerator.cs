/*
 * Keeps a stream of obstacle rings running through the tube. Start places a ring every 10 units
 * from z 20 up to tubeLength. Each physics step then destroys obstacles that have moved past
 * DIE_POSITION, and whenever any were removed it spawns one new ring near the far end, unless a
 * ring is already there. Every spawned obstacle is appended to the obstacles list, so the front of
 * the list holds the oldest and nearest ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObstaclesGenerator : MonoBehaviour
{
    [SerializeField] private int level;
    [SerializeField] private int tubeLength;

    [SerializeField] private const float DIE_POSITION = -5;
    
    private List<GameObject> obstacles;
    public List<GameObject> ObstaclePrefabs;

    void Start()
    {
        obstacles = new List<GameObject>();

        // With tubeLength 100, this spawns rings at z 20, 30 and so on up to 90, eight rings in
        // all.
        for (var i = 20; i < tubeLength; i += 10)
        {
            GenerateRandomRing(i);
        }
    }

    void FixedUpdate()
    {
        if (obstacles.Count == 0) return;

        // Only the first four entries are checked; they are the oldest, so they pass DIE_POSITION
        // first.
        var objToDie = obstacles.GetRange(0, 4).FindAll(o => o.transform.position.z < DIE_POSITION);
        objToDie.ForEach(o =>
        {
            obstacles.Remove(o);
            Destroy(o);
        });
        
        if(objToDie.Count > 0 && !IsDuplicate()){
            // The new ring goes at tubeLength - 5, for example z 95 when the length is 100.
            GenerateRandomRing(tubeLength + (int)DIE_POSITION);
        }
    }

    bool IsDuplicate()
    {
        // Find returns null when no obstacle is at or past the spawn depth, and that
        // UnityEngine.Object result converts to false.
        return obstacles.Find(o => o.transform.position.z >= tubeLength + DIE_POSITION);
    }


    private void GenerateRandomRing(int z)
    {
        var obstaclesToRender = new List<Obstacle>();
        // Integer Random.Range excludes 10, giving 0 to 9; cases 6-7 and 8-9 each produce a
        // three-obstacle ring with a 20% chance.
        var value = Random.Range(0, 10);

        switch (value)
        {
            case 0:
                obstaclesToRender.Add(new ObstacleTop(z));
                obstaclesToRender.Add(new ObstacleBottom(z));
                break;
            case 1:
                obstaclesToRender.Add(new ObstacleTopLeft(z));
                obstaclesToRender.Add(new ObstacleBottomRight(z));
                break;
            case 2:
                obstaclesToRender.Add(new ObstacleTopRight(z));
                obstaclesToRender.Add(new ObstacleBottomLeft(z));
                break;
            case 3:
                obstaclesToRender.Add(new ObstacleRight(z));
                obstaclesToRender.Add(new ObstacleLeft(z));
                break;
            case 4:
                obstaclesToRender.Add(new ObstacleTopLeft(z));
                obstaclesToRender.Add(new ObstacleTopRight(z));
                break;
            case 5:
                obstaclesToRender.Add(new ObstacleBottomLeft(z));
                obstaclesToRender.Add(new ObstacleBottomRight(z));
                break;
            case 6:
            case 7:
                obstaclesToRender.Add(new ObstacleBottomLeft(z));
                obstaclesToRender.Add(new ObstacleBottomRight(z));
                obstaclesToRender.Add(new ObstacleTop(z));
                break;
            case 8:
            case 9:
                obstaclesToRender.Add(new ObstacleTopLeft(z));
                obstaclesToRender.Add(new ObstacleTopRight(z));
                obstaclesToRender.Add(new ObstacleBottom(z));
                break;
        }

        obstaclesToRender.ForEach(obs => { GeneratePrefab(obs); });
    }

    void GeneratePrefab(Obstacle obstacle)
    {
        // Each obstacle in a ring gets its own random prefab and is parented to this generator.
        var randomPrefab = Random.Range(0, ObstaclePrefabs.Count);

        obstacles.Add(Instantiate(
            ObstaclePrefabs[randomPrefab],
            obstacle.Position,
            obstacle.Rotation,
            transform
        ));
    }
}
