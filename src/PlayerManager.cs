/*
 * Controls a ball that flies under physics, lands on hoop docks and is thrown again with a drag
 * gesture. Awake subscribes Aiming and TryThrowingBall to the SwipeController's move and release
 * events. While docked, the first drag move freezes the ball at the hoop's dock position. Later
 * moves tilt the hoop, pull the ball back along it and draw the trajectory preview, and the
 * release either throws the ball with an impulse or returns it to Docking. While Flying,
 * FixedUpdate tests overlaps that dock the ball, bounce it off Ground or end the game, and finger
 * input is ignored until lifeTime reaches 0.75 seconds or while play is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Impulse size for a full-length drag and for JumpUp, so a drag of half maxSwipeDistance gives
    /// a throw of magnitude 25.
    /// </summary>
    float jumpPower = 50;

    float horizontalSpeed = 10f;

    public Rigidbody rb;
    public GameObject gemCountTextMeshPrefab;

    #region Charecter Context
    [HideInInspector]
    public GameObject bodyObject;
    [HideInInspector]
    public GameObject eyeObject;
    [HideInInspector]
    public GameObject kaşObject;
    [HideInInspector]
    public GameObject costumesObject;
    #endregion

    [HideInInspector]
    public PlayerStatus playerStatus;
    [HideInInspector]
    public Vector3 lastLivePos = Vector3.zero;
    /// <summary>
    /// Seconds since Awake, summed in Update: the body is shown after 0.2 s and the finger handlers
    /// start responding after 0.75 s.
    /// </summary>
    private float lifeTime;

    [HideInInspector]
    public bool scoreTriggerActive;

    [HideInInspector]
    public float lastVelocityY;

    bool isPlayerVisible;
    PlayerDirection direction;
    private ParticleSystem rocketParticle;
    /// <summary>
    /// When set, FixedUpdate runs JumpUp once, and JumpUp clears the flag again.
    /// </summary>
    private bool isJumpUp;
    private SwipeController swipeController;
    private float maxSwipeDistance;
    private Hoop activeHoop;
    [HideInInspector]
    public VectorGridForce vectorGridForce;
    ProjectileTrajectoryController ptController;
    /// <summary>
    /// Set by ChangeDirection when a wall reverses the ball and cleared on each dock, so it decides
    /// whether that dock scores 2 or 1.
    /// </summary>
    private bool isBounceFromWall;
    [HideInInspector]
    public bool isThrowedBefore;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        bodyObject = transform.Find("bodyBall").gameObject;
        eyeObject = transform.Find("eyes").gameObject;
        kaşObject = transform.Find("kaşes").gameObject;
        costumesObject = transform.Find("Costumes").gameObject;
        rocketParticle = transform.Find("RocketParticle").GetComponent<ParticleSystem>();
        // The ball starts hidden, and Update reveals it once lifeTime passes 0.2 s while play is
        // true.
        HidePlayer(true);
        playerStatus = PlayerStatus.Flying;
        direction = PlayerDirection.Right;
        lifeTime = 0f;
        // Drag length is divided by this to get a power in 0..1, so on a 1920-pixel-tall screen a
        // drag of 384 pixels or more gives full power.
        maxSwipeDistance = Screen.height * 0.2f;
        swipeController = GetComponent<SwipeController>();
        swipeController.FingerRemoved += TryThrowingBall;
        swipeController.FingerMoved += Aiming;
        ptController = GameManager.Current.ptController;
        ClothSphereColliderPair[] colliderPairs = new ClothSphereColliderPair[] { new ClothSphereColliderPair(gameObject.GetComponent<SphereCollider>()) };
        vectorGridForce = GetComponent<VectorGridForce>();
    }

    private void Aiming(ActiveFinger finger)
    {
        if (!GameManager.Current.play || lifeTime < 0.75f) return;

        // Time.timeScale must be exactly 1, and touches that begin in the top fifth are skipped,
        // so with a 1920 screen a start at y 1600 is past the 1536 limit and is ignored.
        if (Time.timeScale == 1 && finger.initialY < Screen.height * 0.8f)
        {
            if (playerStatus == PlayerStatus.Docking)
            {
                playerStatus = PlayerStatus.Aiming;
                // Making the body kinematic and removing the hoop's colliders keeps physics from
                // pushing the ball while it is placed by hand during aiming.
                rb.isKinematic = true;
                rb.useGravity = false;
                rb.velocity = Vector3.zero;
                rb.position = activeHoop.stableDockPosition;
                activeHoop.RemoveColliders();
                activeHoop.isPlayerStable = true;
            }
            else if (playerStatus == PlayerStatus.Aiming)
            {
                float cannonLength = 0.7f;
                // The vector runs from the current finger back toward its start, so dragging
                // downward aims upward, like pulling a slingshot.
                Vector3 divVec = new Vector3(finger.initialX - finger.finalX, finger.initialY - finger.finalY, 0);
                float fingerDistance = Mathf.Clamp((divVec).magnitude / maxSwipeDistance, 0f, 1f);
                if (divVec.y > 0)
                {
                    // Vector3.Angle is unsigned (0..180), so the sign picks the tilt side: divVec
                    // (100, 100) gives 45 × -1 = -45° on z, which turns the hoop's up direction
                    // toward the upper right, the same way divVec points.
                    float zRotationSign = (divVec.x > 0) ? -1 : 1;
                    Quaternion lookRotation = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.up, divVec) * zRotationSign);
                    activeHoop.transform.rotation = lookRotation;
                    // The ball is lowered from the dock by up to 0.7 units (cannonLength) and then
                    // turned with the hoop around its centre, so it sits pulled back along the aim
                    // axis.
                    rb.position = RotatePointAroundPivot(activeHoop.stableDockPosition + (Vector3.down * fingerDistance * cannonLength),
                                                                                        activeHoop.transform.position,
                                                                                        lookRotation.eulerAngles);

                    // Passes the same vector that TryThrowingBall would use as the impulse on
                    // release, so the preview matches the throw that would follow.
                    ptController.DrawPath(rb.position, divVec.normalized * jumpPower * fingerDistance);
                }
                else
                {
                    ptController.HidePath();
                }
            }
        }
    }

    public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        // Turns the offset from pivot by the Euler angles and adds the pivot back.
        return Quaternion.Euler(angles) * (point - pivot) + pivot;
    }
    private void TryThrowingBall(ActiveFinger finger)
    {
        if (!GameManager.Current.play || lifeTime < 0.75f) return;

        if (Time.timeScale == 1
                && playerStatus == PlayerStatus.Aiming
                && finger.initialY < Screen.height * 0.8f)
        {
            bool throwThePlayer = false;
            Vector3 divVec = new Vector3(finger.initialX - finger.finalX, finger.initialY - finger.finalY, 0);
            Vector3 divNorm = divVec.normalized;
            // A release that points downward or is perfectly level never throws.
            if (divNorm.y > 0)
            {
                float fingerDistance = Mathf.Clamp((divVec).magnitude / maxSwipeDistance, 0f, 1f);
                Vector3 power = divNorm * jumpPower * fingerDistance;
                // Uses the same 15 limit on y as DrawPath, so a throw happens exactly when the
                // preview was shown; a 45° drag at 0.4 power gives 50 × 0.4 × 0.707 ≈ 14.1 and
                // does not throw.
                if (power.y > 15)
                {
                    isThrowedBefore = true;
                    // Velocity is cleared and the body made dynamic before the impulse, so the
                    // throw starts from rest.
                    rb.velocity = Vector3.zero;
                    rb.isKinematic = false;
                    rb.useGravity = true;
                    playerStatus = PlayerStatus.Flying;
                    rb.AddForce(power, ForceMode.Impulse);
                    // Docking parents the ball to the hoop, so it is detached here before flying
                    // free.
                    this.transform.parent = null;
                    activeHoop.Remove();
                    activeHoop = null;
                    // Points the ball's grid force at the "Vector Grid" of the hoop named by
                    // lastHoopIndex under the "Hoops" object.
                    GameObject vectorGrid = GameObject.Find("Hoops").transform.Find("hoop" + GameManager.Current.levelManager.lastHoopIndex).Find("Vector Grid").gameObject;
                    vectorGridForce.m_VectorGrid = vectorGrid.GetComponent<VectorGrid>();
                    throwThePlayer = true;
                    GameManager.Current.soundManager.Play_Sound("throwing", 0.25f);
                }
            }
            // A weak or downward release resets the hoop's tilt and puts the ball back at the dock
            // in Docking state.
            if (!throwThePlayer)
            {
                activeHoop.transform.rotation = Quaternion.identity;
                playerStatus = PlayerStatus.Docking;
                rb.position = activeHoop.stableDockPosition;
            }
        }
    }

    void Update()
    {
        lifeTime += Time.deltaTime;
        if (lifeTime > 0.2f && !isPlayerVisible && GameManager.Current.play)
        {
            HidePlayer(false);
        }

        if (!GameManager.Current.play || lifeTime < 0.75f) return;

        // Recorded every frame once the startup gate passes.
        lastVelocityY = rb.velocity.y;
        if (Time.timeScale == 1 && Input.GetMouseButtonDown(0))
        {
            // Get position of touch
            if (Input.mousePosition.y < Screen.height * 0.8f)
                return;
        }
    }

    void FixedUpdate()
    {
        if (GameManager.Current.play && isJumpUp)
            JumpUp();

        if (GameManager.Current.play && playerStatus == PlayerStatus.Flying)
        {
            // Overlap checks run only while Flying and playing.
            CheckCollisions();
            float directionSign = (direction == PlayerDirection.Left) ? -1 : 1;
            lastLivePos = rb.position;
        }
        else if (playerStatus == PlayerStatus.ElectroBuggy)
        {
            float speed = 30;
            // PerlinNoise returns values of roughly 0..1, so the kinematic body shakes up to 0.4
            // units from lastLivePos. The x noise goes to the y axis and the y noise to the x
            // axis.
            float x = 0.4f * Mathf.PerlinNoise(Time.time * speed, 0);
            float y = 0.4f * Mathf.PerlinNoise(0, Time.time * speed);
            Vector3 buggyVec = rb.position;
            buggyVec.y = lastLivePos.y + x;
            buggyVec.x = lastLivePos.x + y;
            rb.position = buggyVec;
        }

    }

    public void WinLaunch()
    {
        // The ball rises at a steady 20 units per second with gravity off while the rocket
        // particles play.
        playerStatus = PlayerStatus.Rocket;
        rb.useGravity = false;
        rb.angularVelocity = Vector3.zero;
        rocketParticle.transform.rotation = Quaternion.identity;
        rb.velocity = new Vector3(0, 20, 0);
        GameManager.Current.costumeManager.eyesMat.mainTexture = GameManager.Current.costumeManager.eyesOpenTex;
        rocketParticle.Play();
    }

    private void CheckCollisions()
    {
        // Every collider within 0.69 units is handled, so one step can bounce, dock and hit an
        // obstacle together.
        Collider[] hitColliders = Physics.OverlapSphere(rb.position, 0.69f);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Ground")
            {
                // Goes through the game manager's active player manager rather than calling this
                // instance directly.
                GameManager.Current.activePlayerManager.ChangeDirection();
            }
            else if (hitCollider.gameObject.tag == "dock")
            {
                playerStatus = PlayerStatus.Docking;
                // The Hoop component sits on the dock collider's parent. Parenting the ball to the
                // hoop makes it follow that hoop.
                activeHoop = hitCollider.gameObject.transform.parent.gameObject.GetComponent<Hoop>();
                activeHoop.isPlayerDocking = true;
                this.transform.parent = activeHoop.transform;

                #region Score And UI
                // Docking on the hoop named "hoop0" gives no score, no floating text and no new
                // hoop.
                if (hitCollider.gameObject.transform.parent.name != "hoop0")
                {
                    // Spawns floating text 1.3 units above the dock. TextMeshScript fades it out
                    // over fadeTime seconds.
                    TextMeshScript tms = (Instantiate(gemCountTextMeshPrefab, hitCollider.gameObject.transform.position + new Vector3(0, 1.3f, 0), Quaternion.identity)).GetComponent<TextMeshScript>();
                    tms.textMeshComponent.characterSize = 0.35f;
                    tms.fadeTime = 1;
                    if (isBounceFromWall)
                    {
                        GameManager.Current.Score += 2;
                        tms.textMeshComponent.text = "+2";
                    }
                    else
                    {
                        GameManager.Current.Score += 1;
                        tms.textMeshComponent.text = "+1";
                    }
                    GameManager.Current.soundManager.Play_Sound("correctHit", 0.25f);
                    // Each scored dock asks the level manager to add another hoop.
                    GameManager.Current.levelManager.AddHoopToLevel(Vector3.zero);
                }
                #endregion
                isBounceFromWall = false;
            }
            else if (hitCollider.gameObject.tag == "Obstacle")
            {
                GameManager.Current.GameOver(true);
            }
        }
    }

    private void JumpUp()
    {
        // The flag is cleared first, so one request gives one jump.
        isJumpUp = false;
        StartCoroutine(Blink(0.175f));
        rb.velocity = Vector3.zero;
        rb.AddForce(0, +jumpPower, 0, ForceMode.Impulse);
        GameManager.Current.soundManager.Play_Sound("jump", 0.225f);
    }

    public IEnumerator Blink(float seconds)
    {
        // The eyes blink only if they are currently open. They switch to the character texture and
        // are reopened after the delay only if play is still true.
        if (GameManager.Current.costumeManager.eyesMat.mainTexture == GameManager.Current.costumeManager.eyesOpenTex)
        {
            GameManager.Current.costumeManager.eyesMat.mainTexture = GameManager.Current.costumeManager.charMat.mainTexture;
            yield return new WaitForSeconds(seconds);
            if (GameManager.Current.play)
                GameManager.Current.costumeManager.eyesMat.mainTexture = GameManager.Current.costumeManager.eyesOpenTex;
        }
    }

    public void HidePlayer(bool isHide)
    {
        isPlayerVisible = !isHide;
        bodyObject.SetActive(!isHide);
        eyeObject.SetActive(!isHide);
        kaşObject.SetActive(!isHide);
        costumesObject.SetActive(!isHide);
    }

    public void KillPlayer()
    {
        // Freezes the ball in place as a kinematic body. FixedUpdate's ElectroBuggy branch then
        // jitters it around lastLivePos.
        playerStatus = PlayerStatus.ElectroBuggy;
        GameManager.Current.costumeManager.ShockPlayer(this);
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
        rb.useGravity = false;
        if (GameManager.Current.IsVibrate)
        {
            Handheld.Vibrate();
            Debug.Log("Bzzz!");
        }
    }

    public void ChangeDirection()
    {
        rb.angularVelocity = Vector3.zero;
        // x velocity is flipped only when the ball moves away from the centre line x = 0. At x = 3
        // with vx = 2 it becomes -2; with vx = -2 it is already heading back and is left alone, so
        // overlaps in the next steps do not flip it again.
        if ((rb.position.x > 0 && rb.velocity.x >= 0) || rb.position.x < 0 && rb.velocity.x <= 0)
        {
            rb.velocity = new Vector3(-rb.velocity.x, rb.velocity.y, rb.velocity.z);
            isBounceFromWall = true;
        }
    }
}
