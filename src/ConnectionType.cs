/// <summary>
/// Distinguishes a plain connection from a node modification.
/// </summary>
public enum ConnectionType { Connection, ModifyNode }
