/*
 * Implements the general-purpose instructions dispatched by Istruzione.Execute: variables,
 * arithmetic, procedure calls, clipboard, icons and pattern checks. Each handler takes the parsed
 * parameter array and the running Script. Values come either from s.ExecuteIfOperation on a
 * parameter or from s.FindObject by variable name. Results are either pushed onto s.Stack or
 * stored with s.ChangeOrCreateVariable. A missing parameter throws IndexOutOfRangeException, which
 * Execute catches and reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace AnimeVision.Script
{
    internal static class Operations
    {
        /// <summary>
        /// Looks the name up in s.Procedures and runs the procedure against the same Script. An
        /// unknown name is ignored without any message.
        /// </summary>
        internal static void InterpretaCall(
           String[] Parametri,
           Script s
        )
        {
            Procedure p;
            if (s.Procedures.TryGetValue(Parametri[0], out p))
            {
                p.Execute(s);
            }
        }

        /// <summary>
        /// Always pushes exactly one bool. An unknown check kind in the first parameter pushes
        /// false.
        /// </summary>
        internal static void InterpretaRegEx(
            String[] Parametri,
            Script s
        )
        {
            bool esito = false;
            switch (Parametri[0])
            {
                case "email":
                    esito = RegularExpressions.CheckIfEmailValid(s.ExecuteIfOperation(Parametri[1]).ToString());
                    break;

                case "date":
                    esito = RegularExpressions.CheckIfDateValid(s.ExecuteIfOperation(Parametri[1]).ToString());
                    break;

                case "datetime":
                    esito = RegularExpressions.CheckIfDateTime(s.ExecuteIfOperation(Parametri[1]).ToString());
                    break;

                case "url":
                    esito = RegularExpressions.CheckIfURLValid(s.ExecuteIfOperation(Parametri[1]).ToString());
                    break;
            }
            s.Stack.Push(esito);
        }

        /// <summary>
        /// Both operands are variable names resolved with FindObject, not literal values. The casts
        /// unbox, so the stored type must match exactly: SET with "int" stores an Int32 and with
        /// "real" a Single, and mixing them throws InvalidCastException. Integer "/" truncates, so
        /// 7 and 2 push 3, and an integer divisor of zero throws. Real division by zero pushes
        /// infinity. An unknown type or operator pushes nothing.
        /// </summary>
        internal static void InterpretaOP(
            String[] Parametri,
            Script s
        )
        {
            Oggetto o = s.FindObject(Parametri[0]);
            Oggetto o1 = s.FindObject(Parametri[1]);
            string TIPO = Parametri[2];
            string OP = Parametri[3];

            switch (TIPO)
            {
                case "int":
                    int i = (int)o.Data;
                    int i1 = (int)o1.Data;
                    switch (OP)
                    {
                        case "+":
                            s.Stack.Push(i + i1);
                            break;

                        case "-":
                            s.Stack.Push(i - i1);
                            break;

                        case "*":
                            s.Stack.Push(i * i1);
                            break;

                        case "/":
                            s.Stack.Push(i / i1);
                            break;
                    }
                    break;

                case "real":
                    float f = (float)o.Data;
                    float f1 = (float)o1.Data;
                    switch (OP)
                    {
                        case "+":
                            s.Stack.Push(f + f1);
                            break;

                        case "-":
                            s.Stack.Push(f - f1);
                            break;

                        case "*":
                            s.Stack.Push(f * f1);
                            break;

                        case "/":
                            s.Stack.Push(f / f1);
                            break;
                    }
                    break;

                // Strings accept only "+". ToString lets any stored values be joined, so 3 and "x"
                // push "3x".
                case "string":
                    string s1 = o.Data.ToString();
                    string s2 = o1.Data.ToString();
                    switch (OP)
                    {
                        case "+":
                            s.Stack.Push(s1 + s2);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Pushes null when no variable has that name, so exactly one value is always pushed.
        /// </summary>
        internal static void InterpretaGet(
            String[] Parametri,
            Script s
        )
        {
            Oggetto o = s.FindObject(Parametri[0]);
            s.Stack.Push(o != null ? o.Data : null);
        }

        /// <summary>
        /// The value passes through ExecuteIfOperation before it is converted. An unknown type name
        /// stores it unconverted. Convert.ToBoolean accepts "true" or "false" in any letter case
        /// but throws on other text such as "1".
        /// </summary>
        internal static void InterpretaSet(
            String[] Parametri,
            Script s
        )
        {
            var variabile = Parametri[0];
            var tipo = Parametri[1];
            var valore = s.ExecuteIfOperation(Parametri[2]);

            switch (tipo)
            {
                case "int":
                    valore = Convert.ToInt32(valore);
                    break;

                case "string":
                    valore = valore.ToString();
                    break;

                case "real":
                    valore = Convert.ToSingle(valore);
                    break;

                case "bool":
                    valore = Convert.ToBoolean(valore);
                    break;
            }
            s.ChangeOrCreateVariable(valore, variabile);
        }

        /// <summary>
        /// The second parameter must evaluate to a Window whose Content is a Panel, as forms built
        /// by CREATEFORM are. FindName pushes null when no element is registered under that name.
        /// </summary>
        internal static void InterpretaGetEnvironmentalObject(
            String[] Parametri,
            Script s
        )
        {
            var objectName = Parametri[0];
            var main = (Window)s.ExecuteIfOperation(Parametri[1]);
            var mainGrid = (Panel)main.Content;
            object oggetto = mainGrid.FindName(objectName);
            s.Stack.Push(oggetto);
        }

        /// <summary>
        /// Always pushes one string, which is empty when the clipboard holds no text.
        /// </summary>
        internal static void InterpretaGetClipboard(
            String[] Parametri,
            Script s
        )
        {
            if (Clipboard.ContainsText())
                s.Stack.Push(Clipboard.GetText());
            else
                s.Stack.Push("");
        }

        /// <summary>
        /// Clears first, then writes the evaluated value as text.
        /// </summary>
        internal static void InterpretaSetClipboard(
            String[] Parametri,
            Script s
        )
        {
            Clipboard.Clear();
            Clipboard.SetText(s.ExecuteIfOperation(Parametri[0]).ToString());
        }

        /// <summary>
        /// The path is used as written, not evaluated, and must form an absolute URI or the Uri
        /// constructor throws. The loaded image is stored under the name in the first parameter,
        /// ready for SETICON.
        /// </summary>
        internal static void InterpretaLoadIcon(
            String[] Parametri,
            Script s
        )
        {
            var icon = BitmapFrame.Create(new Uri(Parametri[1]));
            s.ChangeOrCreateVariable(icon, Parametri[0]);
        }

        /// <summary>
        /// The first parameter is converted as written and always stored under the fixed variable
        /// name REV.
        /// </summary>
        internal static void InterpretaRev(
            String[] Parametri,
            Script s
        )
        {
            s.ChangeOrCreateVariable(Convert.ToInt32(Parametri[0]), "REV");
        }
    }
}
