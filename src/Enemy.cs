/*
 * Moves a hazard in one of three ways while GameManager.Current.play is true: around a circle
 * centred on its start, in a loop through waypoints given relative to its parent, or along x at a
 * fixed speed with an optional jump to the mirrored x. Start converts the waypoints, places the
 * body and draws the path on the movementLine child, and FixedUpdate moves the Rigidbody and spins
 * the armor child. If laserBuddy is set, Update stretches the laser child between the two enemies
 * and blinks it on a timer driven by lifeTime.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    Rigidbody mainRb;
    Rigidbody armorRb;

    Vector3 startPosition;

    public float circularMoveSpeed = 2.0f;
    public float radius;
    public float startAngleInDegree; // doesn't do anything if radius is zero
    private float angle;
    public float moveDirectionFlag = 1;

    public float moveSpeedOverrided;
    public bool isSmoothMovement;
    public bool ismovementLineActive = true;
    public float teleportFromX; // both negative and positive number of x value which doesn't matter, just teleports back physics object (Enemy) enemy to its place.

    public List<Vector3> waypointList = new List<Vector3>();
    public float moveDuration = 1.00f;
    private Vector3 targetWaypoint;
    private Vector3 currentWaypoint;
    private float lerpMoveSpeed;
    private float lerpRatio;

    public Enemy laserBuddy;
    public Material laserMat;
    public Material laserClosedMat;
    private LineRenderer laserLine;
    private CapsuleCollider laserCollider;
    private float laserWidth = 0.15f;
    public float laserInterval;
    public float laserStartDelay;
    /// <summary>
    /// Seconds of play time; it grows only in FixedUpdate while play is true, so laser timing
    /// pauses with the game.
    /// </summary>
    private float lifeTime;

    private LineRenderer movementLine;

    void Start()
    {
        // Only positive angles are applied; 90 becomes about 1.5708 radians.
        if (startAngleInDegree > 0) angle = startAngleInDegree * (3.1415926f / 180.0f);

        startPosition = transform.position;
        // Waypoints become world positions by adding the parent's position, then the start is
        // appended last. With waypoints A and B the loop runs start to A, A to B, B to start, and
        // so on. An empty list becomes just the start, which turns waypoint movement off.
        RecalculateWaypointsRelativeToWorld();
        waypointList.Add(startPosition);
        currentWaypoint = waypointList.Last();
        targetWaypoint = waypointList[0];

        // The share of one leg covered per physics step: 0.02 / 1 gives 50 steps per leg.
        lerpMoveSpeed = Time.fixedDeltaTime / moveDuration;

        mainRb = gameObject.GetComponent<Rigidbody>();
        armorRb = transform.Find("armor").gameObject.GetComponent<Rigidbody>();

        if (radius > 0)
        {
            // Sine drives x and cosine drives y, so angle 0 sits directly above the start on a
            // circle in the x–y plane.
            mainRb.MovePosition(new Vector3(startPosition.x + Mathf.Sin(angle) * radius, startPosition.y + Mathf.Cos(angle) * radius, startPosition.z));
        }

        laserLine = transform.Find("laser").GetComponent<LineRenderer>();
        laserCollider = transform.Find("laser").GetComponent<CapsuleCollider>();
        laserLine.SetWidth(laserWidth, laserWidth);

        if (laserBuddy != null)
        {
            laserLine.enabled = true;
            laserCollider.enabled = true;
            // Dividing by the x scale keeps the world radius at 0.02. Direction 2 lines the
            // capsule up with its local z axis, which UpdateLaser aims along the line between the
            // pair.
            laserCollider.radius = 0.02f / transform.localScale.x;
            laserCollider.center = new Vector3(0, 0, 0);
            laserCollider.direction = 2;
        }

        movementLine = transform.Find("movementLine").GetComponent<LineRenderer>();
        movementLine.SetWidth(0.15f, 0.15f);
        movementLine.gameObject.SetActive(true);

        if (radius > 0) //etrafinda donuyor cunku hareketli enemylerde aci varsa, varsayilan olarak bunun disindaki yol cizgisini kapat
        {
            // 40 segments give 41 vertices, and the last one repeats the first to close the ring.
            int segments = 40;
            movementLine.SetVertexCount(segments + 1);
            DrawCircle(movementLine, segments, radius, transform.position);
        }
        else if (waypointList.Count > 1)
        {
            if (waypointList.Count > 2)
            {
                // With three or more points the copy repeats the first point to close the loop
                // before the extra vertices are added; two points are drawn as a single segment.
                List<Vector3> temp = new List<Vector3>(from x in waypointList
                                                       select x);
                temp.Add(temp[0]);
                Vector3[] fixedPos = GetLineRendererFixedPositions(temp.ToArray());
                movementLine.SetVertexCount(fixedPos.Count());
                movementLine.SetPositions(fixedPos.ToArray());
            }
            else
            {
                movementLine.SetVertexCount(waypointList.Count);
                movementLine.SetPositions(waypointList.ToArray());

            }
        }
        else movementLine.gameObject.SetActive(false);

        if (ismovementLineActive == false) movementLine.gameObject.SetActive(false);

        // Until the delay passes, UpdateLaser does not switch the laser, so it stays off until
        // then.
        if (laserStartDelay > 0) SwitchLaser(false);
    }

    private Vector3[] GetLineRendererFixedPositions(Vector3[] original)
    {
        // Each original point lands at index 3k, with one vertex just after it and one just before
        // the next, each 0.0001 of the segment away; a closed loop of 4 points gives 10 vertices.
        Vector3[] returnArr = new Vector3[(original.Length * 3) - 2];

        for (int i = 0; i < returnArr.Length; i++)
        {
            if (i % 3 == 0) returnArr[i] = original[i / 3];
            else if (i % 3 == 1) returnArr[i] = Vector3.Lerp(original[(i - 1) / 3], original[(i + 2) / 3], 0.0001f);
            else if (i % 3 == 2) returnArr[i] = Vector3.Lerp(original[(i + 1) / 3], original[(i - 2) / 3], 0.0001f);
        }

        return returnArr;
    }

    void FixedUpdate()
    {
        if (GameManager.Current.play)
        {
            lifeTime += Time.fixedDeltaTime;

            if (radius > 0)
            {
                angle += circularMoveSpeed * Time.fixedDeltaTime * moveDirectionFlag;
                mainRb.MovePosition(new Vector3(startPosition.x + Mathf.Sin(angle) * radius, startPosition.y + Mathf.Cos(angle) * radius, startPosition.z));
            }

            if (waypointList.Count > 1)
            {
                // Vector3.Lerp clamps its ratio, so a small overshoot past 1 on the last step
                // still ends on the target.
                lerpRatio += lerpMoveSpeed;

                if (isSmoothMovement == true) mainRb.MovePosition(Vector3.Lerp(currentWaypoint, targetWaypoint, Mathf.SmoothStep(0.0f, 1.0f, lerpRatio)));
                else mainRb.MovePosition(Vector3.Lerp(currentWaypoint, targetWaypoint, lerpRatio));

                if (lerpRatio >= 1)
                {
                    // The next target is found by position, so with duplicate waypoints the first
                    // match is used; past the end the index wraps to 0.
                    var index = waypointList.FindIndex(i => i == targetWaypoint) + 1;
                    if (index == waypointList.Count) index = 0;

                    currentWaypoint = targetWaypoint;
                    targetWaypoint = waypointList[index];
                    lerpRatio = 0;
                }
            }
            else if (moveSpeedOverrided != 0) // suan icin yagumlanan kutu ve hareketli ekranlar buna giriyor suanlik!
            {
                mainRb.MovePosition(mainRb.position + new Vector3(moveSpeedOverrided, 0, 0) * Time.fixedDeltaTime);

                // For example, speed 2 with teleportFromX 10 moves right until x reaches 10, then
                // jumps to -10; a buddy at x 12 keeps its 2-unit offset and goes to -8.
                if (teleportFromX != 0)
                {
                    //ekranların girdigi yer
                    if (moveSpeedOverrided > 0 && mainRb.position.x >= teleportFromX ||
                        moveSpeedOverrided < 0 && mainRb.position.x <= teleportFromX)
                    {
                        if (laserBuddy != null)
                        {
                            var diffBtwEnemies = laserBuddy.mainRb.position.x - mainRb.position.x;
                            laserBuddy.mainRb.MovePosition(new Vector3(mainRb.position.x * -1 + diffBtwEnemies, laserBuddy.mainRb.position.y, laserBuddy.mainRb.position.z));
                        }

                        mainRb.MovePosition(new Vector3(mainRb.position.x * -1, mainRb.position.y, mainRb.position.z));
                    }
                }
            }

            var armorTorque = Quaternion.Euler(new Vector3(0, 60, 0) * Time.fixedDeltaTime);
            // Spins the armor 60 degrees per second about y through its transform.
            armorRb.transform.Rotate(0, 60 * Time.fixedDeltaTime, 0);
        }
    }

    void Update()
    {
        if (laserBuddy != null)
        {
            UpdateLaser();
        }
    }

    private void RecalculateWaypointsRelativeToWorld()
    {
        for (int i = 0; i < waypointList.Count; i++)
        {
            waypointList[i] += transform.parent.transform.position;
        }
    }

    public void UpdateLaser()
    {
        laserLine.SetPosition(0, transform.position - new Vector3(0, 0, 0.6f));
        laserLine.SetPosition(1, laserBuddy.transform.position - new Vector3(0, 0, 0.6f));
        // The collider sits at the midpoint and looks at this enemy so its z axis follows the
        // line. Its height is divided by the x scale, so a buddy 4 units away with scale 2 gives
        // height 2.
        laserCollider.transform.position = transform.position + (laserBuddy.transform.position - transform.position) / 2.0f;
        laserCollider.transform.LookAt(transform.position);
        laserCollider.height = (laserBuddy.transform.position - transform.position).magnitude / transform.localScale.x;

        if (GameManager.Current.play == true)
        {
            if (lifeTime > laserStartDelay)
            {
                if (laserInterval > 0)
                {
                    // After the delay the laser alternates in windows of laserInterval: with delay
                    // 1 and interval 0.5, lifeTime 1.2 is on, 1.6 is off and 2.1 is on. An
                    // interval of 0 or less keeps it on.
                    if ((int)((lifeTime - laserStartDelay) / laserInterval) % 2 == 0) SwitchLaser(true);
                    else SwitchLaser(false);
                }
                else
                {
                    SwitchLaser(true);
                }
            }
        }
    }

    private void SwitchLaser(bool open)
    {
        if (open == true)
        {
            laserLine.SetWidth(laserWidth, laserWidth);
            laserCollider.enabled = true;
            // If laserMat is unassigned, the line keeps its current material.
            if (laserMat != null) laserLine.material = laserMat;
        }
        else
        {
            // The off state draws the line at 85% width with the collider disabled.
            laserLine.SetWidth(laserWidth * 0.85f, laserWidth * 0.85f);
            laserCollider.enabled = false;
            laserLine.material = laserClosedMat;
        }
    }

    private void DrawCircle(LineRenderer renderer, int segments, float radius, Vector3 center)
    {
        float z = 0;
        float x;
        float y;
        float angle = 0f;

        // Steps 360/segments degrees with the same sine-for-x, cosine-for-y layout as the orbit,
        // so the drawn ring matches the path; the vertex count must already be segments + 1.
        for (int i = 0; i < (segments + 1); i++)
        {
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * radius;
            y = Mathf.Cos(Mathf.Deg2Rad * angle) * radius;

            renderer.SetPosition(i, center + new Vector3(x, y, z));
            angle += (360f / segments);
        }
    }
}
