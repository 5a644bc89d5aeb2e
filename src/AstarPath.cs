/// <summary>
/// Declares enums for graph debug display modes, graph update threading choices and thread counts,
/// where the negative counts mean automatic.
/// </summary>
public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags
}

public enum GraphUpdateThreading {
	UnityThread,
	SeparateThread,
	SeparateAndUnityInit
}

public enum ThreadCount {
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2,
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8
}
