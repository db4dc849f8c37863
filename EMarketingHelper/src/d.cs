/*
 * Declares class d with two static string-to-int dictionaries, both null until some code assigns
 * them.
 */
using System.Collections.Generic;


internal class d
{
    internal static Dictionary<string, int> x;
    internal static Dictionary<string, int> y;
}
