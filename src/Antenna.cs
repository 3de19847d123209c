/*
 * Keeps this antenna on one of three anchor transforms, chosen from the player's animation speed,
 * facing flags and wall contact, and breaks it on any collision. A broken antenna loses its
 * collider and stops following the player until ResetAntenna runs after a delay that depends on
 * difficulty. The isBroken flag is saved and loaded through IDataPersistence, and Hoverboard reads
 * it.
 */
using UnityEngine;

public class Antenna : MonoBehaviour, IDataPersistence
{
    //pozycje anteny
    public Transform antenna;
    public Transform antennaLeft;
    public Transform antennaRight;
    public bool isBroken;

    public BoxCollider2D antennaCollider;
    public Animator animator;

    [SerializeField] private GameObject player;
    private PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        playerController = player.GetComponent<PlayerController>();

        GameObject hoverboard = GameObject.FindGameObjectWithTag("Hoverboard");
        // The player and the object tagged Hoverboard are excluded from collisions with this
        // antenna, so only other objects can break it; a scene without a Hoverboard-tagged object
        // fails here.
        Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        Physics2D.IgnoreCollision(hoverboard.GetComponent<Collider2D>(), GetComponent<Collider2D>());

        isBroken = false;
    }

    // Update is called once per frame
    void Update()
    {
        // With cheats on, the collider is switched off every frame, so the antenna cannot be hit.
        if(GameSettings.cheats == true)
        {
            antennaCollider.enabled = false;
        }

        if (isBroken == false)
        {
            if (playerController.isOnWall == false)
            {
                // Standing still with neither facing flag set uses the centre anchor. If the right
                // branch fails, facingRight is false, so the left branch's condition always holds
                // and every remaining case goes to the left anchor.
                if (animator.GetFloat("Speed") == 0 && playerController.facingRight == false && playerController.facingLeft == false)
                {
                    transform.position = antenna.position;
                }
                else if (animator.GetFloat("Speed") > 0 || playerController.facingRight == true)
                {
                    transform.position = antennaRight.position;
                }
                else if (animator.GetFloat("Speed") < 0 || playerController.facingRight == false)
                {
                    transform.position = antennaLeft.position;
                }
            }
            else if (playerController.isOnWall)
            {
                // On a wall the antenna sits on the wall side; with neither wall flag set it stays
                // where it is.
                if (playerController.isTouchingWallLeft)
                {
                    transform.position = antennaLeft.position;
                }
                else if (playerController.isTouchingWallRight)
                {
                    transform.position = antennaRight.position;
                }
            }
        }
        else if(isBroken == true)
        {
            antennaCollider.enabled = false;
            // IsInvoking keeps the reset from being scheduled again each frame. Easy waits 20
            // seconds and Hardcore 40; other modes schedule no reset here.
            if (!IsInvoking("ResetAntenna"))
            {
                if(GameSettings.difficulty == GameSettings.GameModes.Easy)
                {
                    Invoke("ResetAntenna", 20);
                }
                else if(GameSettings.difficulty == GameSettings.GameModes.Hardcore)
                {
                    Invoke("ResetAntenna", 40);
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        isBroken = true;
        Debug.Log("antenna colided with " + collision.gameObject.name);
    }

    private void ResetAntenna()
    {
        antennaCollider.enabled = true;
        isBroken = false;
    }

    public void LoadData(GameData data)
    {
        this.isBroken = data.isBroken;
    }

    public void SaveData(ref GameData data)
    {
        data.isBroken = this.isBroken;
    }
}
