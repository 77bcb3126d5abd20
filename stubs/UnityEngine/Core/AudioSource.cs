// Stands in for Unity's UnityEngine.AudioSource: remembers the clip and whether it plays; no sound.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() => isPlaying = false;
    }
}
