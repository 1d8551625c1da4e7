using UnityEngine;
using WELTEREN;

/// <summary>
/// Shared helpers: amounts held changed in memory, money checks and spending, today's date and
/// score ranges.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Rotates the bits left by 13 and negates. 0 stays 0, so a field never set reads 0.
    /// </summary>
    public static int Encode(int value)
    {
        uint v = (uint)value;
        return -(int)((v << 13) | (v >> 19));
    }

    public static int Decode(int value)
    {
        uint v = (uint)(-value);
        return (int)((v >> 13) | (v << 19));
    }

    public static bool IsCanBuy(PriceType type, int price)
    {
        Player player = MonoSingleton<PlayerInfo>.inst.player;
        return (type == PriceType.diamond ? player.Diamond : player.Gold) >= price;
    }

    /// <summary>
    /// Goes through the Player properties so the top bar hears the new balance; callers save.
    /// </summary>
    public static void ConsumeMoney(PriceType type, int price)
    {
        Player player = MonoSingleton<PlayerInfo>.inst.player;
        if (type == PriceType.diamond)
            player.Diamond -= price;
        else
            player.Gold -= price;
    }

    public static string GetTodayDate()
    {
        return System.DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// min is inside the range and max is not, so ranges that meet end to end never overlap.
    /// </summary>
    public static bool ScoreInRange(int score, int min, int max)
    {
        return score >= min && score < max;
    }
}
