/*
 * Shows the player's jump count and a fall count in two text fields each frame. A fall is a
 * landing more than 5 units below the last grounded height, or a respawn reported by DeathZone.
 * When both FailResist flags are set, one fall is forgiven and the flags are cleared, though
 * falls2 still counts it. Only falls is saved and loaded.
 */
using UnityEngine;
using TMPro;

public class JumpFall : MonoBehaviour, IDataPersistence
{
    public int jumps;
    public int falls;
    public int fallCount;
    public double yPosition;
    public double xPosition;
    bool jumped = false;
    public double oldYPosition;
    public double oldXPosition;
    public bool positionToggle = true;

    public TextMeshProUGUI displayJumps;
    public TextMeshProUGUI displayFalls;

    private PlayerController playerController;
    [SerializeField] private GameObject player;

    private DeathZone deathZoneController;
    [SerializeField] private GameObject deathZone;

    private FailResist failResistCont;

    public int falls2;

    private void Awake()
    {
        playerController = player.GetComponent<PlayerController>();
        deathZoneController = deathZone.GetComponent<DeathZone>();
    }

    void Start()
    {
        falls2 = 0;
        jumps = 0;
        falls = 0;
        positionToggle = true;
        yPosition = player.transform.position.y;
        oldYPosition = yPosition;
    }

    // Update is called once per frame
    void Update()
    {
        jumps = playerController.jumpCount;
        UpdateJump();

        fallCount = falls;
        CheckFall();
        UpdateFall();
    }

    //funkcja wypisujaca skoki gracza
    private void UpdateJump()
    {
        displayJumps.text = "Jumps: " + jumps.ToString();
    }

    //funkcja wypisujaca upadki gracza
    public void UpdateFall()
    {
        displayFalls.text = "Fails: " + falls.ToString();
    }


    //funkcja wykrywajaca upadki gracza na podstawie jego pozycji w osi y
    void CheckFall()
    {
        // yPosition only changes while grounded, so the drop test compares landing heights, not
        // mid-air ones.
        if (playerController.isGrounded == true)
        {
            yPosition = player.transform.position.y;
            positionToggle = true;
        }

        if (playerController.isGrounded == false)
        {
            positionToggle = false;
        }

        // For example, with a reference of 20, landing at 14 gives 19 < 20, which is a fall, and
        // 14 becomes the reference. Landing at 16 gives 21, which is no fall, and the grounded
        // update below makes 16 the reference. respawned is cleared so that one respawn counts
        // once.
        if (yPosition + 5 < oldYPosition || deathZoneController.respawned == true)
        {
            if (FailResist.failResist1 == true && FailResist.failResist2 == true)
            {
                // This decrement and the increment below cancel, leaving falls unchanged.
                falls -= 1;
                FailResist.failResist1 = false;
                FailResist.failResist2 = false;
            }
            falls += 1;
            falls2 += 1;
            oldYPosition = yPosition;
            positionToggle = true;
            deathZoneController.respawned = false;
        }
        if (playerController.isGrounded == true && positionToggle == true)
        {
            oldYPosition = yPosition;
            oldXPosition = yPosition;
        }
    }


    public void LoadData(GameData data)
    {
        this.falls = data.fallCount;
    }
    public void SaveData(ref GameData data)
    {
        data.fallCount = this.falls;
    }
}
