/*
 * Base for table rows: RefManager calls GetFirstKeyName and LoadByLine on each row, and LoadByLine
 * reads columns through the protected getters. These go through GetString, so a missing or empty
 * column gives the default text before any parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One table row. RefManager hands LoadByLine the row as column name to text; a missing or empty
/// column gives the default, and a value that does not parse is logged with its line.
/// </summary>
public abstract class RefBase
{
    public abstract string GetFirstKeyName();

    public abstract void LoadByLine(Dictionary<string, string> _value, int _line);

    /// <summary>
    /// RefManager uses this for the cache key. Unlike the protected getters it has no default, so a
    /// missing key column throws KeyNotFoundException and bad text throws FormatException.
    /// </summary>
    public static int GetInt(ref Dictionary<string, string> _value, string key)
    {
        return int.Parse(_value[key], CultureInfo.InvariantCulture);
    }

    protected int GetInt(Dictionary<string, string> _value, string key, string defaultValue, int _line)
    {
        // The value is parsed as a double and truncated toward zero, so "2.9" gives 2 and "1e3"
        // gives 1000.
        return (int)GetDouble(_value, key, defaultValue, _line);
    }

    protected float GetFloat(Dictionary<string, string> _value, string key, string defaultValue, int _line)
    {
        return (float)GetDouble(_value, key, defaultValue, _line);
    }

    protected double GetDouble(Dictionary<string, string> _value, string key, string defaultValue, int _line)
    {
        string text = GetString(_value, key, defaultValue, _line);
        double result;
        // An empty default arrives here as empty text: it fails to parse and gives 0 with no log.
        if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) && text != string.Empty)
        {
            Debug.LogError(GetType().Name + " line " + _line + ": bad number " + key + "=" + text);
        }
        return result;
    }

    protected T GetEnum<T>(Dictionary<string, string> _value, string key, string defaultValue, int _line) where T : struct
    {
        string text = GetString(_value, key, defaultValue, _line);
        T result;
        if (!Enum.TryParse(text, out result))
        {
            Debug.LogError(GetType().Name + " line " + _line + ": bad " + typeof(T).Name + " " + key + "=" + text);
        }
        return result;
    }

    protected string GetString(Dictionary<string, string> _value, string key, string defaultValue, int _line)
    {
        string text;
        if (!_value.TryGetValue(key, out text) || text == string.Empty)
        {
            return defaultValue;
        }
        return text;
    }
}
