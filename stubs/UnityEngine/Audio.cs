// Stand-in for Unity's engine (not the real engine): AudioSource and AudioClip (silent; remembers what it plays).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        internal override void AfterClone()
        {
            isPlaying = false;
        }
    }
}
