/// <summary>
/// Enumerates path completion results, logging verbosity levels and lifecycle stages from creation
/// to return.
/// </summary>
public enum PathCompleteState {
	NotCalculated,
	Error,
	Complete,
	Partial
}

public enum PathLog {
	None,
	Normal,
	Heavy,
	InGame,
	OnlyErrors
}

public enum PathState {
	Created,
	PathQueue,
	Processing,
	ReturnQueue,
	Returned
}
