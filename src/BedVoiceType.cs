/// <summary>
/// The prompts BedVoices speaks at bedtime.
/// </summary>
public enum BedVoiceType { Start, Mobile, Teddy, TuckIn, Book, Lamp }
