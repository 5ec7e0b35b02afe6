/*
 * Spawn pose at top-right, (0.36, 0.36), x-rotation 45 degrees.
 */
using UnityEngine;

public class ObstacleTopRight : Obstacle
{
    public ObstacleTopRight(float z) : base(new Vector3(.36f, .36f, z), Quaternion.Euler(45, 90, 90))
    {
        
    }
}
