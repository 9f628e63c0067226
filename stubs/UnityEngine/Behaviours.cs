// Stand-in for Unity's UnityEngine.Camera, CanvasGroup and AudioSource (nothing is rendered or heard).
namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
