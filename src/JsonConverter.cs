/*
 * Typed readers over a JSON object already decoded into Dictionary<string, object>. Each method
 * checks the key with the IsContainsKeyOrNullValue extension, turns the stored value into text
 * with ToString, and parses that text. It then writes the out parameter and returns whether it
 * succeeded. On failure the out value is a fixed default (empty string, 0, false or null), which
 * the response classes rely on because they store results straight into their fields.
 */
using System;
using System.Collections.Generic;
public static class JsonConverter
{
    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseString(Dictionary<string, object> dic, string key, out string result)
    {
        if (dic.IsContainsKeyOrNullValue(key))
        {
            // No format check is done, so a stored number 5 becomes the string "5".
            result = dic[key].ToString();
            return true;
        }
        // Callers that ignore the return value still get string.Empty, not null.
        result = string.Empty;
        return false;
    }

    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseLong(Dictionary<string, object> dic, string key, out long result)
    {
        // Parsing goes through text, so a number whose text is "3" parses while one whose text is
        // "3.5" does not.
        if (dic.IsContainsKeyOrNullValue(key) && long.TryParse(dic[key].ToString(), out result))
        {
            return true;
        }
        // Needed because && short-circuits: when the key check fails, long.TryParse never runs and
        // result would otherwise be unassigned.
        result = 0;
        return false;
    }
    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseNullableLong(Dictionary<string, object> dic, string key, out long? result)
    {
        if (dic.IsContainsKeyOrNullValue(key))
        {
            string value = dic[key].ToString();

            // An empty string counts as an explicit null and returns true, unlike the non-nullable
            // readers, which fail on it.
            if (string.IsNullOrEmpty(value))
            {
                result = null;
                return true;
            }
            else if (long.TryParse(value, out long intValue))
            {
                result = intValue;
                return true;
            }
        }

        result = null;
        return false;
    }

    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseInt(Dictionary<string, object> dic, string key, out int result)
    {
        // Values outside the int range fail: "3000000000" returns false with result 0.
        if (dic.IsContainsKeyOrNullValue(key) && int.TryParse(dic[key].ToString(), out result))
        {
            return true;
        }
        result = 0;
        return false;
    }
    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseNullableInt(Dictionary<string, object> dic, string key, out int? result)
    {
        if (dic.IsContainsKeyOrNullValue(key))
        {
            string value = dic[key].ToString();

            if (string.IsNullOrEmpty(value))
            {
                result = null;
                return true;
            }
            else if (int.TryParse(value, out int intValue))
            {
                result = intValue;
                return true;
            }
        }

        result = null;
        return false;
    }

    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseFloat(Dictionary<string, object> dic, string key, out float result)
    {
        // float.TryParse and double.TryParse use the current culture, so the decimal separator
        // they accept follows the device settings.
        if (dic.IsContainsKeyOrNullValue(key) && float.TryParse(dic[key].ToString(), out result))
        {
            return true;
        }
        result = 0;
        return false;
    }

    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseDouble(Dictionary<string, object> dic, string key, out double result)
    {
        if (dic.IsContainsKeyOrNullValue(key) && double.TryParse(dic[key].ToString(), out result))
        {
            return true;
        }
        result = 0;
        return false;
    }

    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseBool(Dictionary<string, object> dic, string key, out bool result)
    {
        // The value must be an integer. Only 1 gives true, and any other integer gives false but
        // still succeeds. The text "true" fails because it is not an integer.
        if (dic.IsContainsKeyOrNullValue(key) && int.TryParse(dic[key].ToString(), out int intValue))
        {
            result = intValue == 1;
            return true;
        }
        result = false;
        return false;
    }
    /// <summary>
    /// パースして代入
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <param name="result"></param>
    public static bool TryParseTime(Dictionary<string, object> dic, string key, out DateTime? result)
    {
        // DateTime.TryParse also follows the current culture when reading the date text.
        if (dic.IsContainsKeyOrNullValue(key) && DateTime.TryParse(dic[key].ToString(), out DateTime dateTimeValue))
        {
            result = dateTimeValue;
            return true;
        }
        result = null;
        return false;
    }
}
