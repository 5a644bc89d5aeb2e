/// <summary>Type of heuristic to use when calculating H-score</summary>
public enum Heuristic {
	/// <summary>
	/// None is last, so the default value is Manhattan.
	/// </summary>
	Manhattan,
	DiagonalManhattan,
	Euclidean,
	None
}
