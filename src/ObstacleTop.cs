/*
 * Spawn pose at the tube's top, y 0.5, x-rotation 0 degrees.
 */
using UnityEngine;

public class ObstacleTop : Obstacle
{
    public ObstacleTop(float z) : base(new Vector3(0, .5f, z), Quaternion.Euler(0, 90, 90))
    {
        
    }
}
