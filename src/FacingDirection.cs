/// <summary>
/// Two facing directions, left and right.
/// </summary>
public enum FacingDirection { Left, Right }
