/// <summary>
/// The baby's poses in the bath and in bed (BabyBathBehaviour, BabyBedBehaviour).
/// </summary>
public enum BathEmotion { Idel, Hot, Cold, Happy, NoNo }
