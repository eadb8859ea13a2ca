/// <summary>
/// Four values; NONE comes first and so is the zero default.
/// </summary>
public enum AdType { NONE, GAMEOVER, LAUNCH, MENU }
