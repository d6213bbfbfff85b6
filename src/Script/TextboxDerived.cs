/*
 * Gets or sets the text and the return-key behaviour of a TextBox that the Script finds by the
 * name in the first parameter. The getter pushes the text onto the script stack.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace AnimeVision.Script
{
    static class TextboxDerived
    {
        internal static void InterpretaGetText(string[] Parametri, Script s)
        {
            TextBox txt = (TextBox)s.FindObject(Parametri[0]).Data; //extract textbox
            s.Stack.Push(txt.Text);
        }
        internal static void InterpretaSetText(string[] Parametri, Script s)
        {
            // The new text is evaluated before the lookup and converted with ToString.
            string Nuovo = s.ExecuteIfOperation(Parametri[1]).ToString();
            TextBox txt = (TextBox)s.FindObject(Parametri[0]).Data; //extract textbox
            txt.Text = Nuovo;
        }
        internal static void InterpretaSetMultiLine(string[] Parametri, Script s)
        {
            // The flag is converted from the raw parameter without evaluation, and both scroll
            // bars switch to Auto whether multi-line is turned on or off.
            bool stato = Convert.ToBoolean(Parametri[1]);
            TextBox txt = (TextBox)s.FindObject(Parametri[0]).Data; //extract textbox
            txt.AcceptsReturn = stato;
            txt.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            txt.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        }
        internal static void InterpretaSetAllowReturn(string[] Parametri, Script s)
        {
            TextBox txt = (TextBox)s.FindObject(Parametri[0]).Data; //extract textbox
            txt.AcceptsReturn = Convert.ToBoolean(Parametri[1]); //imposta lo stato del return
        }
    }
}
