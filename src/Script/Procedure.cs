using System.Collections.Generic;

namespace AnimeVision.Script
{
    public class Procedure
    {
        string name;
        List<Istruzione> istructions;

        public Procedure()
        {
            this.Name = "";
            this.Istructions = new List<Istruzione>();
        }

        public string Name { get => name; set => name = value; }
        public List<Istruzione> Istructions { get => istructions; set => istructions = value; }

        public void Execute(Script s)
        {
            foreach (Istruzione i in Istructions)
                i.Execute(s);
        }
    }
}
