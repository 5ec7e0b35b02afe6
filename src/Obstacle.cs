/*
 * Holds the position and rotation used to spawn one obstacle prefab.
 */
using UnityEngine;

public class Obstacle
{
    public Quaternion Rotation { get; set; }
    public Vector3 Position { get; set; }

    public Obstacle(Vector3 position, Quaternion rotation)
    {
        Position = position;
        Rotation = rotation;
    }
}
