/// <summary>
/// Enumerates entity allegiance categories and the named factions, with None first.
/// </summary>
public enum EntityType { friendly, enemy, neutral, Object }

public enum FactionList { None, NPC, Scavenger, Soldier, Spider, Grat }
