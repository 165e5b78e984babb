// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Audio), written from the game's calls, not Sony's code.
// Nothing is heard: playing prints a line, and a sound counts as playing for its WAV length in frame time.
using System;
using System.IO;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus
	{
		Stopped,
		Playing
	}

	public class Sound
	{
		internal string Name { get; private set; }
		internal double Length { get; private set; }

		public Sound(string filename)
		{
			byte[] data = File.ReadAllBytes(filename);
			int index = filename.IndexOf("/sounds/");
			Name = index >= 0 ? filename.Substring(index + "/sounds/".Length) : Path.GetFileName(filename);
			Length = WavLength(data);
		}

		// Seconds of sound in a RIFF WAV file: the data chunk's size over the byte rate.
		private static double WavLength(byte[] data)
		{
			int byteRate = 0;
			int dataSize = 0;
			for (int at = 12; at + 8 <= data.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(data, at, 4);
				int size = BitConverter.ToInt32(data, at + 4);
				if (id == "fmt " && at + 16 <= data.Length)
					byteRate = BitConverter.ToInt32(data, at + 16);
				else if (id == "data")
					dataSize = size;
				at += 8 + size + (size & 1);
			}
			return byteRate > 0 ? (double)dataSize / byteRate : 0.0;
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(this);
		}
	}

	public class SoundPlayer : IDisposable
	{
		private Sound sound;
		private double endTime = -1;

		public float Volume { get; set; }

		public SoundStatus Status
		{
			get { return Director.FrameTime < endTime ? SoundStatus.Playing : SoundStatus.Stopped; }
		}

		internal SoundPlayer(Sound sound)
		{
			this.sound = sound;
			Volume = 1f;
		}

		public void Play()
		{
			Console.WriteLine("sound: " + sound.Name);
			endTime = Director.FrameTime + sound.Length;
		}

		public void Dispose()
		{
		}
	}

	public class Bgm
	{
		internal string Name { get; private set; }

		public Bgm(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Music file not found: " + filename, filename);
			Name = Path.GetFileName(filename);
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(this);
		}
	}

	public class BgmPlayer : IDisposable
	{
		private Bgm bgm;

		public float Volume { get; set; }
		public bool Loop { get; set; }
		public double Time { get; set; }

		internal BgmPlayer(Bgm bgm)
		{
			this.bgm = bgm;
			Volume = 1f;
		}

		public void Play()
		{
			Console.WriteLine("music: " + bgm.Name);
		}

		public void Stop()
		{
		}

		public void Dispose()
		{
		}
	}
}
