/*
 * A named, ordered list of script instructions. Execute runs every instruction in list order
 * against the given Script, which is what event handlers wired by InterpretaSetEvent call.
 */
using System.Collections.Generic;

namespace AnimeVision.Script
{
    public class Procedure
    {
        string name;
        List<Istruzione> istruzioni;

        public Procedure()
        {
            this.Name = "";
            this.Istruzioni = new List<Istruzione>();
        }

        public string Name { get => name; set => name = value; }
        public List<Istruzione> Istruzioni { get => istruzioni; set => istruzioni = value; }

        public void Execute(Script s)
        {
            foreach (Istruzione i in Istruzioni)
                i.Execute(s);
        }
    }
}
