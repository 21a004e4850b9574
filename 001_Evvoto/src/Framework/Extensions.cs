using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Evvoto.Framework
{
    public static class Extensions
    {
        /// <summary>
        /// Appends a count of seconds as hours, minutes and seconds, for example "+1 in: " and 3725
        /// give "+1 in: 01:02:05".
        /// </summary>
        public static string AppendFormatHHMMSS(this string prefix, uint seconds)
        {
            return prefix + string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        /// <summary>
        /// Runs the action if there is one.
        /// </summary>
        public static void Execute(this InjectedView view, Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static string Base64Encode(this string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public static string Base64Decode(this string encoded)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }

        /// <summary>
        /// The SHA-1 hash of the text's UTF-8 bytes, as 40 lower-case hex digits.
        /// </summary>
        public static string CalculateSHA1(this string text)
        {
            var hash = SHA1.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        public static string RemoveWhiteSpaces(this string text)
        {
            return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// Splits at the separators and joins the parts with a capital first letter each, for
        /// example "hp-regeneration" with "-" gives "HpRegeneration".
        /// </summary>
        public static string ToTitleCase(this string text, string[] separators)
        {
            var parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            return string.Concat(parts.Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1).ToLowerInvariant()));
        }

        /// <summary>
        /// Shuffles the list in place and returns it.
        /// </summary>
        public static List<T> Randomize<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T swap = list[i];
                list[i] = list[j];
                list[j] = swap;
            }
            return list;
        }

        public static T RandomElement<T>(this List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
