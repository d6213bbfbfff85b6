/*
 * Finds, creates and deletes IRC server rows in the shared App.DB context, keyed by address.
 * IfNotPresentAdd chains Search then Add, and ClearAllUnusedIRCS removes servers with no
 * fansubbers; Add and the cleanup commit at once.
 */
using System;
using System.Linq;

namespace AnimeVision.Entities
{
    public class IRCServers
    {

        public IRCServer Search(String Address)
        {
            var query = from g in App.DB.IRCServers
                        where g.Server == Address
                        select g;

            // Single throws if two rows share the address, so duplicates break lookups.
            return query.Count() > 0 ? query.Single() : null;
        }

        public IRCServer IfNotPresentAdd(String Address)
        {
            // The literal "None" yields null and is never stored.
            if (Address == "None")
                return null;

            var f = Search(Address);

            if (f == null)
                f = Add(Address);

            return f;
        }

        public IRCServer Add(String Address)
        {

            var i = new IRCServer();
            i.Server = Address;

            App.DB.IRCServers.InsertOnSubmit(i);
            App.DB.SubmitChanges();

            return i;
        }

        public void ClearAllUnusedIRCS()
        {
            var query = from i in App.DB.IRCServers
                        where i.Fansubbers.Count == 0
                        select i;

            App.DB.IRCServers.DeleteAllOnSubmit(query);
            App.DB.SubmitChanges();
        }

    }
}
