using System.Globalization;
using UnityEngine;

public static class KTools
{
    /// <summary>
    /// "RRGGBB" or "#RRGGBB[AA]" to a colour, opaque when AA is absent.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        if (hex.Length == 6)
        {
            hex += "FF";
        }
        uint value = uint.Parse(hex, NumberStyles.HexNumber);
        return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
    }
}
