using System;
using System.Collections.Generic;
using System.Windows;

namespace AnimeVision.Script
{
    internal static class FrameworkElementDerived
    {
        internal static void InterpretaSetPosition(string[] Parametri, Script s)
        {
            Oggetto Ogg = s.FindObject(Parametri[0]);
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

        internal static void InterpretaSetSize(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            int W = Convert.ToInt32(s.ExecuteIfOperation(Parametri[1]));
            int H = Convert.ToInt32(s.ExecuteIfOperation(Parametri[2]));
            info.Width = W;
            info.Height = H;
        }

        internal static void InterpretaGetEnabled(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(info.IsEnabled);
        }

        internal static void InterpretaSetEnabled(string[] Parametri, Script s)
        {
            bool Ret = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            info.IsEnabled = Ret;
        }

        internal static void InterpretaGetTag(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(info.Tag);
        }

        internal static void InterpretaSetTag(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            object tag = s.ExecuteIfOperation(Parametri[1]);
            info.Tag = tag;
        }

        internal static void InterpretaFocus(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            info.Focus();
        }

        internal static void InterpretaSetVisibility(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            switch (Parametri[1])
            {
                case "visible":
                    info.Visibility = Visibility.Visible;
                    break;
                case "hidden":
                    info.Visibility = Visibility.Hidden;
                    break;
            }
        }

        internal static void InterpretaSetObjectVerticalAlignment(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            switch (Parametri[1])
            {
                case "top":
                    info.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    info.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "center":
                    info.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "stretch":
                    info.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }
        }

        internal static void InterpretaSetObjectHorizontalAlignment(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            switch (Parametri[1])
            {
                case "left":
                    info.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case "right":
                    info.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case "center":
                    info.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case "stretch":
                    info.HorizontalAlignment = HorizontalAlignment.Stretch;
                    break;
            }
        }

        internal static void InterpretaGetToolTip(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(info.ToolTip);
        }

        internal static void InterpretaSetToolTip(string[] Parametri, Script s)
        {
            FrameworkElement info = (FrameworkElement)s.FindObject(Parametri[0]).Data;
            info.ToolTip = s.ExecuteIfOperation(Parametri[1]);
        }
    }
}
