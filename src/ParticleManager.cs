/*
 * Spawns copies of particle prefabs looked up by field name through reflection. Each copy is
 * placed either under a parent or in world space, started if needed, and scheduled for
 * destruction.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{

    public ParticleSystem useItemParticle;
    public ParticleSystem itemFulfilledParticle;
    public ParticleSystem appleCollectParticle;
    public ParticleSystem giftCollectParticle;

    /// <summary>
    /// Shorthand that places the effect at local z -1 under the parent, at unit scale.
    /// </summary>
    public void CreateParticle(GameObject goParent, string particleName)
    {
        CreateParticle(goParent, particleName, new Vector3(0, 0, -1), new Vector3(1, 1, 1));
    }

    public void CreateParticle(GameObject goParent, string particleName, Vector3 position, Vector3 scale)
    {
        // particleName must exactly match one of the four public field names, such as
        // "appleCollectParticle".
        ParticleSystem prefab = (ParticleSystem)this.GetType().GetField(particleName).GetValue(this);
        ParticleSystem er = Instantiate(prefab);
        if (er != null)
        {
            er.transform.SetParent(goParent.transform);
            er.transform.localPosition = position;
            er.transform.localScale = scale;
            er.transform.localRotation = Quaternion.EulerAngles(0, 0, 0);
            // Effects set to play on awake have already started when instantiated, so Play is
            // needed only otherwise.
            if (!er.playOnAwake)
            {
                er.Play();
            }
            // Lifetime is the system's duration plus 1.5 seconds, giving particles emitted late
            // time to finish.
            Destroy(er.gameObject, er.duration + 1.5f);
        }
    }

    //Without player
    public void CreateParticle(string particleName, Vector3 position, Vector3 scale)
    {
        // Same lookup as above, but the copy stays unparented and is positioned in world
        // coordinates.
        ParticleSystem prefab = (ParticleSystem)this.GetType().GetField(particleName).GetValue(this);
        ParticleSystem er = Instantiate(prefab);
        if (er != null)
        {
            er.transform.position = position;
            er.transform.rotation = Quaternion.EulerAngles(0, 0, 0);

            if (!er.playOnAwake)
            {
                er.Play();
            }
            Destroy(er.gameObject, er.duration + 1.5f);
        }
    }
}
