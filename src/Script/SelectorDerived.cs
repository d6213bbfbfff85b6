/*
 * Script commands that act on WPF Selector controls stored in s.Ambiente. In each command
 * Parametri[0] names the selector, and getters push their result onto s.Stack. Items are matched
 * by an evaluated expression when Istruzione.IsIstruzione accepts the parameter, or else by
 * comparing a ListBoxItem's content text with the literal parameter. AddItem also registers new
 * items under a script name so later commands can find them.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace AnimeVision.Script
{
    static class SelectorDerived
    {

        internal static void InterpretaGetSelected(string[] Parametri, Script s)
        {

            System.Windows.Controls.Primitives.Selector selettore;

            selettore = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;
            
            // SelectedItem is null when nothing is selected, so null can be pushed.
            s.Stack.Push(selettore.SelectedItem);


        }


        internal static void InterpretaSetSelected(string[] Parametri, Script s)
        {

            System.Windows.Controls.Primitives.Selector selettore;

            selettore = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;


            // An expression selects the resulting object itself; a literal is parsed as a
            // zero-based index, e.g. "2" selects the third item.
            if (Istruzione.IsIstruzione(Parametri[1]))
            {
                object selezionato = s.ExecuteIfOperation(Parametri[1]);

                selettore.SelectedItem = selezionato;
            }
            else selettore.SelectedIndex = Convert.ToInt32(Parametri[1]);
        }


        internal static void InterpretaGetItem(string[] Parametri, Script s)
        {

            System.Windows.Controls.Primitives.Selector selettore;

            selettore = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;

            
            System.Windows.Controls.ListBoxItem item;

            // First throws when no ListBoxItem has that text, and with several matches the
            // earliest is used. Items that are not ListBoxItem are skipped.
            item = (from li in selettore.Items.OfType<System.Windows.Controls.ListBoxItem>() where li.Content.ToString() == Parametri[1] select li).First();

            s.Stack.Push(item);

        }

        internal static void InterpretaRemoveItem(string[] Parametri, Script s)
        {
            System.Windows.Controls.Primitives.Selector selettore;

            selettore = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;

            if (Istruzione.IsIstruzione(Parametri[1]))
            {
                System.Windows.Controls.Control controllo = (System.Windows.Controls.Control)s.ExecuteIfOperation(Parametri[1]);
                selettore.Items.Remove(controllo);

            }
            else
            {
                System.Windows.Controls.ListBoxItem item;

                item = (from li in selettore.Items.OfType<System.Windows.Controls.ListBoxItem>() where li.Content.ToString() == Parametri[1] select li).First();
           
                selettore.Items.Remove(item);
            }

        }

        internal static void InterpretaAddItem(string[] Parametri, Script s)
        {
            System.Windows.Controls.Primitives.Selector selettore;

            selettore = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;

            
            string cont = s.ExecuteIfOperation(Parametri[1]).ToString();


            string tag = s.ExecuteIfOperation(Parametri[2]).ToString();

            // When the tag already names a control, that control is moved into the selector and
            // cont is not used.
            if (s.Ambiente.ContainsKey(tag))
            {

                System.Windows.Controls.Control ctl;
                ctl = (System.Windows.Controls.Control)s.FindObject(tag).Data;

                // A WPF element can have only one logical parent, so a control still inside a Grid
                // is detached first; parents of other types are left as they are.
                if (ctl.Parent != null && ctl.Parent.GetType() == typeof(System.Windows.Controls.Grid))
                {
                    System.Windows.Controls.Grid griglia = (Grid)ctl.Parent;
                    griglia.Children.Remove(ctl);
                }
                selettore.Items.Add(ctl);
                
           }

            else
            {
            System.Windows.Controls.ListBoxItem itm = new System.Windows.Controls.ListBoxItem();
            itm.Content = cont;
            
            selettore.Items.Add(itm);

            Oggetto ogg = new Oggetto();
            ogg.ID = tag;
            ogg.Data =itm;

            // The new item is registered under the tag so later commands can find it through
            // FindObject.
            s.Ambiente.Add(tag, ogg);
            }

        }

    }
}
