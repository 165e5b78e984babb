using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC;
using DimensionC.Support;
using DimensionC.World;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	[CollectionDefinition("game")]
	public class GameCollection : ICollectionFixture<Boot>
	{
	}

	/// <summary>
	/// Boots the real program once, with empty storage, to the main menu; every test shares it.
	/// </summary>
	public class Boot
	{
		public string Output { get; private set; }

		public Boot()
		{
			Game.ClearDocuments();
			Output = Game.Run("wait 450\nshow\n", () => AppMain.Main(new string[0]));
		}
	}

	/// <summary>
	/// Drives the booted program the way a player does: a script of input lines, from a scene.
	/// </summary>
	public static class Game
	{
		public const string SAVE = "/Documents/gameSave.xml";
		public const string USER_LEVELS = "/Documents/UserLevels/";

		public static void ClearDocuments()
		{
			if (File.Exists(SAVE))
				File.Delete(SAVE);
			if (Directory.Exists(USER_LEVELS))
				Directory.Delete(USER_LEVELS, true);
		}

		public static string Run(string script, Action start)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			Console.SetIn(new StringReader(script));
			try
			{
				start();
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>Plays the lines from the main menu, as the splash screen hands on to it.</summary>
		public static string Play(params string[] lines)
		{
			return Run(string.Join("\n", lines) + "\n", () => Director.Instance.RunWithScene(new MainMenuWorld()));
		}

		/// <summary>Starts the program anew in its own process, with the same storage, and plays the script.</summary>
		public static string NewStart(string script)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(AppMain).Assembly.Location + "\"");
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			using (Process game = Process.Start(start))
			{
				game.StandardInput.Write(script);
				game.StandardInput.Close();
				string output = game.StandardOutput.ReadToEnd();
				game.WaitForExit();
				Assert.Equal(0, game.ExitCode);
				return output;
			}
		}

		/// <summary>A fresh game: no save file, no user level, level 1 unlocked.</summary>
		public static void NewGame()
		{
			Global.DeleteSaveGame();
		}

		public static Scene Scene
		{
			get { return Director.Instance.CurrentScene; }
		}

		public static IEnumerable<Node> Nodes(Node root = null)
		{
			foreach (Node child in (root ?? Scene).Children)
			{
				yield return child;
				foreach (Node n in Nodes(child))
					yield return n;
			}
		}

		public static T Find<T>() where T : Node
		{
			return Nodes().OfType<T>().First();
		}

		/// <summary>The texts of the labels that show: visible, and not faded out.</summary>
		public static List<string> Labels()
		{
			return Nodes().OfType<Label>().Where(l => l.Color.A > 0 && Shown(l)).Select(l => l.Text).ToList();
		}

		private static bool Shown(Node node)
		{
			for (; node != null; node = node.Parent)
			{
				if (!node.Visible)
					return false;
			}
			return true;
		}

		public static List<string> Scenes(string output)
		{
			return output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Substring(7).Trim()).ToList();
		}
	}
}
