/*
 * Makes a pickup gem bob up and down and spin while a game manager exists, and handles the player
 * collecting it. On a trigger contact with an object tagged Player, it credits the gem manager and
 * swaps the idle particles for the collected ones. It then hides the mesh, spawns a floating label
 * above the gem and destroys the gem after a one-second coroutine. The hidden renderer serves as
 * the collected flag, so repeat trigger events during that second do nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gem : MonoBehaviour {

    private Rigidbody rb;
    private MeshRenderer renderer;
    public ParticleSystem idleParticle;
    public ParticleSystem collectedParticle;
    public GameObject gemCountTextMeshPrefab;

    private float currentMovement;
    private float moveLength = 0.007f;
    private int direction = 1;

	void Awake () {
        rb = GetComponent<Rigidbody>();
        renderer = GetComponent<MeshRenderer>();
	}
	
	void FixedUpdate () {
        if (GameManager.Current != null)
        {
            // Each step closes a fraction deltaTime*2 of the gap to ±moveLength: at a 0.02 s step
            // that is 4%, so starting from 0 the offset rises toward 0.007 and never reaches it.
            currentMovement = Mathf.Lerp(currentMovement, moveLength * direction, Time.deltaTime * 2);
            // The 95% threshold of 0.00665 is needed because Lerp only approaches its target;
            // without it the direction would never flip.
            if (Mathf.Abs(currentMovement) > moveLength * .95f)
            {
                direction *= -1;
            }
            rb.transform.Translate(new Vector3(0, currentMovement, 0), Space.Self);
            Quaternion rotation = Quaternion.Euler(new Vector3(0, 35, 0) * Time.deltaTime); // if you don't multiply with time your rotation speed depends on the fps
            rb.MoveRotation(rb.rotation * rotation);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!renderer.enabled)
                return;

            GameManager.Current.gemManager.Gem_Collected();
            idleParticle.Stop();
            collectedParticle.Play();
            renderer.enabled = false;
            StartCoroutine(DestroyWithDelay(1f));

            GameObject gemCountTextMesh = (GameObject)Instantiate(gemCountTextMeshPrefab, transform.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
            TextMeshScript textMesh = gemCountTextMesh.GetComponent<TextMeshScript>();
            textMesh.textMeshComponent.characterSize = 0.35f;
            textMesh.textMeshComponent.text = "+10";
            textMesh.textMeshComponent.color = Helpers.rgbColor(161, 238, 84, 255);
            textMesh.fadeTime = 1f;
        }
    }

    IEnumerator DestroyWithDelay(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(this.gameObject);
    }
}
