// Stands in for the Unity engine's audio: there is no sound device, so Play only marks the source playing.
namespace UnityEngine.Audio
{
    public enum AudioType
    {
        WAV
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
