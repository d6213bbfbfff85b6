/*
 * Holds one line of script text and runs it. Execute splits the line into a keyword (the text
 * before the first space) and a parameter list built by EstraiParametri. It then passes those
 * parameters and the running Script to the static handler class that matches the keyword. Handlers
 * read and write the Script's variables and stack, so the same Script object must be passed for
 * every line of one run. After a handled line the Script's statistics are refreshed through
 * Interoperation.UpdateStats. Any exception from parsing or from a handler is caught here and
 * shown in a message box instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AnimeVision.Script
{
    public class Istruzione
    {
        #region Campi

        /// <summary>
        /// Raw text of the line, keyword and parameters together; it is parsed again on every
        /// Execute call.
        /// </summary>
        private string instruction;

        #endregion Campi

        #region Costruttori

        /// <summary>
        /// Stores the text without checking it, so a malformed line only fails when Execute runs.
        /// </summary>
        public Istruzione(string i)
        {
            Instruction = i;
        }

        #endregion Costruttori

        #region Proprietà

        public string Instruction { get => instruction; set => instruction = value; }

        #endregion Proprietà

        #region Metodi

        /// <summary>
        /// True when the text is non-empty and its first character is '@'. Only that character is
        /// checked, so "@" alone also counts. A null argument throws because Length is read first.
        /// </summary>
        public static bool IsIstruzione(string Istruzione)
        {
            if ((Istruzione.Length > 0) && (Istruzione.Substring(0, 1) == "@"))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the fields after the first space, each one ended by a '|'. Text after the last
        /// '|' is never added, so "x|int|5|" gives ["x","int","5"] while "x|int|5" gives only
        /// ["x","int"]. When there is no space, IndexOf gives -1 and the whole string is scanned.
        /// </summary>
        private string[] EstraiParametri(string i)
        {
            List<string> parametri = new List<string>();

            // Keeps everything after the first space. The keyword itself is read separately by
            // Execute.
            i = i.Substring(i.IndexOf(" ") + 1, i.Length - i.IndexOf(" ") - 1);

            string temporaneo = "";

            // An '@' seen outside literal mode opens a literal, and inside it '|' is copied
            // instead of splitting. The '@' characters stay in the parameter text, because the
            // split check runs before the '@' checks.
            bool isInLiteralMode = false;
            // Counts open '@' markers inside a literal. An '@' not followed by '|' adds one, an
            // '@' followed by '|' removes one, and the literal closes only at zero, so literals
            // can nest. Example "@a@b@|c@|": the '@' before b raises the count to 2, and the first
            // "@|" lowers it to 1 so that '|' is copied. The second "@|" reaches 0 and closes the
            // literal, giving one parameter "@a@b@|c@".
            int wrongPipe = 0;

            for (int c = 0; c < i.Length; c++)
            {
                // Splits only outside a literal. The '|' separator is dropped, while every other
                // character, '@' included, is appended.
                if ((i[c] == '|') && (!isInLiteralMode))
                {
                    parametri.Add(temporaneo);
                    temporaneo = "";
                }
                else
                    temporaneo += i[c];
                // Every '@' reads the next character, so an '@' as the last character of the
                // parameters throws IndexOutOfRangeException, which Execute reports.
                if (i[c] == '@')
                {
                    if (isInLiteralMode && i[c + 1] != '|')
                        wrongPipe++;
                }
                if ((i[c] == '@') && (i[c + 1] == '|'))
                {
                    if (isInLiteralMode)
                        wrongPipe--;
                }
                // Runs after the two counting checks, so the opening '@' is not counted by them
                // and the count is set to 1 here instead. Trace for "@a|b@|": index 0 opens the
                // literal with count 1 and the '|' after a is copied. The '@' before the last '|'
                // drops the count to 0 and the check below closes the literal, so the final '|'
                // ends the single parameter "@a|b@".
                if ((i[c] == '@') && (!isInLiteralMode))
                {
                    isInLiteralMode = !isInLiteralMode;
                    wrongPipe = 1;
                }
                // Runs after the opening check. An opening '@' directly followed by '|' therefore
                // does not close its literal at once, since the count is still 1 at that point.
                if ((i[c] == '@') && (i[c + 1] == '|'))
                {
                    if ((isInLiteralMode) && (wrongPipe == 0))
                        isInLiteralMode = !isInLiteralMode;
                }
            }

            return parametri.ToArray();
        }

        /// <summary>
        /// Re-parses the line on each call and dispatches on the keyword. Matching is exact and
        /// case-sensitive. An unknown keyword matches no case and does nothing, yet still reaches
        /// UpdateStats.
        /// </summary>
        public void Execute(Script s)
        {
            try
            {
                // The keyword ends at the first space. A line with no space gives Substring a
                // length of -1, which throws, and the catch below reports the row.
                String ISTRUZIONE = Instruction.Substring(0, Instruction.IndexOf(" "));
                String[] PARAMETRI = EstraiParametri(Instruction);

                // Every handler receives the same parameter array and Script. Which positions of
                // the array it reads, and whether it pushes a result on the stack, is decided
                // inside the handler.
                switch (ISTRUZIONE)
                {
                    case "SETSIZE":
                        FrameworkElementDerived.InterpretaSetSize(PARAMETRI, s);
                        break;

                    case "SETPOSITION":
                        FrameworkElementDerived.InterpretaSetPosition(PARAMETRI, s);
                        break;

                    case "SETENABLED":
                        FrameworkElementDerived.InterpretaSetEnabled(PARAMETRI, s);
                        break;

                    case "GETENABLED":
                        FrameworkElementDerived.InterpretaGetEnabled(PARAMETRI, s);
                        break;

                    case "GETTAG":
                        FrameworkElementDerived.InterpretaGetTag(PARAMETRI, s);
                        break;

                    case "SETTAG":
                        FrameworkElementDerived.InterpretaSetTag(PARAMETRI, s);
                        break;

                    case "FOCUS":
                        FrameworkElementDerived.InterpretaFocus(PARAMETRI, s);
                        break;

                    case "SETVISIBILITY":
                        FrameworkElementDerived.InterpretaSetVisibility(PARAMETRI, s);
                        break;

                    case "SETOBJECTVERTICALALIGNMENT":
                        FrameworkElementDerived.InterpretaSetObjectVerticalAlignment(PARAMETRI, s);
                        break;

                    case "SETOBJECTHORIZONTALALIGNMENT":
                        FrameworkElementDerived.InterpretaSetObjectHorizontalAlignment(PARAMETRI, s);
                        break;

                    case "GETTOOLTIP":
                        FrameworkElementDerived.InterpretaGetToolTip(PARAMETRI, s);
                        break;

                    case "SETTOOLTIP":
                        FrameworkElementDerived.InterpretaSetToolTip(PARAMETRI, s);
                        break;

                    case "SETCAPTION":
                        ContentControlDerived.InterpretaSetCaption(PARAMETRI, s);
                        break;

                    case "GETCAPTION":
                        ContentControlDerived.InterpretaGetCaption(PARAMETRI, s);
                        break;

                    case "SETTEXTALIGNMENT":
                        ContentControlDerived.InterpretaSetTextAlignment(PARAMETRI, s);
                        break;

                    case "SETTEXT":
                        TextboxDerived.InterpretaSetText(PARAMETRI, s);
                        break;

                    case "GETTEXT":
                        TextboxDerived.InterpretaGetText(PARAMETRI, s);
                        break;

                    case "SETMULTILINE":
                        TextboxDerived.InterpretaSetMultiLine(PARAMETRI, s);
                        break;

                    case "SETALLOWRETURN":
                        TextboxDerived.InterpretaSetAllowReturn(PARAMETRI, s);
                        break;

                    case "OPENFILE":
                        FileOp.InterpretaOpenFile(PARAMETRI, s);
                        break;

                    // WRITELINEFILE goes to InterpretaWriteFile and WRITEFILE to
                    // InterpretaWriteNFile, so these keywords and method names do not line up by
                    // name.
                    case "WRITELINEFILE":
                        FileOp.InterpretaWriteFile(PARAMETRI, s);
                        break;

                    case "WRITEFILE":
                        FileOp.InterpretaWriteNFile(PARAMETRI, s);
                        break;

                    case "READLINEFILE":
                        FileOp.InterpretaReadFile(PARAMETRI, s);
                        break;

                    case "READWHOLEFILE":
                        FileOp.InterpretaReadWholeFile(PARAMETRI, s);
                        break;

                    case "CLOSEFILE":
                        FileOp.InterpretaCloseFile(PARAMETRI, s);
                        break;

                    case "EOF":
                        FileOp.InterpretaEOF(PARAMETRI, s);
                        break;

                    case "FILEEXIST":
                        FileOp.InterpretaFileExist(PARAMETRI, s);
                        break;

                    // Control-flow keywords pass through the same dispatch as any other line. What
                    // they do with their parameters is left entirely to Constructs.
                    case "IF":
                        Constructs.InterpretaIF(PARAMETRI, s);
                        break;

                    case "WHILE":
                        Constructs.InterpretaWhile(PARAMETRI, s);
                        break;

                    case "FOR":
                        Constructs.InterpretaFor(PARAMETRI, s);
                        break;

                    case "DOWHILE":
                        Constructs.InterpretaDo(PARAMETRI, s);
                        break;

                    case "ADDITEM":
                        SelectorDerived.InterpretaAddItem(PARAMETRI, s);
                        break;

                    case "REMOVEITEM":
                        SelectorDerived.InterpretaRemoveItem(PARAMETRI, s);
                        break;

                    case "GETITEM":
                        SelectorDerived.InterpretaGetItem(PARAMETRI, s);
                        break;

                    case "SETSELECTED":
                        SelectorDerived.InterpretaSetSelected(PARAMETRI, s);
                        break;

                    case "GETSELECTED":
                        SelectorDerived.InterpretaGetSelected(PARAMETRI, s);
                        break;

                    // All CREATE keywords share one handler and differ only in the control-type
                    // string passed as the third argument. A new control kind needs a new case
                    // here with its own string.
                    case "CREATEBUTTON":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "button");
                        break;

                    case "CREATELABEL":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "label");
                        break;

                    case "CREATETEXTBOX":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "textbox");
                        break;

                    case "CREATELISTBOX":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "listbox");
                        break;

                    case "CREATECOMBOBOX":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "combobox");
                        break;

                    case "CREATECHECKBOX":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "checkbox");
                        break;

                    case "CREATERADIOBUTTON":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "radiobutton");
                        break;

                    case "CREATEIMAGE":
                        GenericDerived.InterpretaCreateControl(PARAMETRI, s, "image");
                        break;

                    case "SETEVENT":
                        GenericDerived.InterpretaSetEvent(PARAMETRI, s);
                        break;

                    case "GETBACKGROUND":
                        GenericDerived.InterpretaGetBackground(PARAMETRI, s);
                        break;

                    case "GETFOREGROUND":
                        GenericDerived.InterpretaGetForeground(PARAMETRI, s);
                        break;

                    case "SETBACKGROUND":
                        GenericDerived.InterpretaSetBackground(PARAMETRI, s);
                        break;

                    case "SETFOREGROUND":
                        GenericDerived.InterpretaSetForeground(PARAMETRI, s);
                        break;

                    case "CREATEGRADIENT":
                        GenericDerived.InterpretaCreateGradient(PARAMETRI, s);
                        break;

                    case "GETTABINDEX":
                        GenericDerived.InterpretaGetTabIndex(PARAMETRI, s);
                        break;

                    case "SETTABINDEX":
                        GenericDerived.InterpretaSetTabIndex(PARAMETRI, s);
                        break;

                    case "ASSIGNMENU":
                        GenericDerived.InterpretaAssignMenu(PARAMETRI, s);
                        break;

                    case "CREATEFORM":
                        WindowDerived.InterpretaCreateForm(PARAMETRI, s);
                        break;

                    case "SHOWFORM":
                        WindowDerived.InterpretaShowForm(PARAMETRI, s);
                        break;

                    case "CLOSEFORM":
                        WindowDerived.InterpretaCloseForm(PARAMETRI, s);
                        break;

                    case "HIDEFORM":
                        WindowDerived.InterpretaHideForm(PARAMETRI, s);
                        break;

                    case "SETTITLE":
                        WindowDerived.InterpretaSetTitle(PARAMETRI, s);
                        break;

                    case "GETTITLE":
                        WindowDerived.InterpretaGetTitle(PARAMETRI, s);
                        break;

                    case "SETFORMBORDERSTYLE":
                        WindowDerived.InterpretaSetFormBorderStyle(PARAMETRI, s);
                        break;

                    case "SETICON":
                        WindowDerived.InterpretaSetIcon(PARAMETRI, s);
                        break;

                    case "GETICON":
                        WindowDerived.InterpretaGetIcon(PARAMETRI, s);
                        break;

                    case "SETFORMSTARTPOSITION":
                        WindowDerived.InterpretaSetFormStartPosition(PARAMETRI, s);
                        break;

                    case "SETVISIBLEINTASKBAR":
                        WindowDerived.InterpretaSetVisibleInTaskBar(PARAMETRI, s);
                        break;

                    case "SETCOMBOBOXEDITABLE":
                        ComboBoxDerived.InterpretaSetComboBoxEditable(PARAMETRI, s);
                        break;

                    case "MESSAGEBOX":
                        DialogDerived.InterpretaMessageBox(PARAMETRI, s);
                        break;

                    // OPENDIALOG and SAVEDIALOG also share one handler, told apart only by the
                    // "open" or "save" string.
                    case "OPENDIALOG":
                        DialogDerived.InterpretaDialog(PARAMETRI, s, "open");
                        break;

                    case "SAVEDIALOG":
                        DialogDerived.InterpretaDialog(PARAMETRI, s, "save");
                        break;

                    // Variable, arithmetic and procedure-call keywords go to Operations, which
                    // works on the Script's variables and stack.
                    case "SET":
                        Operations.InterpretaSet(PARAMETRI, s);
                        break;

                    case "GET":
                        Operations.InterpretaGet(PARAMETRI, s);
                        break;

                    case "OP":
                        Operations.InterpretaOP(PARAMETRI, s);
                        break;

                    case "CALL":
                        Operations.InterpretaCall(PARAMETRI, s);
                        break;

                    case "REV":
                        Operations.InterpretaRev(PARAMETRI, s);
                        break;

                    case "GETENVIRONMENTALOBJECT":
                        Operations.InterpretaGetEnvironmentalObject(PARAMETRI, s);
                        break;

                    case "GETCLIPBOARD":
                        Operations.InterpretaGetClipboard(PARAMETRI, s);
                        break;

                    case "SETCLIPBOARD":
                        Operations.InterpretaSetClipboard(PARAMETRI, s);
                        break;

                    case "LOADICON":
                        Operations.InterpretaLoadIcon(PARAMETRI, s);
                        break;

                    case "EXECUTEREGEX":
                        Operations.InterpretaRegEx(PARAMETRI, s);
                        break;

                    case "GETCHECKED":
                        ToggleButtonDerived.InterpretaGetChecked(PARAMETRI, s);
                        break;

                    case "SETCHECKED":
                        ToggleButtonDerived.InterpretaSetChecked(PARAMETRI, s);
                        break;

                    case "SUBSTR":
                        StringManip.InterpretaSubStr(PARAMETRI, s);
                        break;

                    case "LENSTR":
                        StringManip.InterpretaLenStr(PARAMETRI, s);
                        break;

                    case "POSSTR":
                        StringManip.InterpretaPosStr(PARAMETRI, s);
                        break;

                    case "TOUPPERSTR":
                        StringManip.InterpretaToUpperStr(PARAMETRI, s);
                        break;

                    case "TOLOWERSTR":
                        StringManip.InterpretaToLowerStr(PARAMETRI, s);
                        break;

                    case "TRIMSTR":
                        StringManip.InterpretaTrimStr(PARAMETRI, s);
                        break;

                    case "REPLACESTR":
                        StringManip.InterpretaReplaceStr(PARAMETRI, s);
                        break;

                    case "GETAPPFOLDER":
                        Interoperation.InterpretaGetAppFolder(PARAMETRI, s);
                        break;

                    case "GETIMAGESOURCE":
                        ImageDerived.InterpretaGetImageSource(PARAMETRI, s);
                        break;

                    case "SETIMAGESOURCE":
                        ImageDerived.InterpretaSetImageSource(PARAMETRI, s);
                        break;

                    case "SETIMAGESTRETCHMODE":
                        ImageDerived.InterpretaSetImageStretchMode(PARAMETRI, s);
                        break;

                    case "CREATEMENU":
                        ContextMenuDerived.InterpretaCreateMenu(PARAMETRI, s);
                        break;

                    case "CREATEMENUITEM":
                        ContextMenuDerived.InterpretaCreateMenuItem(PARAMETRI, s);
                        break;

                    case "ADDMENUITEM":
                        ContextMenuDerived.InterpretaAddMenuItem(PARAMETRI, s);
                        break;
                }
                // Reached only when the handler finished without throwing, so failed lines do not
                // update the statistics.
                Interoperation.UpdateStats(s);
            }
            catch (Exception)
            {
                // Catches every exception type, so a bad line never propagates to the caller of
                // Execute. The message names the script and quotes the whole instruction text.
                MessageBox.Show("Error on the script " + s.Name + " on the row \"" + Instruction + "\"", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion Metodi
    }
}
