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

            System.Windows.Controls.Primitives.Selector _in;

            _in = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;
            
            s.Stack.Push(_in.SelectedItem);


        }


        internal static void InterpretaSetSelected(string[] Parametri, Script s)
        {

            System.Windows.Controls.Primitives.Selector _in;

            _in = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;


            if (Istruzione.IsIstruzione(Parametri[1]))
            {
                object lst = s.ExecuteIfOperation(Parametri[1]);

                _in.SelectedItem = lst;
            }
            else _in.SelectedIndex = Convert.ToInt32(Parametri[1]);
        }


        internal static void InterpretaGetItem(string[] Parametri, Script s)
        {

            System.Windows.Controls.Primitives.Selector _in;

            _in = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;

            
            System.Windows.Controls.ListBoxItem itema;

            itema = (from li in _in.Items.OfType<System.Windows.Controls.ListBoxItem>() where li.Content.ToString() == Parametri[1] select li).First();

            s.Stack.Push(itema);

        }

        internal static void InterpretaRemoveItem(string[] Parametri, Script s)
        {
            System.Windows.Controls.Primitives.Selector _In;

            _In = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;

            if (Istruzione.IsIstruzione(Parametri[1]))
            {
                System.Windows.Controls.Control lt = (System.Windows.Controls.Control)s.ExecuteIfOperation(Parametri[1]);
                _In.Items.Remove(lt);

            }
            else
            {
                System.Windows.Controls.ListBoxItem itema;

                itema = (from li in _In.Items.OfType<System.Windows.Controls.ListBoxItem>() where li.Content.ToString() == Parametri[1] select li).First();
           
                _In.Items.Remove(itema);
            }

        }

        internal static void InterpretaAddItem(string[] Parametri, Script s)
        {
            System.Windows.Controls.Primitives.Selector _in;

            _in = (System.Windows.Controls.Primitives.Selector)s.FindObject(Parametri[0]).Data;

            
            string cont = s.ExecuteIfOperation(Parametri[1]).ToString();


            string tag = s.ExecuteIfOperation(Parametri[2]).ToString();

            if (s.Ambiente.ContainsKey(tag))
            {

                System.Windows.Controls.Control ctl;
                ctl = (System.Windows.Controls.Control)s.FindObject(tag).Data;

                if (ctl.Parent != null && ctl.Parent.GetType() == typeof(System.Windows.Controls.Grid))
                {
                    System.Windows.Controls.Grid mod = (Grid)ctl.Parent;
                    mod.Children.Remove(ctl);
                }
                _in.Items.Add(ctl);
                
           }

            else
            {
            System.Windows.Controls.ListBoxItem itm = new System.Windows.Controls.ListBoxItem();
            itm.Content = cont;
            
            _in.Items.Add(itm);

            Oggetto ogg = new Oggetto();
            ogg.ID = tag;
            ogg.Data =itm;

            s.Ambiente.Add(tag, ogg);
            }

        }

    }
}
