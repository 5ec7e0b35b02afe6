/*
 * Spawn pose at top-left, (-0.33, 0.36), x-rotation 315 degrees.
 */
using UnityEngine;

public class ObstacleTopLeft : Obstacle
{
    public ObstacleTopLeft(float z) : base(new Vector3(-.33f, .36f, z), Quaternion.Euler(315, 90, 90))
    {
        
    }
}
