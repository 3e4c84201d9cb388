// Stand-in for Unity's ParticleSystem (engine stub): keeps whether it is playing; no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool controlled, playing;
        float startTime;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;

        // Before any Play or Stop, a play-on-awake system plays while its object is active. A system that
        // doesn't loop stops by itself after its duration (game time).
        public bool isPlaying
        {
            get
            {
                if (!controlled) return playOnAwake && loop && gameObject.activeInHierarchy;
                return playing && (loop || Time.time < startTime + duration);
            }
        }

        public void Play(bool withChildren = true) { controlled = playing = true; startTime = Time.time; }
        public void Stop(bool withChildren = true) { controlled = true; playing = false; }
        public void Clear(bool withChildren = true) { }
    }
}
