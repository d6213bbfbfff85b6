/*
 * Script string functions: each evaluates its arguments through ExecuteIfOperation, converts them
 * with ToString or Convert.ToInt32, and pushes one result onto s.Stack. Exceptions thrown by the
 * .NET string methods are passed on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;


namespace AnimeVision.Script
{
    internal static class StringManip
    {
        /// <summary>
        /// Start is zero-based and Len is a character count, so "AnimeVision", 5, 6 gives "Vision";
        /// a range past the end throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void InterpretaSubStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            int Start = Convert.ToInt32(s.ExecuteIfOperation(Parametri[1]));
            int Len = Convert.ToInt32(s.ExecuteIfOperation(Parametri[2]));
            s.Stack.Push(DataStr.Substring(Start, Len));
        }

        internal static void InterpretaLenStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            s.Stack.Push(DataStr.Length);
        }

        /// <summary>
        /// Pushes the zero-based position or -1 when the text is missing, so "abc" and "c" give 2.
        /// </summary>
        internal static void InterpretaPosStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            string SubStr = s.ExecuteIfOperation(Parametri[1]).ToString();
            s.Stack.Push(DataStr.IndexOf(SubStr));
        }

        /// <summary>
        /// ToUpper and ToLower follow the current culture.
        /// </summary>
        internal static void InterpretaToUpperStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            s.Stack.Push(DataStr.ToUpper());
        }

        internal static void InterpretaToLowerStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            s.Stack.Push(DataStr.ToLower());
        }


        /// <summary>
        /// Removes only leading and trailing white space.
        /// </summary>
        internal static void InterpretaTrimStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            s.Stack.Push(DataStr.Trim());
        }

        /// <summary>
        /// Replaces every occurrence, so "a-b-c", "-", "+" gives "a+b+c"; an empty StrPiece throws
        /// ArgumentException.
        /// </summary>
        internal static void InterpretaReplaceStr(string[] Parametri, Script s)
        {
            string DataStr = s.ExecuteIfOperation(Parametri[0]).ToString();
            string StrPiece = s.ExecuteIfOperation(Parametri[1]).ToString();
            string NewStrPiece = s.ExecuteIfOperation(Parametri[2]).ToString();
            s.Stack.Push(DataStr.Replace(StrPiece, NewStrPiece));
        }
    }
}
