/*
 * Drives one cylinder through three states. While incoming, it slides diagonally in the x–z plane
 * and reverses whenever x passes the tower manager's spawnMargin on either side. While fading, it
 * rises, widens and loses alpha until it is hidden. Once invisible, it destroys itself only if
 * isSuicidal is set. The only state change made here is from Fading to Invisible, and all motion
 * is applied per physics step.
 */
using UnityEngine;

public class Cylinder : MonoBehaviour
{
    public CylSide spawnSide;
    public CylStatus status;
    public CylSide moveDirection;    
    public Vector3 dockedCylPos;
    private MeshRenderer meshRenderer;
    public float moveSpeed = 13;   
    public bool isSuicidal;

    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();      
    }

    void FixedUpdate()
    {
        if (status == CylStatus.IncomingCylinder)
        {
            //Sol dombeden gelen silindirse.
            if (spawnSide == CylSide.Left)
            {
                //Sola dogru gidiyor.
                if (moveDirection == CylSide.Left)
                {
                    //move the cylinder
                    transform.position -= new Vector3(moveSpeed * Time.fixedDeltaTime, 0, moveSpeed * Time.fixedDeltaTime);

                    //check if it needs to change direction
                    if (transform.position.x <= GameManager.Current.towerManager.spawnMargin * -1)
                    {
                        moveDirection = CylSide.Right;
                    }
                }
                //Saga dogru gidiyor.
                else
                {
                    //move the cylinder
                    transform.position += new Vector3(moveSpeed * Time.fixedDeltaTime, 0, moveSpeed * Time.fixedDeltaTime);

                    //check if it needs to change direction
                    if (transform.position.x >= GameManager.Current.towerManager.spawnMargin * 1)
                    {
                        moveDirection = CylSide.Left;
                    }
                }
            }
            //Sag domeden gelen silindirse
            else
            {
                //Sola dogru gidiyor.
                if (moveDirection == CylSide.Left)
                {
                    //move the cylinder
                    transform.position += new Vector3(-moveSpeed * Time.fixedDeltaTime, 0, moveSpeed * Time.fixedDeltaTime);

                    //check if it needs to change direction
                    if (transform.position.x <= GameManager.Current.towerManager.spawnMargin * -1)
                    {
                        moveDirection = CylSide.Right;
                    }
                }
                //Saga dogru gidiyor.
                else
                {
                    //move the cylinder
                    transform.position += new Vector3(moveSpeed * Time.fixedDeltaTime, 0, -moveSpeed * Time.fixedDeltaTime);

                    //check if it needs to change direction
                    if (transform.position.x >= GameManager.Current.towerManager.spawnMargin * 1)
                    {
                        moveDirection = CylSide.Left;
                    }
                }
            }
        }
        else if (status == CylStatus.Fading) 
        {
            //Silindir solarak kaybolacak.
            transform.position -= Vector3.down*Time.fixedDeltaTime * 2;
            // Adds 1 to the x and z scale on every physics step, whatever the step length.
            transform.localScale += new Vector3(1, 0, 1);
            // Accessing material gives this renderer its own instance, so the fade affects only
            // this cylinder.
            var topColor = meshRenderer.material.GetColor("_TopColor");
            var bottomColor = meshRenderer.material.GetColor("_BottomColor");

            // Alpha drops by 2 per second: from 1 it reaches 0 after 0.5 s, which is 25 steps at
            // 0.02 s.
            topColor.a -= 2 * Time.fixedDeltaTime;
            bottomColor.a -= 2*Time.fixedDeltaTime;

            meshRenderer.material.SetColor("_TopColor",topColor);
            meshRenderer.material.SetColor("_BottomColor", bottomColor);

            // Only the top alpha decides the switch; both alphas fall at the same rate.
            if (topColor.a <= 0)
            {
                status = CylStatus.Invisible;
                meshRenderer.enabled = false;
            }
        }
        else if (status == CylStatus.Invisible)
        {
            if (isSuicidal) Destroy(gameObject);
        }

    }

}
