/// <summary>
/// Names two axes and a direction sign valued +1 or -1.
/// </summary>
enum AxisDirection { x, y }

enum PositiveNegative {
	positive = 1,
	negative = -1
}
