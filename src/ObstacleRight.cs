/*
 * Spawn pose at the right wall, x 0.5, x-rotation 90 degrees.
 */
using UnityEngine;

public class ObstacleRight : Obstacle
{
    public ObstacleRight(float z) : base(new Vector3(0.5f, 0.02f, z), Quaternion.Euler(90, 90, 90))
    {
        
    }
}
