/// <summary>
/// Declares four parameterless void delegate types for fall, hit box, jump and move.
/// </summary>
public delegate void FallCallback();

public delegate void HitBoxCallback();

public delegate void JumpCallback();

public delegate void MoveCallback();
