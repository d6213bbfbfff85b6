/*
 * Holds one SQL command text, fixed at construction, and runs it on App.DB with ExecuteCommand.
 */
using System;

namespace AnimeVision.SQL
{
    public class SQLInstruction
    {
        private string sql;
        public string SQL
        {
            get { return sql; }
        }
        public SQLInstruction(string SQL)
        {
            this.sql = SQL; 
        }
        public bool Execute()
        {
            try
            {
                App.DB.ExecuteCommand(this.SQL); 
                return true;
            } 
            catch (Exception)
            { 
                // Any exception becomes false; callers see only success or failure, not the cause.
                return false; 
            }
        }
    }
}
