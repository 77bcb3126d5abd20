/*
 * Static helpers for parsing strings into colors, numbers, enums and int arrays, plus formatting
 * gold amounts with unit suffixes and a few small utilities. Most parsers follow the Try pattern
 * of returning success and writing the value to an out parameter. TryParseHexToColor wraps
 * HexToColor by catching its exceptions, and TryParseStringToIntArray builds on TryParseToInt.
 */
using UnityEngine;
using System.Globalization;
using System;
using System.Collections.Generic;

public static class Util
{
    /// <summary>
    /// 문자열의 값을 Color값으로 변환함
    /// </summary>
    /// <param name="hex">"#000000", "FF0000FF","00FF00FF"" R,G,B,A, 6자 혹은 8자</param>
    public static Color HexToColor(string hex)
    {
        hex = hex.Replace("0x", "");//in case the string is formatted 0xFFFFFF
        hex = hex.Replace("#", "");//in case the string is formatted #FFFFFF
        byte a = 255;//assume fully visible unless specified in hex
        // Substring throws if fewer than 6 characters remain after stripping prefixes, and
        // byte.Parse throws on non-hex digits.
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        //Only use alpha if the string has enough characters
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
        }
        // Color32 converts implicitly to Color, mapping each 0–255 channel to 0–1.
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// 문자열의 값을 Color값으로 변환함. 여부를 반환함
    /// </summary>
    /// <param name="hex"> "#000000", "FF0000FF","00FF00FF"" R,G,B,A, 6자 혹은 8자</param>
    public static bool TryParseHexToColor(string hex, out Color color)
    {
        try
        {
            color = HexToColor(hex);
            return true;
        }
        catch (Exception)
        {
            // Any exception from HexToColor, such as a too-short string or bad digits, becomes a
            // false result with a default color.
            color = default(Color);
            return false;
        }
    }

    /// <summary>
    /// 문자열의 값을 int[]값으로 변환함
    /// </summary>
    public static bool TryParseStringToIntArray(string s, out int[] result)
    {
        string[] split = s.Split(',');

        if (split.Length > 1)
        {
            int[] convertedResults = new int[split.Length];

            for (int i = 0; i < split.Length; i++)
            {
                string indexs = split[i];
                int convertedNumber = 0;


                // An entry that fails to parse leaves its slot at 0 and still counts as success,
                // so "1,x,3" gives {1,0,3} and true.
                if (TryParseToInt(indexs, out convertedNumber))
                {
                    convertedResults[i] = convertedNumber;

                }
            }
            result = convertedResults;
            return true;
        }
        else // single
        {
            int convertedResult = 0;
            bool convert = TryParseToInt(s, out convertedResult);
            if (convert)
            {
                result = new int[]{ convertedResult };
                return true;
            }
            else
            {
                result = null;
                return false;
            }
            
        }
    }

    /// <summary>
    /// 문자열의 값을 int값으로 변환함
    /// </summary>
    public static bool TryParseToInt(string s, out int result)
    {
        return (int.TryParse(s, out result));
    }

    public static bool TryParseToLong(string s, out long result)
    {
        return (long.TryParse(s, out result));
    }

    public static bool TryParseToEnum<T>(string s, out T result)
       where T : struct, IConvertible
    {
        // IsDefined with a string matches declared member names exactly, so a numeric string such
        // as "1" returns false.
        if (typeof(T).IsEnum && Enum.IsDefined(typeof(T), s))
        {
            result = (T)Enum.Parse(typeof(T), s);
            return true;
        }
        else
        {
            result = default(T);
            return false;
        }
    }

    public static bool TryParseToBool(string s, out bool result)
    {
        return (bool.TryParse(s, out result));
    }

    public static bool TryParseToFloat(string s, out float result)
    {
        return (float.TryParse(s, out result));
    }

    public static void Swap<T>(T[] data, int index1, int index2)
    {
        T temp = data[index1];
        data[index1] = data[index2];
        data[index2] = temp;
    }

    //Gold 단위표시 변환
    public static string ChangeMoney(string haveGold)
    {

        //슬라이싱
        string[] tpMoneyArr = new string[5] { "", "k", "m", "b", "z" };
        int[] slicingArr = new int[10];

        int tpMoneyIdx = 0;
        while (true)
        {
            string tpSlicingMoney = "";

            // Each pass takes the last three digits as one group and drops them; "1234567" yields
            // groups 567, 234, then 1.
            if (haveGold.Length >= 4)
            {
                tpSlicingMoney =
                haveGold.Substring(haveGold.Length - 4);



                // Int32.Parse throws on non-numeric input, so haveGold must hold only digits.
                int iTpSlicingMoney = Int32.Parse(tpSlicingMoney);
                slicingArr[tpMoneyIdx] = iTpSlicingMoney % 1000;


                haveGold = haveGold.Remove(haveGold.Length - 3);
            }
            else
            {
                slicingArr[tpMoneyIdx] = Int32.Parse(haveGold);
                break;
            }
            tpMoneyIdx++;
        }

        if (tpMoneyIdx > 0)
        {
            // The top group and the next one combine into a value scaled by 1000; for "1234567"
            // this gives 1*1000+234 = 1234, so goldUnit is 1.234 and the result is "1.23m"; "1000"
            // gives "1k".
            int tpDot = slicingArr[tpMoneyIdx] * 1000 + slicingArr[tpMoneyIdx - 1];

            float goldUnit = (float)tpDot / (float)1000;

            // Fewer decimals are shown as the leading value grows, so the text stays about three
            // significant digits.
            if (goldUnit >= (float)100)
                return string.Format("{0:#}{1}", goldUnit, tpMoneyArr[tpMoneyIdx]);
            else if (goldUnit >= (float)10)
                return string.Format("{0:#.#}{1}", goldUnit, tpMoneyArr[tpMoneyIdx]);
            else
                return string.Format("{0:#.##}{1}", goldUnit, tpMoneyArr[tpMoneyIdx]);
        }


        // Reached only when no group was peeled off, so amounts below 1000 return unchanged.
        return haveGold;
    }

    public static bool RandomBool()
    {
        // Random.value lies in [0,1], so this is true about half the time.
        return UnityEngine.Random.value < 0.5f;
    }

    /// <summary>
    /// Callable on a null reference because extension methods are static calls.
    /// </summary>
    public static bool IsNull(this object obj) {
        return obj == null;
    }

}
