/// <summary>
/// The play-room baby's reactions (SPBabyBehaviour).
/// </summary>
public enum Emotion { Happy, Sleeping, Cry, GotToy }
