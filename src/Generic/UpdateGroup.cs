/*
 * Holds a named list of Update objects kept unique by Rev: InsertUpdate adds an entry only when no
 * stored one has the same Rev, and DeleteUpdate and SearchUpdate match by Rev alone.
 */
using System.Collections.Generic;

namespace AnimeVision.Generic
{
    public class UpdateGroup
    {
        private string name;
        List<Update> updates;

        public UpdateGroup(string Nome)
        {
            this.Name = Nome;
            updates = new List<Update>();
        }

        public List<Update> Updates
        {
            get { return updates; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public bool InsertUpdate(Update Value)
        {
            if (SearchUpdate(Value.Rev) == null)
            {
                Updates.Add(Value);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Removes the stored entry with the same Rev, which need not be the Value instance;
        /// returns false when none exists.
        /// </summary>
        public bool DeleteUpdate(Update Value)
        {
            Update trovato = SearchUpdate(Value.Rev);
            if (trovato != null)
            {
                Updates.Remove(trovato);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns the first update with this Rev, or null if none.
        /// </summary>
        public Update SearchUpdate(int Value)
        {
            if (Updates.Exists(delegate(Update a)
                {
                    return a.Rev == Value;
                }))
            {
                return Updates.Find(delegate(Update a)
                    {
                        return a.Rev == Value;
                    });
            }
            else return null;
        }
    }
}
