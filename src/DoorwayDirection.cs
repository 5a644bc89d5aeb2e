/// <summary>
/// Enumerates doorway compass directions or custom placement, and whether a doorway is entrance,
/// exit or both.
/// </summary>
public enum DoorwayDirection { north, west, east, south, custom }

public enum DoorwayType { both, entrance, exit }
