/*
 * Parses a script text into named procedures and runs them against a per-script variable
 * environment and a value stack. The constructor inserts the interoperation objects and then
 * splits the text into procedures between PROC and ENDPROC lines. Start runs "main" and marks the
 * script as running. Stop runs "shutdown" when the script is running, clears the environment,
 * inserts the interoperation objects again and then calls Load, which runs "load" when it is
 * enabled.
 */
using System;
using System.Collections.Generic;
using AnimeVision.Generic;

namespace AnimeVision.Script
{
    /// <summary>
    /// Definizione di un script di dato
    /// </summary>
    public class Script
    {
        #region Fields

        string name;
        /// <summary>
        /// Becomes true only after "main" has finished in Start, and false again in Stop.
        /// </summary>
        bool running;
        /// <summary>
        /// Keyed by the name that follows PROC, for example "main", "load" or "shutdown".
        /// </summary>
        Dictionary<string, Procedure> procedures;
        /// <summary>
        /// Variables of the script by name; Stop clears it and inserts the interoperation objects
        /// again.
        /// </summary>
        Dictionary<string, Oggetto> ambiente;
        /// <summary>
        /// Instructions leave their results here; ExecuteIfOperation pops the result after running
        /// an instruction.
        /// </summary>
        Stack<object> stack;

        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public bool Running
        {
            get { return running; }
            set { running = value; }
        }
        public Dictionary<string, Procedure> Procedures
        {
            get { return procedures; }
            set { procedures = value; }
        }
        public Dictionary<string, Oggetto> Ambiente
        {
            get { return ambiente; }
            set { ambiente = value; }
        }
        public Stack<object> Stack
        {
            get { return stack; }
            set { stack = value; }
        }

        #endregion

        /// <summary>
        /// The interoperation objects are inserted before the procedures are parsed.
        /// </summary>
        public Script(String Name, String Script)
        {
            this.Name = Name;
            Procedures = new Dictionary<string, Procedure>();
            Ambiente = new Dictionary<string, Oggetto>();
            Stack = new Stack<object>();

            Interoperation.InsertInteroperationObjects(this);

            IdentifyProcedures(Script);
        }

        public void IdentifyProcedures(String Script)
        {
            // Lines are split on Environment.NewLine and empty lines are dropped. Lines before the
            // first PROC or after an ENDPROC are ignored.
            string[] istruzioni = Script.Split(Functions.sepNewLine, StringSplitOptions.RemoveEmptyEntries);
            string procedura = "";

            for (int i = 0; i < istruzioni.Length; i++)
            {
                string istruzione = istruzioni[i].Trim();

                //Identifica se la linea è dichiarazione di procedura o va aggiunta alla stessa
                if (istruzione.StartsWith("PROC", StringComparison.Ordinal))
                {
                    Procedure Procedura = new Procedure();
                    // The name is the rest of the line after PROC, trimmed, so "PROC main" gives
                    // "main". A new PROC line without ENDPROC moves the following lines to the new
                    // procedure.
                    Procedura.Name = istruzione.Substring(4, istruzione.Length - 4).Trim();
                    // Dictionary.Add throws ArgumentException when two procedures have the same
                    // name.
                    Procedures.Add(Procedura.Name, Procedura);
                    procedura = Procedura.Name;
                }
                else
                    if (istruzione == "ENDPROC")
                    {
                        procedura = "";
                    }

                    else
                        if (procedura != "")
                        {
                            // Gets the procedure named by the last PROC line and appends the
                            // instruction in text order.
                            Procedure Procedura = FindProcedure(procedura);
                            Istruzione Ist = new Istruzione(istruzione);
                            Procedura.Istruzioni.Add(Ist);
                        }
            }
        }

        /// <summary>
        /// With LoadEnable false, or when no "load" procedure exists, nothing runs.
        /// </summary>
        public void Load(bool LoadEnable)
        {
            if (LoadEnable)
            {
                Procedure Procedura = FindProcedure("load");
                if (Procedura != null)
                    Procedura.Execute(this);
            }
        }

        /// <summary>
        /// Cambia una variabile
        /// </summary>
        /// <param name="data">Dato da mettere nella variabile</param>
        /// <param name="Var">Variabile da cambiare</param>
        internal Oggetto ChangeOrCreateVariable(object data, string Var, bool Deletable = false)
        {
            // An existing variable keeps its Oggetto and only its Data is replaced; otherwise a
            // new one is added under Var.
            Oggetto obj = FindObject(Var);
            if (obj != null)
            {
                obj.Data = data;
            }
            else
            {
                obj = new Oggetto();
                obj.ID = Var;
                obj.Data = data;
                Ambiente.Add(Var, obj);
            }

            // Deletable is set on every call, so an update without the argument resets it to
            // false.
            obj.Deletable = Deletable;

            return obj;
        }

        public void Stop(bool LoadEnable)
        {
            // "shutdown" runs only when the script is running, and that requires "main" to have
            // finished.
            if (Running)
            {
                Procedure Procedura = FindProcedure("shutdown");
                if (Procedura != null)
                    Procedura.Execute(this);
            }

            foreach (KeyValuePair<string, Oggetto> obj in Ambiente)
            {
                // DeleteFromForms is called on each variable before the dictionary is cleared.
                obj.Value.DeleteFromForms();
            }

            Ambiente.Clear();
            Interoperation.InsertInteroperationObjects(this);

            Running = false;
            // Stop is followed by Load, so the script returns to its loaded state with a fresh
            // environment.
            Load(LoadEnable);
        }

        /// <summary>
        /// Cerca una procedura.
        /// </summary>
        /// <param name="Name">Nome della procedura</param>
        /// <returns>La procedura trovata</returns>
        internal Procedure FindProcedure(String Name)
        {
            Procedure result;
            if (Procedures.TryGetValue(Name, out result))
                return result;
            return null;
        }

        /// <summary>
        /// Cerca una variabile nell'ambiente
        /// </summary>
        /// <param name="ID">Il nome della variabile</param>
        /// <returns>L'oggetto trovato, null altrimenti</returns>
        internal Oggetto FindObject(String ID)
        {
            Oggetto result = null;
            // A missing ID returns null; a null ID makes TryGetValue throw ArgumentNullException.
            Ambiente.TryGetValue(ID, out result);
            return result;
        }

        public void Start()
        {
            Procedure toBeExecuted = FindProcedure("main");
            if (toBeExecuted != null)
            {
                toBeExecuted.Execute(this);
                // Running is set after "main" returns, so if "main" throws, the script stays not
                // running.
                Running = true;
            }
        }

        /// <summary>
        /// Esegue l'istruzione in caso di if
        /// </summary>
        /// <param name="Operazione">Istruzione da eseguire</param>
        /// <returns>Object risultante dalla chiamata</returns>
        internal object ExecuteIfOperation(String Operazione)
        {
            // Text that is not an instruction is returned unchanged as the value.
            object tmp = Operazione;

            if (Istruzione.IsIstruzione(Operazione))
            {
                // The first and last character are removed before parsing, so a 7-character
                // operation runs its middle 5 characters.
                Istruzione istr = new Istruzione(Operazione.Substring(1, Operazione.Length - 2));
                istr.Execute(this);
                // The executed instruction must leave a value on the stack; popping an empty stack
                // throws InvalidOperationException.
                tmp = Stack.Pop();
            }

            return tmp;
        }
    }
}
