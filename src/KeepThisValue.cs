/*
 * Static fields that hold choices and progress flags across scene loads, because they belong to
 * the class rather than to any scene object. The initial values set the book, cap, dress and room
 * used until something changes them.
 */
using UnityEngine;

public class KeepThisValue
{
    public static string BookName = "Book1";
    public static string CapImg = "cap-001";
    public static string DressImg = "Onesie-003";
    public static string WhichRoom = "Eat";

    public static bool _PlayRoomStarted;
    public static float _CurrentStatPlay;
    public static int _CurrWantIndex;
    public static bool _BathRoomStarted;
    public static string _CurrentStatBath;
    public static bool _BedRoomStarted;
    public static string _CurrentStatBed;

    public static int SelectedIndex;

    public static bool Played_Eat;
    public static bool Played_Bath;
    public static bool Played_Dress;
}
