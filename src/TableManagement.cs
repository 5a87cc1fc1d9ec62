/*
 * Remembers, per database and table, whether a table exists so that repeated checks avoid querying
 * the server. Instance lazily creates one shared object with rechecking of missing tables turned
 * on. Exists consults the dictionary and calls TableExists only when the cache cannot answer.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using ConvenientLib;
using cspVarSetup;
using System.Windows.Forms;
using static lanviNix.modCommon;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class TableManagement
    {
        private static TableManagement _instance;
        public static TableManagement Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TableManagement() { CheckAgainTableNotExist = true };
                }
                return _instance;
            }
        }

        Dictionary<string, (bool IsExist, DateTime CheckedTime)> _tableExDict;
        private Dictionary<string, (bool IsExist, DateTime CheckedTime)> TableExDict
        {
            get
            {
                if (_tableExDict == null)
                {
                    _tableExDict = new Dictionary<string, (bool, DateTime)>();
                }
                return _tableExDict;
            }
        }

        private string GetExKey(string database, string table)
        {
            return $"{database}|{table}";
        }
        public TableManagement()
        {
        }

        bool _CheckAgainTableNotExist;
        public bool CheckAgainTableNotExist { get => _CheckAgainTableNotExist; set => _CheckAgainTableNotExist = value; }

        public bool Exists(string database, string table)
        {
            var exister = (IsExist: false, CheckedTime: DateTime.MinValue);
            string exKey = GetExKey(database, table);
            bool exKeyExists = TableExDict.TryGetValue(exKey, out exister);
            // A found table is cached permanently, while a missing one is re-queried only when
            // rechecking is on. Example: the table is absent at the first call, so false is stored
            // with the current time. Asked again 30 seconds later, the cached false is returned;
            // asked 90 seconds later, the server is queried again.
            if (exKeyExists == false || (this.CheckAgainTableNotExist && exister.IsExist == false))
            {
                if (exKeyExists && (DateTime.Now - exister.CheckedTime).TotalSeconds < 60)
                {
                    return exister.IsExist;
                }
                exister.IsExist = TableExists(database, table);
                // Positive entries are never rechecked, so their time is left at MinValue; only
                // negative results need a timestamp for the 60-second window.
                exister.CheckedTime = exister.IsExist ?
                    DateTime.MinValue : DateTime.Now;
                TableExDict[exKey] = exister;
            }

            return exister.IsExist;
            
        }
    }
}
