/*
 * Drives a 2D player on a Rigidbody2D. Input System callbacks (Move, Jump, IceAxe) set horizontal
 * input, jump velocity and wall attachment. FixedUpdate probes ground, walls and hoverboard with
 * overlap circles and records vertical speed. Update applies horizontal velocity, sets animator
 * flags and facing, and handles a cheat teleport. While IceAxe holds the player on a wall, the
 * body is frozen in place until SetIsOnWall, invoked one second later, clears the hold. Through
 * IDataPersistence, position, velocity, jump count and wall state are copied to and from GameData.
 */
using UnityEngine;

using UnityEngine.InputSystem;

/// <summary>
/// Start fetches the Rigidbody2D with GetComponent, so the body must exist on the same object.
/// </summary>
[RequireComponent (typeof(Rigidbody2D))]

public class PlayerController : MonoBehaviour, IDataPersistence   //  loadgame applied to this class
{
     public float speed;

     public float jumpForce;

     private float moveInput;

     private float horizontal;

     private Rigidbody2D player;

     public Frost frost;    //  Frost Variables

     private int frostNum;

     /// <summary>
     /// Saved and restored through GameData, unlike jumps, which Start resets to 0. Jump increments
     /// both on each accepted jump.
     /// </summary>
     public int jumpCount;

     /// <summary>
     /// Incremented together with iceaxe on each successful wall attach.
     /// </summary>
     public int iceaxeUsed;
     //  jumping variables - start
    
     public bool isGrounded;        //  JumpVariables

     /// <summary>
     /// Its position and checkRadius also drive the hoverboard probe; the wall probes reuse
     /// checkRadius.
     /// </summary>
     public Transform groundCheck;

     public float checkRadius;

     public LayerMask whatIsGround;

     //  jumping variables - end

     
     //  wall climbing variables - start

     public bool isTouchingWallRight;    // WallClimbingVariables

     public bool isTouchingWallLeft;

     public Transform wallCheckRight;

     public Transform wallCheckLeft;

     public LayerMask whatIsWall;

     /// <summary>
     /// Set by IceAxe. Cleared by Jump, by SetIsOnWall and by LoadData.
     /// </summary>
     public bool isOnWall;

     //  wall climbing variables - end

    public float actualXSpeed;

    /// <summary>
    /// FixedUpdate refreshes this only while timeScale is exactly 1, so at any other time scale the
    /// last value is kept.
    /// </summary>
    public float actualYSpeed;

    [SerializeField] private InputActionAsset playerActions;


    public int jumps;

    public int iceaxe;

    


    //  hoverboard variables - start

    public LayerMask whatIsHoverboard;             //  Hoverboard variable
    
    private bool isOnHoverBoard;                   //  Hoverboard variable
    //  hoverboard variables - end
    private Hoverboard hoverboard;
    [SerializeField] private GameObject hoverboardObj;

    private JumpFall jumpFall;
    [SerializeField] private GameObject canvas;

    public Animator animator;

    /// <summary>
    /// Resolves the components on the referenced objects before any Start runs.
    /// </summary>
    void Awake()    {   //  Gets the scripts for GameObject variables

         hoverboard = hoverboardObj.GetComponent<Hoverboard>();
        
         jumpFall = canvas.GetComponent<JumpFall>();
    }

    void Start() {

         jumps = 0;
        
        // Restores normal time when the scene starts; FixedUpdate's vertical-speed sampling
        // depends on a scale of exactly 1.
        Time.timeScale = 1;
     frost.SetFrost(frostNum);

     player = GetComponent <Rigidbody2D>();

     // Reads the binding overrides stored as JSON under the "rebinds" key and applies them to the
     // action asset.
     rebinds = PlayerPrefs.GetString("rebinds", string.Empty);

     playerActions.LoadBindingOverridesFromJson(rebinds);

     }



    void FixedUpdate()  {
        
        // OverlapCircle returns a collider or null, and the assignment turns that into a bool.
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);

        moveInput = Input.GetAxis("Horizontal");

        
        
        //  Check if touching walls start
        isTouchingWallRight = Physics2D.OverlapCircle(wallCheckRight.position, checkRadius, whatIsWall);

        isTouchingWallLeft = Physics2D.OverlapCircle(wallCheckLeft.position, checkRadius, whatIsWall);

        //  Check if touching walls end

         isOnHoverBoard = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsHoverboard);
        

         if (Time.timeScale == 1)    {
        actualYSpeed = player.velocity.y;

         }
     
    }

    void Update()   {

        //  animation start

        animator.SetBool("isOnHoverboard", isOnHoverBoard);
        
        // Rewrites horizontal velocity from input every frame and keeps the vertical velocity from
        // physics.
        player.velocity = new Vector2(horizontal * speed, player.velocity.y);
        
        animator.SetFloat("Speed", actualXSpeed);

        // Branch order matters: ground or hoverboard wins, then the sign of actualYSpeed picks
        // jumping or falling. The wall branch is reached only when airborne with actualYSpeed
        // exactly 0.
        if (isOnHoverBoard || isGrounded)   {
          
          animator.SetBool("isJumping", false);

          animator.SetBool("isFalling", false);

          animator.SetBool("isOnWall", false);
      
            
        }

        else if (!isOnHoverBoard && !isGrounded && actualYSpeed > 0)    {
       
          animator.SetBool("isJumping", true);

          animator.SetBool("isFalling", false);
      
            
        }

        else if (!isOnHoverBoard && !isGrounded && actualYSpeed < 0)    {
         
          animator.SetBool("isFalling", true);

          animator.SetBool("isJumping", false);
      
          
        }

        else if (isOnWall)    {
         
          animator.SetBool("isJumping", false);

          animator.SetBool("isFalling", false);

          animator.SetBool("isOnWall", true);
      
          
        }

        // If both walls are touched, the right-wall flag wins.
        if (isTouchingWallRight)    {
        
          animator.SetBool("RightWallCheck", true);

          animator.SetBool("LeftWallCheck", false);
      
          
        }

        else if (isTouchingWallLeft)    {
          
          animator.SetBool("RightWallCheck", false);

          animator.SetBool("LeftWallCheck", true);
      
          
        }

        else if (!isTouchingWallLeft && !isTouchingWallRight)    {
         
          animator.SetBool("RightWallCheck", false);

          animator.SetBool("LeftWallCheck", false);
      
       
        }

        //  animation end

        if (isGrounded || isOnHoverBoard)   {

          // Rearms wall attachment on landing, so IceAxe can attach only once per airborne
          // stretch.
          canAttach = true;
      
          
        }

        // Undoes IceAxe's FreezeAll as soon as the wall hold ends.
        if (isOnWall == false)   {

          player.constraints = RigidbodyConstraints2D.FreezeRotation;
        }

        // A stop on the ground clears both facing flags; a stop in the air keeps the previous
        // facing.
        if (player.velocity.x == 0 )    {

          if (isGrounded || isOnHoverBoard) {
            facingLeft = false;
            facingRight = false;
          }


        }

        else if (player.velocity.x > 0) {
          
          facingRight = true;
          facingLeft = false;
        }

        else if (player.velocity.x < 0)    {

          facingLeft = true;
          facingRight = false;
        }
        
       
        // Cheat: right-click teleports to the cursor's world point (z dropped by the Vector2) and
        // zeroes velocity.
        if (Input.GetMouseButtonDown(1) && GameSettings.cheats) 
     { 
          //Get the mouse position on the screen and move the player to that point in the game world.
          Vector2 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
          
          player.transform.position = worldPosition;

          player.velocity = new Vector2(0, 0);

          
       }
       
    }


/// <summary>
/// Writes player.velocity, so it needs Start to have assigned player first.
/// </summary>
public void LoadData(GameData data) 
    {
        

        jumpCount = data.jumpCount;
        

        // The Vector2 converts to a Vector3 with z = 0.
        transform.position = new Vector2(data.playerPosition.x, data.playerPosition.y);

        isOnWall = data.isOnWall;

        player.velocity = new Vector2 (data.playerVelocityX, data.playerVelocityY);

        Debug.Log(data.playerPosition.x.ToString() + "<:>" + transform.position.x.ToString());



    }

    public void SaveData(ref GameData data) 
    {
        
        // The saved X value is the input axis, not physical speed; LoadData restores it directly
        // as velocity.
        data.playerVelocityX = actualXSpeed;

        data.playerVelocityY = actualYSpeed;
        
        
        data.jumpCount = jumpCount;
        
       

        data.playerPosition = transform.position;

        data.isOnWall = isOnWall;
    }


/// <summary>
/// Fires for every phase of the action; the canceled phase reads zero, so releasing the input stops
/// horizontal motion.
/// </summary>
public void Move(InputAction.CallbackContext ctx) {
   horizontal = ctx.ReadValue<Vector2>().x;
   actualXSpeed = horizontal;
    
     
}
     

/// <summary>
/// Acts only on the performed phase. It replaces vertical velocity with jumpForce, discarding any
/// fall speed, and a wall jump releases the hold and restores FreezeRotation.
/// </summary>
public void Jump(InputAction.CallbackContext ctx) {
  
  if (ctx.performed) {
       
       if ( isGrounded || isOnHoverBoard || isOnWall)   {

           jumps++;
           jumpCount++;

           player.constraints = RigidbodyConstraints2D.FreezeRotation;

           isOnWall = false;

           player.velocity = new Vector2(player.velocity.x, jumpForce);
           animator.SetBool("isOnWall", false);
       
   
       }
     }

}


/// <summary>
/// Attaches only when touching a wall, airborne and canAttach is true. The isOnWall block below
/// sits outside the performed check, so it runs on every callback phase while attached.
/// </summary>
public void IceAxe(InputAction.CallbackContext ctx) {
  if(ctx.performed) {
   if (isTouchingWallRight || isTouchingWallLeft) {

    if (!isGrounded && canAttach) {

    isOnWall = true;
     canAttach = false;

     iceaxeUsed++;
     iceaxe++;



       if (isTouchingWallLeft) {
           
           facingLeft = true;
           facingRight = false;
       }
       // Checked after the left wall, so touching both walls leaves the player facing right.
       if (isTouchingWallRight) {

           facingLeft = false;
           facingRight = true;
       }
       


    }

       
   }


 }

   
   if(isOnWall) {

     // Invoke resolves the method by name, so the string must match SetIsOnWall.
     Invoke("SetIsOnWall", 1);

     // FreezeAll pins position and rotation, holding the player on the wall.
     player.constraints = RigidbodyConstraints2D.FreezeAll;
   }

}

/// <summary>
/// Ends the wall hold; the next Update then restores FreezeRotation because isOnWall is false.
/// </summary>
public void SetIsOnWall( ) {

  isOnWall = false;

  animator.SetBool("isOnWall", false);


}

    /// <summary>
    /// Starts true, so the first airborne wall contact can attach.
    /// </summary>
    private bool canAttach = true;

    public bool facingRight = true;

    public bool facingLeft = true;

    private string rebinds = "";
    
}
