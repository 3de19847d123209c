/*
 * Lets the player throw a board toward the mouse once per landing. A click sets a direction; the
 * board travels for about half a second, hovers for actualHoverTime seconds with its collider on,
 * then glides back to the hoverboardPos anchor. Update advances the outbound or return movement
 * each frame from the move and moveBack flags. FixedUpdate keeps the carried board on the anchor,
 * restores canBeUsed when the player is grounded or on a wall, and pulls the board back early on
 * wall contact. Position and usage state are saved and loaded through IDataPersistence.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Hoverboard : MonoBehaviour, IDataPersistence
{
    public InputMaster controls;
    private bool canBeUsed = true;
    private PlayerController playerController;
    [SerializeField] private GameObject player;

    [SerializeField] private GameObject antenna;
    private Antenna antennaScript;

    public Transform hoverboardPos;
    public bool isPlaced;
    public float hoverTime;

    private float actualHoverTime;
    private float xDistance;
    private float yDistance;
    private bool move;
    private bool moveBack;
    private float time;
    private BoxCollider2D hoverboardCollider;
    private Vector3 cursorPos;
    public int usedCount;

    private void Awake()
    {
        controls = new InputMaster();
        playerController = player.GetComponent<PlayerController>();
        antennaScript = antenna.GetComponent<Antenna>();
    }

    // Start is called before the first frame update
    void Start()
    {
        hoverboardCollider = gameObject.GetComponent<BoxCollider2D>();
        actualHoverTime = hoverTime;
        canBeUsed = true;
        // Time.timeScale is global and outlives scene loads, so it is reset here after PauseMenu
        // may have left it at 0.
        Time.timeScale = 1;
        Cursor.visible = true;
        Debug.Log(canBeUsed);
    }

    void FixedUpdate()
    {
        if (antennaScript.isBroken == true)
        {
            // A broken antenna cuts the hover to 0.5 seconds; the value is refreshed every physics
            // step.
            actualHoverTime = 0.5f;
        }
        else if (antennaScript.isBroken == false)
        {
            actualHoverTime = hoverTime;
        }

        if (playerController.isGrounded == true || playerController.isOnWall == true)
        {
            // The throw is re-armed only once the board is back on the anchor and no longer
            // travelling.
            if (isPlaced == false && move == false)
            {
                canBeUsed = true;
            }
            if (playerController.isOnWall == true && isPlaced == true)
            {
                MoveHoverboardBack();
            }
        }

        if (isPlaced == false)
        {
            transform.position = hoverboardPos.transform.position;
            // While carried, the board is turned 90 degrees. MoveHoverboard sets it upright, so
            // the local-space Translate calls match world axes during flight.
            transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        }
    }

    private void Update()
    {
        if (isPlaced == false)
        {
            hoverboardCollider.enabled = false;
        }

        if (move == true)
        {
            // HoverboardMoving returns void, so StartCoroutine runs it once, this frame; called
            // every frame while move is set, it moves the board a step each time.
            StartCoroutine("HoverboardMoving");
        }

        if (moveBack == true)
        {
            StartCoroutine("HoverboardMovingBack");
        }
    }

    //funkcja ruchu deskorolki dopowrotem na gracza
    public void MoveHoverboardBack()
    {
        hoverboardCollider.enabled = false;
        moveBack = true;
        StopCoroutine("HoverboardMoving");
    }

    public void HoverboardMovingBack()
    {
        xDistance = hoverboardPos.transform.position.x - transform.position.x;
        yDistance = hoverboardPos.transform.position.y - transform.position.y;
        // Each frame covers 5 × deltaTime of the remaining gap, so the board slows as it nears the
        // anchor; at 60 fps that is about 8 percent per frame. Arrival is judged on rounded
        // coordinates, which means within roughly half a unit.
        transform.Translate(Vector3.up * yDistance * Time.deltaTime * 5);
        transform.Translate(Vector3.right * xDistance * Time.deltaTime * 5);

        if (Mathf.Round(transform.position.x) == Mathf.Round(hoverboardPos.transform.position.x) &&
        Mathf.Round(transform.position.y) == Mathf.Round(hoverboardPos.transform.position.y))
        {
            isPlaced = false;
            moveBack = false;
        }
    }

    //funkcja ruchu deskorolki do wskazywanego miejsca
    public void HoverboardMoving()
    {
        time += Time.deltaTime;
        // The distances stay fixed from the click, so the board moves at 2 × distance per second
        // and covers about the full gap over the 0.5 second limit. For example, a target 6 units
        // to the right gives 12 units per second for 6 units.
        transform.Translate(Vector3.up * yDistance * Time.deltaTime * 2);
        transform.Translate(Vector3.right * xDistance * Time.deltaTime * 2);

        // Exact equality with cursorPos is rare, so the time limit usually ends the flight; the
        // return is then scheduled after actualHoverTime.
        if (time >= 0.5f || transform.position == cursorPos)
        {
            hoverboardCollider.enabled = true;
            move = false;
            time = 0;
            Invoke("MoveHoverboardBack", actualHoverTime);
            StopCoroutine("HoverboardMoving");
            yDistance = 0;
            xDistance = 0;
        }
    }

    //ruch deskorolki wg wskazania myszy
    public void MoveHoverboard(InputAction.CallbackContext ctx)
    {
        if (ctx.performed && canBeUsed == true && PauseMenu.isPaused == false)
        {
            isPlaced = true;
            canBeUsed = false; //na 1 uruchomienie
            usedCount += 1;

            //uzyskanie pozycji myszy
            cursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            //wyliczenie kierunku ruchu
            xDistance = cursorPos.x - transform.position.x;
            yDistance = cursorPos.y - transform.position.y;

            move = true;
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    public void LoadData(GameData data)
    {
        this.transform.position = data.hoverboardPosition;
        this.canBeUsed = data.canBeUsed;
        this.isPlaced = data.isPlaced;
        this.actualHoverTime = data.actualHoverTime;
    }
    public void SaveData(ref GameData data)
    {
        data.hoverboardPosition = this.transform.position;
        data.canBeUsed = this.canBeUsed;
        data.isPlaced = this.isPlaced;
        data.actualHoverTime = this.actualHoverTime;
    }
}
