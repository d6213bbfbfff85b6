/*
 * Connects scripts to the host application. UpdateStats writes a script's procedure,
 * instruction-row, environment-object and stack counts into the main form.
 * InsertInteroperationObjects registers constants, application windows and keys as script
 * variables. The remaining methods push the application folder onto the script stack, or read and
 * set the checked state of a ToggleButton held by a script object.
 */
namespace AnimeVision.Script {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
    using AnimeVision.Entities;
    using AnimeVision.Generic;

	/// <summary>
	/// Interoperazione per gli script
	/// </summary>
	static class Interoperation {
		internal static void UpdateStats(Script s) {
			ListBoxItem selected = (ListBoxItem)App.frmBase.lstModules.SelectedItem;
			List<ListBoxItem> items = (List<ListBoxItem>)App.frmBase.lstModules.ItemsSource;
			// True when the selected item is in the list, or when nothing is selected: a selected
			// item missing from the list compares against null and fails.
			if(selected == (items.IndexOf(selected) != -1 ? selected : null)) {
				App.frmBase.txtNProcedures.Text = s.Procedures.Count.ToString();
				// Row count is the sum of instruction counts over all procedures, e.g. procedures
				// with 3 and 5 instructions give 8.
				App.frmBase.txtRows.Text = s.Procedures.Sum(a => a.Value.Istruzioni.Count()).ToString();
				App.frmBase.txtObjects.Text = s.Ambiente.Count().ToString();
				App.frmBase.txtStack.Text = s.Stack.Count().ToString();
				App.frmBase.txtRevision.Text = Functions.GetRevision(s.Name).ToString();
				App.frmBase.txtSpeed.Text = "0";
			}
		}
		/// <summary>
		/// Inserisce oggetti utili
		/// </summary>
		/// <param name="s"></param>
		internal static void InsertInteroperationObjects(Script s) {
			//oggetti generali
			s.ChangeOrCreateVariable(Environment.NewLine, "NEWLINE", false);
			// NULL holds null data, so scripts can test values against it by name.
			s.ChangeOrCreateVariable(null, "NULL", false);
			s.ChangeOrCreateVariable(App.frmBase, "MAIN", false);
			s.ChangeOrCreateVariable(App.frmFiltri, "FILTERS", false);
			s.ChangeOrCreateVariable(App.frmSchedule, "SCHEDULER", false);
			s.ChangeOrCreateVariable(App.frmUsefulLinks, "LINKS", false);
			s.ChangeOrCreateVariable(App.frmStats, "STATS", false);
			s.ChangeOrCreateVariable(Key.Return, "RETURN", false);
			s.ChangeOrCreateVariable(Key.Escape, "ESCAPE", false);
			s.ChangeOrCreateVariable(Key.Space, "SPACE", false);
			s.ChangeOrCreateVariable(Key.Tab, "TAB", false);
		}

		/// <summary>
		/// Interpreta il getAppFolder();", limiti{(", ")}
		/// </summary>
		/// <param name="Parametri">Parametri</param>
		/// <param name="s">Script</param>
		internal static void InterpretaGetAppFolder(string[] Parametri, Script s) {
			s.Stack.Push(App.AppPath);
		}
	}
	/// <summary>
	/// Metodi che un qualsiasi controllo ToggleButton deve avere
	/// </summary>
	static class ToggleButtonDerived {
		/// <summary>
		/// Interpreta il getChecked", limiti{(", ")}
		/// </summary>
		/// <param name="Parametri">Parametri</param>
		/// <param name="s">Script</param>
		internal static void InterpretaGetChecked(string[] Parametri, Script s) {
			// The named object's Data must be a ToggleButton, or the cast throws.
			ToggleButton b = (ToggleButton)s.FindObject(Parametri[0]).Data;
			// Pushes IsChecked as a nullable bool, which is null for an indeterminate three-state
			// button.
			s.Stack.Push(b.IsChecked);
		}
		/// <summary>
		/// Interpreta il setChecked", limiti{(", ",", ")}
		/// </summary>
		/// <param name="Parametri">Parametri</param>
		/// <param name="s">Script</param>
		internal static void InterpretaSetChecked(string[] Parametri, Script s) {
			ToggleButton b = (ToggleButton)s.FindObject(Parametri[0]).Data;
			// The second parameter is evaluated as an expression, then converted to bool.
			b.IsChecked = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
		}
	}
}
