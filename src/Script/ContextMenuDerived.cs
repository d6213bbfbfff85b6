/*
 * Script command handlers that build WPF context menus. Two of them create a named control and
 * store it as a script variable under their first parameter; the third looks up a menu and an item
 * and links them.
 */
using System.Windows;

using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using AnimeVision.Generic;

namespace AnimeVision.Script
{
    static class ContextMenuDerived
    {
        internal static void InterpretaCreateMenu(string[] Parametri, Script s)
        {
            ContextMenu m = new ContextMenu();
            m.Name = Parametri[0];
            s.ChangeOrCreateVariable(m,Parametri[0],false);
        }

        internal static void InterpretaCreateMenuItem(string[] Parametri, Script s)
        {
            MenuItem me = new MenuItem();
            me.Name = Parametri[0];
            me.Header = s.ExecuteIfOperation(Parametri[1]);
            s.ChangeOrCreateVariable(me, Parametri[0],false);
        }

        internal static void InterpretaAddMenuItem(string[] Parametri, Script s)
        {
            // Both parameters are evaluated through the script, so the menu and the item must have
            // been created first. Each cast throws if its value is of another type.
            ContextMenu m = (ContextMenu)s.ExecuteIfOperation(Parametri[0]);
            MenuItem mi = (MenuItem)s.ExecuteIfOperation(Parametri[1]);
            m.Items.Add(mi);
        }
    }
}
