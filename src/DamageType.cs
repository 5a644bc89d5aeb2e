/// <summary>
/// Enumerates where damage comes from and which kind of damage it is.
/// </summary>
public enum DamageSource { Default, Player, Enemy, Ability }

public enum DamageType { None, Sword, Magic, Fire }
