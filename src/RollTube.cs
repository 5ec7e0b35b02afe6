/*
 * Spins this object 2 degrees about z every frame.
 */
using UnityEngine;

public class RollTube : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 2));
    }
}
