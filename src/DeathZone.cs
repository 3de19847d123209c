using UnityEngine;

/// <summary>
/// A trigger that puts the player back at the respawn point; JumpFall counts and clears respawned.
/// </summary>
public class DeathZone : MonoBehaviour
{
    public bool respawned;
    [SerializeField] private Transform respawnPoint;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            collision.transform.position = respawnPoint.position;
            respawned = true;
        }
    }
}
