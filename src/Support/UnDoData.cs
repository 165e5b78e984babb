using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

/// <summary>
/// Level-dependent structs/classes/enums
/// </summary>
namespace DimensionC.Support {
	/// <summary>
	/// undodata for each each object
	/// </summary>
	public class UnDoData {
		/// <summary>
		/// Offset the undone object is moved back by; the flags mark which colour or tile effects
		/// the undo reverses.
		/// </summary>
		public Vector2i Direction { get; set; }
		public bool FlipColor { get; set; }
		public bool ChangeColor { get; set; }
		public bool UndoTile { get; set; }
		/// <summary>
		/// A fresh record undoes nothing: zero offset and every flag off.
		/// </summary>
		public UnDoData() {
			Direction = new Vector2i();
			UndoTile = false;
			FlipColor = false;
			ChangeColor = false;
		}
	}
}
