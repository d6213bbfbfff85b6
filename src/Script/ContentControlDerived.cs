/*
 * Reads and writes the Content and the horizontal content alignment of a ContentControl that the
 * Script finds by the name in the first parameter.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AnimeVision.Script
{
    static class ContentControlDerived
    {
        internal static void InterpretaGetCaption(string[] Parametri, Script s)
        {
            ContentControl cc = (ContentControl)s.FindObject(Parametri[0]).Data;
            // The getter hands back its result by pushing the raw Content object onto the script
            // stack instead of returning it.
            s.Stack.Push(cc.Content);
        }
        internal static void InterpretaSetCaption(string[] Parametri, Script s)
        {
            // The new caption is evaluated first and always stored as a string.
            string val = s.ExecuteIfOperation(Parametri[1]).ToString();
            ContentControl cc = (ContentControl)s.FindObject(Parametri[0]).Data;
            cc.Content = val;
        }
        internal static void InterpretaSetTextAlignment(string[] Parametri, Script s)
        {
            ContentControl cc = (ContentControl)s.FindObject(Parametri[0]).Data;
            // Only lowercase center, left and right are recognised; any other value leaves the
            // alignment unchanged.
            switch (Parametri[1])
            {
                case "center":
                    cc.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "left":
                    cc.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
                case "right":
                    cc.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }
        }
    }
}
