/// <summary>
/// Five values with NONE first, so NONE is the zero default.
/// </summary>
public enum AdPlatform { NONE, CB, PH, HZ, UA }
