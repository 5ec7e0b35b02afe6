/*
 * Spawn pose at the tube's bottom, y -0.5, x-rotation 180 degrees.
 */
using UnityEngine;

public class ObstacleBottom : Obstacle
{
    public ObstacleBottom(float z) : base(new Vector3(0, -.5f, z), Quaternion.Euler(180, 90, 90))
    {
        
    }
}
