/*
 * Looks up, adds, deletes and updates Fansubber rows in the shared App.DB LINQ to SQL context,
 * matching rows by their Nome value. Search is the lookup that Remove and Edit rely on. Every
 * change is written at once with SubmitChanges.
 */
using System;
using AnimeVision.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Windows;

namespace AnimeVision.Entities
{
    public class FansubberTeams
    {
        public Fansubber Search(string Nome)
        {
            var q = (from g in App.DB.Fansubbers
                     where g.Nome == Nome
                     select g).AsParallel<Fansubber>();
            // Returns null when no row has this name; if more than one row matches, Single throws
            // instead of picking one.
            Fansubber r = (q.Count<Fansubber>() > 0) ? q.Single<Fansubber>() : null;
            return r;
        }
        public bool Remove(string Nome)
        {
            Fansubber F = this.Search(Nome);
            if (F != null)
            {
                App.DB.Fansubbers.DeleteOnSubmit(F);
                App.DB.SubmitChanges();
                return true;
            }
            else return false;
        }
        public Fansubber Add(string Nome, IRCServer IC, string IRCChannel, string Website)
        {
            Fansubber f = new Fansubber();
            f.Nome = Nome; f.URL = Website; f.IRCServer1 = IC; f.IRC = IRCChannel;
            App.DB.Fansubbers.InsertOnSubmit(f);
            App.DB.SubmitChanges();
            return f;
        }
        public Fansubber Edit(string Nome, string NewNome, IRCServer IC, string IRCChannel, string Website)
        {
            // The row is found by the old name, so a rename needs both names; if the old name is
            // absent, nothing is written and null is returned.
            Fansubber f = this.Search(Nome);
            if (f != null)
            {
                f.Nome = NewNome;
                f.IRCServer1 = IC;
                f.IRC = IRCChannel;
                f.URL = Website;
                App.DB.SubmitChanges();
                return f;
            }
            return null;
        }
    }
}
