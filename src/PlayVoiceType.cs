/// <summary>
/// The prompts PlayVoices speaks in the play room and the mini-games.
/// </summary>
public enum PlayVoiceType { Start, PointToys, PointMiniGames, Ready, PickOther, PickToy, PickGame, GoodJob }
