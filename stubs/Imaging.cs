// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Imaging), written from the game's calls, not Sony's code.
using System.IO;

namespace Sce.PlayStation.Core.Imaging
{
	public enum FontStyle
	{
		Regular
	}

	public class Font
	{
		internal int Size { get; private set; }

		public Font(string filename, int size, FontStyle style)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Font file not found: " + filename, filename);
			Size = size;
		}
	}
}
