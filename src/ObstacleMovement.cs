/*
 * Each physics step while the game runs, moves every obstacle along z by one speed they all share;
 * any collision marks the player dead.
 */
using UnityEngine;

public class ObstacleMovement : MonoBehaviour
{
    private const string PLAYER_TAG = "Player";

    [SerializeField] private const float START_SPEED = -0.4f;

    public static float Speed { get; set; }

    public static void ResetSpeed()
    {
        // Speed is static and shared by all obstacles, so PlayerManager resets it once a run.
        Speed = START_SPEED;
    }

    void FixedUpdate()
    {
        if (!PlayerManager.isPlaying) return;

        AdvanceObstacle();
    }

    void AdvanceObstacle()
    {
        var position = transform.position;
        // Speed is negative, so obstacles come toward the player, and each level's extra -0.18
        // makes them come faster.
        position.z += Speed;
        transform.position = position;
    }

    private void OnCollisionEnter(Collision collision)
    {
        PlayerDied();
    }

    private void PlayerDied()
    {
        PlayerManager.Die = true;
        Speed = 0.1f;
    }
}
