/*
 * Declares a parameterless void callback and enums for movement type, target following and target
 * kind.
 */
namespace Ai {
	public delegate void Callback();

	public enum MovementType { Ground, Ladder, Stairs }

	public enum TargetFollowType { DownwardRaycast, Exact }

	public enum TargetType { Player, Companion }
}
