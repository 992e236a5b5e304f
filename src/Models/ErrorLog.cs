/*
 * A Key/Value error entry with two factory methods that each build a new one-entry list. They read
 * no instance state, so callers create a throwaway ErrorLog to call them, as ApiService does.
 */
using System.Collections.Generic;

namespace ZensaNex.CydeLio.App.Models
{
    class ErrorLog
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public List<ErrorLog> Ok()
        {
            var lst = new List<ErrorLog>();
            var log = new ErrorLog();
            log.Key = "ok";
            lst.Add(log);
            return lst;
        }

        public List<ErrorLog> NewLog(string Key, string Value)
        {
            var lst = new List<ErrorLog>();
            var log = new ErrorLog();
            log.Key = Key;
            log.Value = Value;
            lst.Add(log);
            return lst;
        }
    }
}
