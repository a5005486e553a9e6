/// <summary>
/// What the big pointer points at (BigPointBehaviour).
/// </summary>
public enum PointTo { Nothing, Mini, Toy, BubbleBottle, SoapBottle, SampooBottle, Sponge, Shower, Bear, Blanket }
