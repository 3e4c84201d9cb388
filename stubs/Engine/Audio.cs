// Stand-in for Unity's AudioSource and AudioClip (engine stub): what would be heard is printed: "[sound] clip", "[music] on|off".
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing, musicHeard;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying => playing;

        bool Audible(float vol) => vol > 0 && enabled && gameObject.activeInHierarchy;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null && Audible(volume * volumeScale)) HostLog.Write("[sound] " + clip.name);
        }

        // A looping source is music; a single play of its clip is a sound.
        public void Play()
        {
            playing = true;
            if (!loop && clip != null && Audible(volume)) HostLog.Write("[sound] " + clip.name);
            Report();
        }

        public void Stop()
        {
            playing = false;
            Report();
        }

        void Report()
        {
            bool heard = playing && loop && Audible(volume);
            if (heard == musicHeard) return;
            musicHeard = heard;
            HostLog.Write(heard ? "[music] on" : "[music] off");
        }
    }
}
