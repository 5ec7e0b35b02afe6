/*
 * While the game runs, turns the tube about z to follow horizontal swipes of the first touch.
 */
using UnityEngine;

public class TubeMovement : MonoBehaviour
{
    public GameObject Player;

    void Update()
    {
        if (!PlayerManager.isPlaying) return;

        HandleSwipe();
    }

    /// <summary>
    /// Not called by any script.
    /// </summary>
    void RotatePlayerForward()
    {
        Player.transform.Rotate(new Vector3(4, 0, 0));
    }

    void HandleSwipe()
    {
        if (Input.touchCount == 0) return;

        // The touch's x movement since the last frame, divided by 3, becomes degrees, so a
        // 30-pixel swipe turns the tube 10 degrees.
        var deltaX = Input.GetTouch(0).deltaPosition.x / 3;

        RotateTube(deltaX);
    }

    void RotateTube(float delta)
    {
        transform.Rotate(new Vector3(0, 0, delta));
    }

    void RotatePlayer(float delta)
    {
        Player.transform.Rotate(new Vector3(0, 0, -delta));
    }
}
