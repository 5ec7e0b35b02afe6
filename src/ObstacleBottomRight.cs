/*
 * Spawn pose at bottom-right, (0.34, -0.35), x-rotation 135 degrees.
 */
using UnityEngine;

public class ObstacleBottomRight : Obstacle
{
    public ObstacleBottomRight(float z) : base(new Vector3(.34f, -.35f, z), Quaternion.Euler(135, 90, 90))
    {
        
    }
}
