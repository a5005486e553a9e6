/// <summary>
/// The foam and dirt states of BodyFoamControl.
/// </summary>
public enum FoamType { Head, Body, Wet, Smugged, Dart, Clean }
