/*
 * Two string helpers: one returns its input unchanged, the other percent-encodes it with
 * Uri.EscapeDataString.
 */
using System;
using UnityEngine;

public class ParentHttpTools
{
    public static string CalcNormalHeader(string api)
    {
        return api;
    }

    public static string get_uft8(string unicodeString)
    {
       return Uri.EscapeDataString(unicodeString);
    }
}
