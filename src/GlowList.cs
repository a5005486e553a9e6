/// <summary>
/// The bath's glows; GlowController finds the child named as the member.
/// </summary>
public enum GlowList { HotTap, ColdTap, BubbleBottle, SoapBottle, SampooBottle, Sponge, Shower, Towel }
