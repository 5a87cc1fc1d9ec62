/*
 * Holds the business-unit code shared by the note repositories. On every access it derives from
 * that code whether the unit is flagged Hanbang, which picks both the database name prefix and the
 * directory name passed when tables are created.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    public abstract class JinryoRepositoryBase
    {
        protected readonly string Saup;
        protected bool Hanbang
        {
            get
            {
                // Saup is parsed with Val and rounded to index WKSREC, so "03" gives 3 and a
                // non-numeric code gives 0.
                return Microsoft.VisualBasic.CompilerServices.Operators.CompareString(modCommon.WKSREC[(int)Math.Round(Conversion.Val(Saup))].kSetup11, "Y", false) == 0;
            }
        }
        protected string JinDb
        {
            get
            {
                return (Hanbang ? modCommon.WSREC.MisDir : modCommon.WSREC.JinryoDir) + Saup;
            }
        }
        protected string DataDir
        {
            get
            {
                if (Hanbang == false)
                    return "jinryo";
                return "hjinryo";
            }
        }
        public JinryoRepositoryBase(string saup)
        {
            Saup = saup;
        }

        protected static string Esc(object value) => MySqlHelper.EscapeString(Convert.ToString(value) ?? "");
    }
}
