// Stand-in for Unity's ParticleSystem (UnityEngine): emits nothing; plays from the start when playOnAwake, Play/Stop switch isPlaying.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float emissionRate = 10f, startSpeed = 5f, gravityModifier;
        public bool playOnAwake = true;
        int state = -1;

        public bool isPlaying { get { return state < 0 ? playOnAwake : state == 1; } }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { state = 1; }
        public void Stop() { state = 0; }
    }
}
