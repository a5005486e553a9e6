/// <summary>
/// The page turns of the story book (PageControll).
/// </summary>
public enum PageMode { TurnLeft, TurnRight }
