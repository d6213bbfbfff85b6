/*
 * Plain settable holder for one filter condition: a Filtro, a string value, NOT and AND flags and
 * an integer Op, with no checks or logic of its own.
 */
namespace AnimeVision.Generic
{
    public class AppFilter
    {
        private Filtro filter;

        public Filtro Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        private string valore;

        public string Valore
        {
            get { return valore; }
            set { valore = value; }
        }

        private bool not;

        public bool NOT
        {
            get { return not; }
            set { not = value; }
        }

        private bool and;

        public bool AND
        {
            get { return and; }
            set { and = value; }
        }

        private int op;

        public int Op
        {
            get { return op; }
            set { op = value; }
        }

    }
}
