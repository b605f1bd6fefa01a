// Stand-in for UnityEngine's audio (AudioClip, AudioSource, AudioListener): not Unity. Nothing is
// heard; a playing source advances timeSamples with the frames and stops at the clip's end.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public int timeSamples;
        bool paused;
        public bool isPlaying { get; private set; }

        // After Pause, Play goes on from where it stopped.
        public void Play()
        {
            if (!paused) timeSamples = 0;
            paused = false;
            isPlaying = clip != null;
        }

        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void Stop() { paused = isPlaying = false; timeSamples = 0; }

        internal void Advance(float seconds)
        {
            if (!isPlaying) return;
            timeSamples += (int)(seconds * clip.frequency);
            if (timeSamples >= clip.samples) Stop();
        }
    }

    public class AudioListener : Behaviour { }
}
