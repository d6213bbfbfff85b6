/*
 * Script command handlers that show a standard file dialog or a message box and push the user's
 * answer onto s.Stack for later script steps. Some parameters are evaluated through
 * ExecuteIfOperation, while others, such as filter parts and button or icon codes, are used
 * literally.
 */
using System.Collections.Generic;
using System.Media;
using System.Windows;
using Microsoft.Win32;

namespace AnimeVision.Script
{
    internal static class DialogDerived
    {
        /// <summary>
        /// Only the title is evaluated; the two filter parts are joined with "|", so "Images
        /// (*.png)" and "*.png" give "Images (*.png)|*.png". Tipo "open" gives an open dialog and
        /// any other value a save dialog. Exactly one value is pushed: the chosen path, or an empty
        /// string when no file is chosen.
        /// </summary>
        internal static void InterpretaDialog(string[] Parametri, Script s, string Tipo)
        {
            string DialogTypes = Parametri[0];
            string DialogFilters = Parametri[1];
            string DialogTitle = s.ExecuteIfOperation(Parametri[2]).ToString();

            FileDialog Dialog;
            if (Tipo == "open")
                Dialog = new OpenFileDialog();
            else
                Dialog = new SaveFileDialog();

            Dialog.Title = DialogTitle;
            Dialog.Filter = DialogTypes + "|" + DialogFilters;
            // ShowDialog returns bool?; only an explicit true counts as a choice.
            var result = Dialog.ShowDialog();
            if (result == true)
                s.Stack.Push(Dialog.FileName);
            else
                s.Stack.Push("");
        }

        /// <summary>
        /// Parametri holds the message, the title, a button code, an icon code and the name of an
        /// object whose Data must be the owning Window. Unknown codes fall back to OK and no icon.
        /// </summary>
        internal static void InterpretaMessageBox(string[] Parametri, Script s)
        {
            string Messaggio = s.ExecuteIfOperation(Parametri[0]).ToString();
            string Titolo = s.ExecuteIfOperation(Parametri[1]).ToString();
            MessageBoxButton Btn;
            MessageBoxImage Img;
            Window Parent = (Window)s.FindObject(Parametri[4]).Data;
            MessageBoxResult r;
            
            switch (Parametri[2])
            {
                case "BTNOK":
                    Btn = MessageBoxButton.OK;
                    break;
                case "BTNYESNO":
                    Btn = MessageBoxButton.YesNo;
                    break;
                default:
                    Btn = MessageBoxButton.OK;
                    break;
            }
            switch (Parametri[3])
            {
                case "ICONINFORMATION":
                    Img = MessageBoxImage.Information;
                    break;
                case "ICONWARNING":
                    Img = MessageBoxImage.Warning;
                    break;
                case "ICONQUESTION":
                    Img = MessageBoxImage.Question;
                    break;
                case "ICONERROR":
                    Img = MessageBoxImage.Error;
                    break;
                default:
                    Img = MessageBoxImage.None;
                    break;
            }

            r = MessageBox.Show(Parent, Messaggio, Titolo, Btn, Img);
            // OK or Yes pushes true and No pushes false; any other result pushes nothing and
            // leaves the stack unchanged.
            if (r == MessageBoxResult.OK || r == MessageBoxResult.Yes)
                s.Stack.Push(true);
            if(r==MessageBoxResult.No)
                s.Stack.Push(false);
        }
    }
}
