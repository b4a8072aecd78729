using System.Collections.Generic;

/// <summary>
/// A shop table row. giftType 0 is the VIP card (giftValue = its days); other types are gifts of giftValue.
/// </summary>
public class ShopItemInfo : RefBase
{
    public static Dictionary<int, ShopItemInfo> cacheMap = new Dictionary<int, ShopItemInfo>();

    public int index;

    public string icon;

    public string text;

    public int giftType;

    public int giftValue;

    public override string GetFirstKeyName()
    {
        return "Index";
    }

    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        this.index = this.GetInt(_value, "Index", "0", _line);
        this.icon = this.GetString(_value, "Icon", string.Empty, _line);
        this.text = this.GetString(_value, "Text", string.Empty, _line);
        this.giftType = this.GetInt(_value, "GiftType", "0", _line);
        this.giftValue = this.GetInt(_value, "GiftValue", "0", _line);
    }
}
