/*
 * Script commands that act on WPF controls. They wire control events to script procedures, create
 * controls inside a Grid, read and set brushes and tab indexes, build linear gradients and attach
 * context menus. Each Interpreta method gets its parameter strings already split, plus the running
 * Script. Operands are resolved through FindObject or ExecuteIfOperation, and getters hand back
 * their value by pushing it onto s.Stack. Literal colours are nine-digit strings with three
 * decimal digits per channel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace AnimeVision.Script
{
    static class GenericDerived
    {
        /// <summary>
        /// Parametri holds the object name, an event keyword and a procedure name. The procedure is
        /// looked up once, here, and captured with s by the handler. An unknown keyword wires
        /// nothing. A control of the wrong kind makes its cast throw InvalidCastException. Calling
        /// this twice for the same event adds a second handler, so the procedure then runs twice.
        /// </summary>
        internal static void InterpretaSetEvent(string[] Parametri, Script s)
        {
            string Event = Parametri[1];
            // Window derives from Control, so windows also pass this cast and can use the
            // locationchanged and closing cases.
            Control Controllo = (Control)s.FindObject(Parametri[0]).Data;
            Procedure proc = s.FindProcedure(Parametri[2]);
            switch(Event)
            {
                case "btnclick":
                    ((Button)Controllo).Click += (a, b) => proc.Execute(s);
                    break;
                case "leftclick":
                    Controllo.MouseLeftButtonDown += (a, b) => proc.Execute(s);
                    break;
                case "doubleclick":
                    Controllo.MouseDoubleClick += (a, b) => proc.Execute(s);
                    break;
                case "rightclick":
                    Controllo.MouseRightButtonDown += (a, b) => proc.Execute(s);
                    break;
                case "checked":
                    ((System.Windows.Controls.Primitives.ToggleButton)Controllo).Checked += (a, b) => proc.Execute(s);
                    break;
                case "unchecked":
                    ((System.Windows.Controls.Primitives.ToggleButton)Controllo).Unchecked += (a, b) => proc.Execute(s);
                    break;
                case "selchanged":
                    ((System.Windows.Controls.Primitives.Selector)Controllo).SelectionChanged += (a, b) => proc.Execute(s);
                    break;
                case "loaded":
                    Controllo.Loaded += (a, b) => proc.Execute(s);
                    break;
                case "locationchanged":
                    ((Window)Controllo).LocationChanged += (a, b) => proc.Execute(s);
                    break;
                case "textchanged":
                    ((System.Windows.Controls.Primitives.TextBoxBase)Controllo).TextChanged += (a, b) => proc.Execute(s);
                    break;
                case "closing":
                    ((Window)Controllo).Closing += (a, b) => proc.Execute(s);
                    break;
            }
        }

        /// <summary>
        /// Parametri holds the new control's name, a caption expression and the container object.
        /// The container must be a Grid, or a Window whose Content is a Grid. The check is on the
        /// exact type, so a Grid subclass falls into the Window branch and fails its cast.
        /// </summary>
        internal static void InterpretaCreateControl(string[] Parametri, Script s, string Controllo)
        {
            string Name = Parametri[0];
            // The caption may be a literal or an instruction. Its evaluated result is turned into
            // a string before use.
            string Testo = s.ExecuteIfOperation(Parametri[1]).ToString();
            Oggetto o = s.FindObject(Parametri[2]);

            Grid g;
            Object contenitore = o.Data;
            
            // Any container that is not exactly a Grid is assumed to be a Window here.
            if(contenitore.GetType() == typeof(Grid))
            {
                g = (Grid)contenitore;
            }
            else
            {
                g = (Grid)((Window)contenitore).Content;
            }
            
            UIElement ui = CreaControllo(Name, Testo, Controllo);
            g.Children.Add(ui);
            // The control is stored as a script variable under the same name, so later commands
            // can refer to it.
            s.ChangeOrCreateVariable(ui, Name, true);
        }
        /// <summary>
        /// Maps a keyword to a new named control, or returns null for an unknown keyword. For
        /// combobox the caption is parsed as a boolean for IsEditable, so "True" makes it editable
        /// and a non-boolean text throws FormatException. Listbox and image ignore the caption.
        /// </summary>
        internal static UIElement CreaControllo(string Name, string Caption, string Controllo)
        {
            switch(Controllo)
            {
                case "button":
                    Button btn = new Button();
                    btn.Name = Name;
                    btn.Content = Caption;
                    return btn;
                case "label":
                    Label lbl = new Label();
                    lbl.Name = Name;
                    lbl.Content = Caption;
                    return lbl;
                case "textbox":
                    return new TextBox() { Name = Name, Text=Caption };
                case "listbox":
                    return new ListBox() { Name = Name };
                case "combobox":
                    return new ComboBox() { Name = Name, IsEditable = Convert.ToBoolean(Caption) };
                case "checkbox":
                    CheckBox cb = new CheckBox();
                    cb.Name = Name;
                    cb.Content = Caption;
                    return cb;
                case "radiobutton":
                    RadioButton rdb = new RadioButton();
                    rdb.Name = Name;
                    rdb.Content = Caption;
                    return rdb;
                case "image":
                    return new Image() { Name = Name };
            }
            return null;
        }

        /// <summary>
        /// The brush is pushed rather than returned, so the next instruction can take it from the
        /// stack.
        /// </summary>
        internal static void InterpretaGetBackground(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            s.Stack.Push(c.Background);
        }
        internal static void InterpretaGetForeground(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            s.Stack.Push(c.Foreground);
        }

        /// <summary>
        /// The second parameter is either an instruction that evaluates to a Brush, such as a
        /// gradient, or a literal RRRGGGBBB. For example, "255128000" gives r=255, g=128, b=0. A
        /// channel above 255 makes Convert.ToByte throw OverflowException, and a string shorter
        /// than nine characters makes Substring throw.
        /// </summary>
        internal static void InterpretaSetBackground(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            if(Istruzione.IsIstruzione(Parametri[1]))
            {
                c.Background = (Brush)s.ExecuteIfOperation(Parametri[1]);
            }
            else
            {
                byte r = Convert.ToByte(Parametri[1].Substring(0, 3));
                byte g = Convert.ToByte(Parametri[1].Substring(3, 3));
                byte b = Convert.ToByte(Parametri[1].Substring(6, 3));
                c.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            }
        }
        /// <summary>
        /// Same format as InterpretaSetBackground, applied to Foreground.
        /// </summary>
        internal static void InterpretaSetForeground(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            if (Istruzione.IsIstruzione(Parametri[1]))
            {
                c.Foreground = (Brush)s.ExecuteIfOperation(Parametri[1]);
            }
            else
            {
                byte r = Convert.ToByte(Parametri[1].Substring(0, 3));
                byte g = Convert.ToByte(Parametri[1].Substring(3, 3));
                byte b = Convert.ToByte(Parametri[1].Substring(6, 3));
                c.Foreground = new SolidColorBrush(Color.FromRgb(r, g, b));
            }
        }

        /// <summary>
        /// Parametri[0] is the direction. Any word other than Vertical or Horizontal leaves
        /// EndPoint at the LinearGradientBrush default (1,1), which gives a diagonal.
        /// </summary>
        internal static void InterpretaCreateGradient(string[] Parametri, Script s)
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new Point(0, 0);
            switch(Parametri[0])
            {
                case "Vertical":
                    brush.EndPoint = new Point(0, 1);
                    break;
                case "Horizontal":
                    brush.EndPoint = new Point(1, 0);
                    break;
            }
            // The remaining parameters come in colour/offset pairs. For example, Vertical,
            // 255000000, 0, 000000255, 1 runs red at the top to blue at the bottom. An odd count
            // leaves the last colour without an offset, and Parametri[i + 1] then throws.
            for (int i = 1; i < Parametri.Length; i += 2)
            {
                byte r = Convert.ToByte(Parametri[i].Substring(0, 3));
                byte g = Convert.ToByte(Parametri[i].Substring(3, 3));
                byte b = Convert.ToByte(Parametri[i].Substring(6, 3));
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
                // Both comma and dot are replaced with the installed UI culture's decimal
                // separator, so "0.5" and "0,5" parse to the same offset on any machine.
                string offset = Parametri[i + 1].Replace(",", ci.NumberFormat.NumberDecimalSeparator).Replace(".", ci.NumberFormat.NumberDecimalSeparator);
                GradientStop stop = new GradientStop(Color.FromRgb(r, g, b), Convert.ToDouble(offset, ci));
                brush.GradientStops.Add(stop);
            }
            // Pushed so a following SetBackground or SetForeground can consume it through an
            // instruction.
            s.Stack.Push(brush);
        }

        internal static void InterpretaGetTabIndex(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            s.Stack.Push(c.TabIndex);
        }
        internal static void InterpretaSetTabIndex(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            // Unlike the control operand, the tab index is parsed straight from the literal and is
            // not evaluated.
            c.TabIndex = Convert.ToInt32(Parametri[1]);
        }

        internal static void InterpretaAssignMenu(string[] Parametri, Script s)
        {
            Control c = (Control)s.ExecuteIfOperation(Parametri[0]);
            // The second operand must evaluate to a ContextMenu, or the cast throws.
            c.ContextMenu = (ContextMenu)s.ExecuteIfOperation(Parametri[1]);
        }
    }
}
