/*
 * Spawn pose at the left wall, x -0.51, x-rotation 270 degrees.
 */
using UnityEngine;

public class ObstacleLeft : Obstacle
{
    public ObstacleLeft(float z) : base(new Vector3(-.51f, -.1f, z), Quaternion.Euler(270, 90, 90))
    {
        
    }
}
