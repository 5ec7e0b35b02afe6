/*
 * Spawn pose at bottom-left, (-0.34, -0.34), x-rotation 225 degrees.
 */
using UnityEngine;

public class ObstacleBottomLeft : Obstacle
{
    public ObstacleBottomLeft(float z) : base(new Vector3(-.34f, -.34f, z), Quaternion.Euler(225, 90, 90))
    {
        
    }
}
