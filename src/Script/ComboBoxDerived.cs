/*
 * Sets IsEditable on the combo box named by the first parameter, from the second parameter
 * evaluated and converted to bool.
 */
using System;
using System.Windows.Controls;

namespace AnimeVision.Script
{
    static class ComboBoxDerived
    {
        internal static void InterpretaSetComboBoxEditable(string[] Parametri, Script s)
        {
            ComboBox cmb = (ComboBox)s.FindObject(Parametri[0]).Data;
            cmb.IsEditable = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
        }
    }
}
