// Stand-in for the engine's timeline player (UnityEngine.Playables): holds its play state; plays nothing.
namespace UnityEngine.Playables
{
	public enum PlayState { Paused, Playing }

	public class PlayableDirector : Behaviour
	{
		public PlayState state { get; private set; }
		public void Play() { state = PlayState.Playing; }
	}
}
