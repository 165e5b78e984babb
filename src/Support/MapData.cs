/*
 * Serializable plain data for a level: tile and object lists, each entry a type and a grid
 * position, plus the player start, the level size and the starting color. The parameterless
 * constructors give defaults, so instances can be built empty and then filled: WhiteTile or
 * EndCoin at (0,0), a Red start, empty lists, and LevelSize left at its default. GetErrors checks
 * a LevelData and returns the messages it finds joined together, or an empty string when none
 * apply.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Entity.GameObject;

namespace DimensionC.Support {
	/// <summary>
	/// Tile data reading in between the level editor and levels
	/// </summary>
	[Serializable]
	public class TileData {
		public TileType Type { get; set; }
		public Vector2i Position { get; set; } 
				
		public TileData() {
			this.Type = TileType.WhiteTile;
			Position = new Vector2i();
		}

		public TileData(TileType type, Vector2i position) {
			this.Type = type;
			this.Position = position;
		}
	}

	/// <summary>
	/// Object data reading in between the level editor and levels
	/// </summary>
	[Serializable]
	public class ObjectData {
		public ObjectType Type { get; set; }
		public Vector2i Position { get; set; }

		public ObjectData() {
			this.Type = ObjectType.EndCoin;
			Position = new Vector2i();
		}

		public ObjectData(ObjectType type, Vector2i position) {
			this.Type = type;
			this.Position = position;
		}
	}

	/// <summary>
	/// Level data reading in between the level editor and levels
	/// </summary>
	[Serializable]
	public class LevelData {
		public Vector2i PlayerPosition { get; set; }
		public Vector2i LevelSize { get; set; }
		public GameColor StartingColor { get; set; }
		public List<TileData> Tiles { get; set; }
		public List<ObjectData> Objects { get; set; }

		public LevelData() {
			this.PlayerPosition = new Vector2i();
			this.StartingColor = GameColor.Red;
			this.Tiles = new List<TileData>();
			this.Objects = new List<ObjectData>();
		}

		public LevelData(Vector2i playerPosition, Vector2i levelSize, GameColor startingColor) {
			this.PlayerPosition = playerPosition;
			this.StartingColor = startingColor;
			this.LevelSize = levelSize;
			this.Tiles = new List<TileData>();
			this.Objects = new List<ObjectData>();
		}

		public string GetErrors() {
			string error = "";
			// A coordinate of -1 on either axis marks the player as not placed.
			if (this.PlayerPosition.X == -1 || this.PlayerPosition.Y == -1) {
				error += "Player must exisit in the level\n";
			}

			// Stays true, and triggers the seed message at the end, until an EndCoin object is
			// found.
			bool coinExist = true;

			for (int i = 0; i < this.Tiles.Count; i++) {
				if (this.PlayerPosition.X == this.Tiles[i].Position.X && this.PlayerPosition.Y == this.Tiles[i].Position.Y) {
					// Only the tile at the player's start position is tested, against the
					// tile-type and starting-color pairs listed here.
					if ((this.Tiles[i].Type == TileType.RedTile && this.StartingColor == GameColor.Red)  ||
						(this.Tiles[i].Type == TileType.BlueTile && this.StartingColor == GameColor.Blue) ||
						(this.Tiles[i].Type == TileType.DestRedTile && this.StartingColor == GameColor.Red)  ||
						(this.Tiles[i].Type == TileType.DestBlueTile && this.StartingColor == GameColor.Blue) ||
						(this.Tiles[i].Type == TileType.FixedRedTile && this.StartingColor == GameColor.Red)  ||
						(this.Tiles[i].Type == TileType.FixedBlueTile && this.StartingColor == GameColor.Blue)){
						error += "Player can't be on tile with different color\n";
					}
				}

				// Runs once per tile; with an empty Tiles list it never runs, so the seed message
				// is added.
				for (int j = 0; j < this.Objects.Count; j++) {
					if (this.Objects[j].Type == ObjectType.EndCoin) {
						coinExist = false;
					}
				}
			}

			if (coinExist) {
				error += "There must be one seed";
			}

			// Each message ends with a newline except the seed message, which is always the last
			// one when present.
			return error;
		}
	}
}
