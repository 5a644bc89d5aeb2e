// Stand-in for PlayMaker's ActionHelpers: the helpers the game's actions call.
namespace HutongGames.PlayMaker
{
	public static class ActionHelpers
	{
		// The engine's raycast layers when no mask is given: all but Ignore Raycast (layer 2).
		const int DefaultRaycastLayers = ~(1 << 2);

		// A mask of the listed layers (or of all other layers when inverted); a mask that picks
		// no layer, as an empty list gives, casts against the default raycast layers.
		public static int LayerArrayToLayerMask(FsmInt[] layers, bool invert)
		{
			int mask = 0;
			foreach (FsmInt layer in layers) {
				mask |= 1 << layer.Value;
			}
			if (invert) {
				mask = ~mask;
			}
			return mask == 0 ? DefaultRaycastLayers : mask;
		}
	}
}
