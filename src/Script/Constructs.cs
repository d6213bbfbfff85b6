namespace AnimeVision.Script {
	using System;

	/// <summary>
	/// Costrutti "conditio" e "iterativi"
	/// </summary>
	static class Constructs {
		/// <summary>
		/// Interpreta un costrutto scritto in sintassi "do se ... a ... altrimenti ..."
		/// </summary>
		/// <param name="Parametri"></param>
		/// <param name="s"></param>
		internal static void InterpretaDo(string[] Parametri, Script s) {
			// The body always runs at least once and repeats while both conditions evaluate to the
			// same boolean, whether both true or both false.
			var proc = s.FindProcedure(Parametri[2]);
			bool expr1, expr2;
			do {
				//ESECUZIONE PROCEDURA
				proc.Execute(s);
				//RIESECUZIONE TEST
				expr2 = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
				// Both tests are re-evaluated after each pass, the second one first.
				expr1 = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[0]));
			} while(expr1 == expr2);
		}

		/// <summary>
		/// Interpreta un costrutto scritto in sintassi "for ( ... ; ... ; ...) ..."
		/// </summary>
		/// <param name="Parametri"></param>
		/// <param name="s"></param>
		internal static void InterpretaFor(string[] Parametri, Script s) {
			//CREAZIONE DI UNA VARIABILE DI TIPO INT
            int varInit = Convert.ToInt32(s.ExecuteIfOperation(Parametri[1]));

			// The loop variable is created or updated by name, then reset to varInit. The bound
			// and step are evaluated once, so the body cannot change them.
			Oggetto o = s.ChangeOrCreateVariable(varInit, Parametri[0], false);
			int maxInit = Convert.ToInt32(s.ExecuteIfOperation(Parametri[2]));
			int incremento = Convert.ToInt32(s.ExecuteIfOperation(Parametri[3]));
			Procedure proc = s.FindProcedure(Parametri[4]);

			o.Data = varInit;

			// The bound is exclusive and the variable is re-read each pass. For example, init 0,
			// max 10 and step 3 runs the body at 0, 3, 6 and 9.
			while(Convert.ToInt32(o.Data) < maxInit) {
				//ESECUZIONE PROCEDURA
				proc.Execute(s);
				o.Data = Convert.ToInt32(o.Data) + incremento;
			}
		}

		/// <summary>
		/// Interpreta un costrutto scritto in sintassi "while ... while..."
		/// </summary>
		/// <param name="Parametri"></param>
		/// <param name="s"></param>
		internal static void InterpretaWhile(string[] Parametri, Script s) {
			var proc = s.FindProcedure(Parametri[2]);

			//ESECUZIONE PRIMO TEST
			bool expr1 = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[0]));
			bool expr2 = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
			// The test comes first: if the two conditions differ at the start, the body never
			// runs.
			while(expr1 == expr2) {
				//ESECUZIONE PROCEDURA
				proc.Execute(s);
				//RIESECUZIONE TEST
				expr2 = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[1]));
				expr1 = Convert.ToBoolean(s.ExecuteIfOperation(Parametri[0]));
			}
		}

		/// <summary>
		/// Interpreta un costrutto scritto in sintassi "if .. else .."
		/// </summary>
		/// <param name="Parametri"></param>
		/// <param name="s"></param>
		internal static void InterpretaIF(string[] Parametri, Script s) {
			//CALCOLO OBJ CONTROLLO
			object Var1, Var2;
			//PRENDE IF E ELSE PROCEDURE
            Var1 = s.ExecuteIfOperation(Parametri[0]);
			Var2 = s.ExecuteIfOperation(Parametri[1]);

			string Op = Parametri[2];
			Procedure ifP = s.FindProcedure(Parametri[3]);
			Procedure elseP = s.FindProcedure(Parametri[4]);

			bool ok = false;
			// Only these primitive types use CompareTo. Var2 must be the same type or CompareTo
			// throws, while a null Var2 compares as smaller. Any operator other than the four
			// below leaves ok false.
			if(Var1 != null && (Var1.GetType() == typeof(string) || Var1.GetType() == typeof(int) || Var1.GetType() == typeof(bool) || Var1.GetType()== typeof(float) || Var1.GetType() == typeof(double) || Var1.GetType() == typeof(long))) {
				var v1 = (IComparable)Var1;
				var v2 = (IComparable)Var2;
				int r = v1.CompareTo(v2);
				switch(Op) {
					case "==": ok = r == 0; break;
					case "!=": ok = !(r == 0); break;
					case "<": ok = r < 0; break;
					case ">": ok = r > 0; break;
				}
			} else if(Equals(Var1, Var2) == (Op != "!=")) {
				ok = true;
			} else {
				ok = false;
			}


			// A missing procedure is allowed; that branch is then simply skipped.
			if(ok) {
				if(ifP != null)
					ifP.Execute(s);
			} else {
				if(elseP != null)
					elseP.Execute(s);
			}
		}
	}
}
