/// <summary>
/// The prompts BathVoices speaks in the bath and at tooth brushing.
/// </summary>
public enum BathVoiceType { Start, HotAndCold, Bubble, Shop, Shampoo, Wipe, Towl, Tooth, Done, Rinse }
