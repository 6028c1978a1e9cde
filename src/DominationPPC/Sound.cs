using System.IO;
using System.Media;

namespace DominationPPC
{
	/// <summary>
	/// One WAV sound, kept in memory and played without blocking.
	/// </summary>
	public class Sound
	{
		private readonly byte[] soundBytes;

		public Sound(Stream stream)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				soundBytes = memoryStream.ToArray();
			}
		}

		public void Play()
		{
			new SoundPlayer(new MemoryStream(soundBytes)).Play();
		}
	}
}
