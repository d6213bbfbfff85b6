/*
 * Implements the window instructions. CREATEFORM builds a Window with an empty Grid as content and
 * stores it as a script variable under its own name. Every other handler looks that variable up
 * with FindObject and casts its Data to Window, so an unknown name or a non-window value throws
 * and is reported by Istruzione.Execute. Option words such as border style or start position are
 * matched exactly, and an unmatched word leaves the window unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;

namespace AnimeVision.Script
{
    internal static class WindowDerived
    {
        /// <summary>
        /// NORMAL returns at once, while DIALOG blocks this script line until the window closes.
        /// Any other mode does nothing.
        /// </summary>
        internal static void InterpretaShowForm(
            string[] Parametri,
            Script s
        )
        {
            var type = Parametri[1];
            var wf = (Window)s.FindObject(Parametri[0]).Data;
            switch (type)
            {
                case "NORMAL":
                    wf.Show();
                    break;

                case "DIALOG":
                    wf.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// The Grid content is what GETENVIRONMENTALOBJECT relies on when it casts Content to
        /// Panel. The name is used raw while the title is evaluated. WPF throws when Name is not a
        /// valid identifier.
        /// </summary>
        internal static void InterpretaCreateForm(
            string[] Parametri,
            Script s
        )
        {
            var nome = Parametri[0];
            var caption = s.ExecuteIfOperation(Parametri[1]).ToString();
            var wf = new Window();
            wf.Name = nome;
            wf.Title = caption;
            Grid g = new Grid();
            wf.Content = g;
            s.ChangeOrCreateVariable(wf, nome);
        }

        /// <summary>
        /// A closed WPF window cannot be shown again, so a later SHOWFORM on it throws
        /// InvalidOperationException. HIDEFORM keeps the window reusable.
        /// </summary>
        internal static void InterpretaCloseForm(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            o.Close();
        }

        internal static void InterpretaSetTitle(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            var titolo = s.ExecuteIfOperation(Parametri[1]).ToString();
            o.Title = titolo;
        }

        internal static void InterpretaGetTitle(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(o.Title);
        }

        /// <summary>
        /// Maps script words onto ResizeMode, so "fixed" turns resizing off completely.
        /// </summary>
        internal static void InterpretaSetFormBorderStyle(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            var op = Parametri[1];
            switch (op)
            {
                case "fixed":
                    o.ResizeMode = ResizeMode.NoResize;
                    break;

                case "sizable":
                    o.ResizeMode = ResizeMode.CanResize;
                    break;

                case "canminimize":
                    o.ResizeMode = ResizeMode.CanMinimize;
                    break;
            }
        }

        /// <summary>
        /// The value must evaluate to an ImageSource, such as the BitmapFrame stored by LOADICON.
        /// Any other type fails the cast.
        /// </summary>
        internal static void InterpretaSetIcon(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            var icon = (ImageSource)s.ExecuteIfOperation(Parametri[1]);
            o.Icon = icon;
        }

        internal static void InterpretaGetIcon(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            s.Stack.Push(o.Icon);
        }

        /// <summary>
        /// "default" maps to Manual, so the window is placed by its own Left and Top values.
        /// </summary>
        internal static void InterpretaSetFormStartPosition(
            string[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            var op = Parametri[1];
            switch (op)
            {
                case "default":
                    o.WindowStartupLocation = WindowStartupLocation.Manual;
                    break;

                case "center":
                    o.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    break;

                case "centerowner":
                    o.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    break;
            }
        }

        internal static void InterpretaHideForm(
            String[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            o.Hide();
        }

        /// <summary>
        /// Convert.ToBoolean takes a bool or the text true/false. Any other text throws.
        /// </summary>
        internal static void InterpretaSetVisibleInTaskBar(
            String[] Parametri,
            Script s
        )
        {
            var o = (Window)s.FindObject(Parametri[0]).Data;
            o.ShowInTaskbar = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
        }
    }
}
