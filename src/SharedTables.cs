/*
 * Holds eight static string-to-int dictionaries shared through the class itself; none is created
 * here, so each field stays null until something assigns it.
 */
using System.Collections.Generic;

class SharedTables
{
    internal static Dictionary<string, int> Table1;
    internal static Dictionary<string, int> Table2;
    internal static Dictionary<string, int> Table3;
    internal static Dictionary<string, int> Table4;
    internal static Dictionary<string, int> Table5;
    internal static Dictionary<string, int> Table6;
    internal static Dictionary<string, int> Table7;
    internal static Dictionary<string, int> Table8;
}
