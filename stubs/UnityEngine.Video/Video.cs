// Stand-in for the engine's video player (UnityEngine.Video): holds its play state; shows nothing.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
