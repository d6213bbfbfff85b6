/*
 * Keeps the list of loaded scripts and routes load, start, stop and close requests to them by
 * name. Scripts come from .sap files in the Script folder under App.AppPath. LoadEnable is passed
 * to each script's Load and to the Stop call made by StopScript.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using System.Windows.Shapes;
using AnimeVision.Generic;

namespace AnimeVision.Script
{
    public class ScriptManager
    {
        List<Script> ScriptLoaded;
        private bool _LoadEnable;
        public bool LoadEnable
        {
            get { return _LoadEnable; }
            set { _LoadEnable = value; }
        }

        public ScriptManager(bool LoadEnable)
        {
           this.LoadEnable = LoadEnable;
           ScriptLoaded = new List<Script>();
        }

        public void LoadAllScript()
        {
            string[] consFiles = Directory.GetFiles(App.AppPath + "\\Script\\", "*.sap");
            foreach (string sFilePath in consFiles)
            {
                // Only the base name is passed on; LoadScript adds the folder and the .sap
                // extension back.
                LoadScript(System.IO.Path.GetFileNameWithoutExtension(sFilePath));
            }
        }

        public List<Script> GetScriptLoaded()
        {
            return ScriptLoaded;
        }

        public Script GetScript(string Name)
        {
            // Extension and directory are dropped and the comparison ignores case, so "Intro.sap"
            // and "intro" both find a script named Intro. With duplicates the first one loaded is
            // returned, and with no match null.
            Name = System.IO.Path.GetFileNameWithoutExtension(Name);
            Script s = ScriptLoaded.Exists(a => a.Name.ToLower() == Name.ToLower()) ? ScriptLoaded.Find(a => a.Name.ToLower() == Name.ToLower()) : null;
            return s;
        }

        public Script LoadScript(string Name)
        {
            string FilePath = App.AppPath + "\\Script\\" + Name+".sap";
            if (File.Exists(FilePath))
            {
                Script s = new Script(Name, File.ReadAllText(FilePath));
                // The name is not checked against scripts already loaded, so loading the same file
                // twice keeps two entries. The script is added to the list before Load runs.
                ScriptLoaded.Add(s);
                s.Load(LoadEnable);
                return s;
            }
            return null;
        }

        public void CloseScript(string Name)
        {
            Script s = GetScript(Name);
            if (s != null)
            {
                s.Stop(false);
                 ScriptLoaded.Remove(s);
            }
         }

        public bool ScriptIsRunning(string Name)
        {
            Script s = GetScript(Name);
            return s != null && s.Running;
        }

        public bool RunScript(string Name)
        {
            Script s = GetScript(Name);
            if (s != null)  
            {
                s.Start();
                return true;
            }
            return false;
        }
        public void StopScript(string Name)
        {
            Script s = GetScript(Name);
            if (s != null)
                s.Stop(LoadEnable);
        }

        internal void StopAll()
        {
            // Every script is stopped with false but stays in the list, whereas CloseScript also
            // removes it.
            foreach (Script s in ScriptLoaded)
                s.Stop(false);
        }
    }
}
