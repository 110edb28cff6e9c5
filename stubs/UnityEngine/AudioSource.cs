// Stand-in for UnityEngine.AudioSource: records what plays (a sound that does not loop plays for 1 s of real time).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		double started = double.NegativeInfinity;
		AudioClip _clip;

		/// <summary>A blank source plays a blank clip named after its object.</summary>
		public AudioClip clip { get => _clip ??= new AudioClip { name = name }; set => _clip = value; }
		public bool loop;

		public bool isPlaying => loop ? !double.IsNegativeInfinity(started) : Time.realtime - started < 1;

		public void Play() => started = Time.realtime;
		public void Stop() => started = double.NegativeInfinity;
	}
}
