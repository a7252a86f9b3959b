using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace commonRegex
{
    class regex
    {
        /// <summary>
        /// Unlike matches and match, a null baseString is passed straight to Regex.Replace, which
        /// throws ArgumentNullException.
        /// </summary>
        public static string replace(string baseString, string regexWord, string replaceWord = "")
        {
            Regex r = new Regex(regexWord, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            String result = r.Replace(baseString, replaceWord);
            return result;
        }

        public static string replace(string baseString, string regexWord, string replaceWord, int count)
        {
            Regex r = new Regex(regexWord, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // count caps how many matches are replaced, scanning from the start of the input.
            String result = r.Replace(baseString, replaceWord, count);
            return result;
        }

        public static MatchCollection matches(string baseString, string regexWord)
        {
            Regex r = new Regex(regexWord, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection result = r.Matches(baseString ?? "");
            return result;
        }

        public static Match match(string baseString, string regexWord)
        {
            Regex r = new Regex(regexWord, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match result = r.Match(baseString ?? "");
            return result;
        }

        /// <summary>
        /// Returns group 1 of the first match, or "" when nothing matches; a pattern without a
        /// capture group also yields "".
        /// </summary>
        public static string matchOnce(string baseString, string regexWord)
        {
            Match match = commonRegex.regex.match(baseString, regexWord);
            if (match.Success)
            {
                return match.Groups[1].ToString();
            }
            return "";
        }

        public static int matchOnce2int(string baseString, string regexWord,int error_value)
        {
            string matchedString = matchOnce(baseString, regexWord);
            // This Replace works on the literal text "^+", not a pattern; an empty string from a
            // failed match fails parsing and returns error_value.
            return ToInt(matchedString.Replace("^+",""),error_value);
        }

        public static double matchOnce2double(string baseString, string regexWord, double error_value)
        {
            string matchedString = matchOnce(baseString, regexWord);
            return ToDouble(matchedString.Replace("^+", ""), error_value);
        }

        public static int ToInt(string value,int error_value)
        {
            int result;
            // Every "+" is stripped before parsing; parsing uses the current culture.
            if (int.TryParse(value.Replace("+", ""), out result)) return result;
            return error_value;
        }

        public static double ToDouble(string value,double error_value)
        {
            double result;
            // Invariant culture makes "." the decimal point and "," a thousands separator, so
            // "1,234.5" parses to 1234.5.
            if (double.TryParse(value.Replace("+", ""), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result)) return result;
            return error_value;
        }
    }
}
