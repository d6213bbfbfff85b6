/*
 * Script command handlers that read or change the layout and state of WPF elements. Each finds its
 * target with s.FindObject(Parametri[0]), casts its Data to FrameworkElement or Window, evaluates
 * any value parameters through ExecuteIfOperation, and then either sets a property or pushes the
 * value it read onto s.Stack. Keyword parameters such as visibility and alignment are compared
 * literally and case-sensitively, and an unknown keyword leaves the property unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace AnimeVision.Script
{
    internal static class FrameworkElementDerived
    {
        /// <summary>
        /// The type test is exact, so only a plain Window gets Left and Top set and needs just
        /// three parameters; any other element, including a class derived from Window, needs five,
        /// which become Margin left, top, right and bottom, so 10,20,0,0 gives
        /// Thickness(10,20,0,0).
        /// </summary>
        internal static void InterpretaSetPosition(string[] Parametri, Script s)
        {
            Oggetto Ogg = s.FindObject(Parametri[0]);
            // Values pass through Convert.ToInt32, so fractional numbers are rounded and
            // non-numeric text throws.
            int X = Convert.ToInt32(s.ExecuteIfOperation(Parametri[1]));
            int Y = Convert.ToInt32(s.ExecuteIfOperation(Parametri[2]));
            if (Ogg.Data.GetType() == typeof(Window))
            {
                Window Wnd = (Window)Ogg.Data;
                Wnd.Top = Y;
                Wnd.Left = X;
            }
            else
            {
                int R = Convert.ToInt32(s.ExecuteIfOperation(Parametri[3]));
                int B = Convert.ToInt32(s.ExecuteIfOperation(Parametri[4]));
                Thickness margin = new Thickness(X, Y, R, B);
                FrameworkElement el = (FrameworkElement)Ogg.Data;
                el.Margin = margin;
            }
        }

        /// <summary>
        /// Both sizes are evaluated as integers before they are set, so a fractional size is
        /// rounded.
        /// </summary>
        internal static void InterpretaSetSize(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            int W = Convert.ToInt32(s.ExecuteIfOperation(Parametri[1]));
            int H = Convert.ToInt32(s.ExecuteIfOperation(Parametri[2]));
            elemento.Width = W;
            elemento.Height = H;
        }

        /// <summary>
        /// Pushes a bool that later script steps can test.
        /// </summary>
        internal static void InterpretaGetEnabled(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(elemento.IsEnabled);
        }

        /// <summary>
        /// The value goes through Convert.ToBoolean, so true or the text "True" enables the
        /// element, and text that is not a boolean throws.
        /// </summary>
        internal static void InterpretaSetEnabled(string[] Parametri, Script s)
        {
            bool Ret = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            elemento.IsEnabled = Ret;
        }

        /// <summary>
        /// The Tag object is pushed as it is, which may be null if it was never set.
        /// </summary>
        internal static void InterpretaGetTag(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(elemento.Tag);
        }

        /// <summary>
        /// The evaluated object is stored without conversion, so a later GetTag pushes the same
        /// object back.
        /// </summary>
        internal static void InterpretaSetTag(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            object tag = s.ExecuteIfOperation(Parametri[1]);
            elemento.Tag = tag;
        }

        /// <summary>
        /// The result of Focus is discarded, and nothing is pushed onto the stack.
        /// </summary>
        internal static void InterpretaFocus(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            elemento.Focus();
        }

        /// <summary>
        /// Only "visible" and "hidden" are recognised; Hidden still keeps the element's layout
        /// space.
        /// </summary>
        internal static void InterpretaSetVisibility(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            switch (Parametri[1])
            {
                case "visible":
                    elemento.Visibility = Visibility.Visible;
                    break;
                case "hidden":
                    elemento.Visibility = Visibility.Hidden;
                    break;
            }
        }

        /// <summary>
        /// Accepts "top", "bottom", "center" or "stretch"; any other word leaves the alignment
        /// unchanged.
        /// </summary>
        internal static void InterpretaSetObjectVerticalAlignment(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            switch (Parametri[1])
            {
                case "top":
                    elemento.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    elemento.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "center":
                    elemento.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "stretch":
                    elemento.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }
        }

        /// <summary>
        /// Accepts "left", "right", "center" or "stretch"; any other word leaves the alignment
        /// unchanged.
        /// </summary>
        internal static void InterpretaSetObjectHorizontalAlignment(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            switch (Parametri[1])
            {
                case "left":
                    elemento.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case "right":
                    elemento.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case "center":
                    elemento.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case "stretch":
                    elemento.HorizontalAlignment = HorizontalAlignment.Stretch;
                    break;
            }
        }

        /// <summary>
        /// The ToolTip object is pushed unchanged, whether it is text or an element.
        /// </summary>
        internal static void InterpretaGetToolTip(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(elemento.ToolTip);
        }

        /// <summary>
        /// The evaluated value is assigned as it is, so it can be text or any object.
        /// </summary>
        internal static void InterpretaSetToolTip(string[] Parametri, Script s)
        {
            FrameworkElement elemento = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            elemento.ToolTip = s.ExecuteIfOperation(Parametri[1]);
        }
    }
}
