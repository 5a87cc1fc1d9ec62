/*
 * Writes one row to the addorder table for the jrRecord and user given at construction, addressed
 * to a set of computers. SendMessage first rebuilds the shared _computerNames list through
 * AddComputerNames. The ward kind gathers names for each station of bsCode, and the other kinds
 * use their code from GetBu. Only a non-empty list leads to the REPLACE INTO statement, and
 * clearing the list on each call lets one instance be reused.
 */
using ConvenientLib.Common.Sqls;
using cspCalculateStructure;
using cspVarSetup;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using static cspCalculateStructure.clsCalculateStructure;
using static Microsoft.VisualBasic.CompilerServices.Operators;

namespace lanviNix
{
    public class AddOrderMessageManager
    {
        private readonly jrRecord _jr;
        private readonly string _userId;
        private readonly List<string> _computerNames = new List<string>();

        private void AddComputerNamesByBsCode(string bsCode)
        {
            BsBaseData.GetStations(bsCode).ForEach(station =>
            {
                // A readonly field cannot be passed by ref, so a local referring to the same list
                // is passed instead; additions reach the shared list, but a reassignment made by
                // the callee would not reach the field.
                var computerNames = _computerNames;
                clsCommon.ComputerListSeek(ref computerNames, "11", station);
            });
        }

        private void AddComputerNamesByBu(AddOrderMessageKind kind)
        {
            var bu = GetBu(kind);
            var computerNames = _computerNames;
            clsCommon.ComputerListSeek(ref computerNames, bu, "");
        }

        private string GetBu(AddOrderMessageKind kind)
        {
            switch (kind)
            {
                case AddOrderMessageKind.약국:
                    return "01";
                case AddOrderMessageKind.검사실:
                    return "03";
                case AddOrderMessageKind.병동:
                    return "11";
                default:
                    return null;
            }
        }

        private void AddComputerNames(AddOrderMessageKind kind, string bsCode)
        {
            _computerNames.Clear();

            // The overloads without bsCode pass null, which CompareString treats like "", so for
            // the ward kind they leave the list empty and SendMessage writes nothing.
            if (kind == AddOrderMessageKind.병동)
            {
                if (CompareString(bsCode, "", false) != 0)
                {
                    AddComputerNamesByBsCode(bsCode);
                }
            }
            else
            {
                AddComputerNamesByBu(kind);
            }
        }

        private static string SqlValue(string value)
        {
            return modCommon.SqlStr(value ?? "");
        }

        public AddOrderMessageManager(jrRecord jr, string userId)
        {
            _jr = jr;
            _userId = userId;
        }

        public void SendMessage(AddOrderMessageKind kind, string message)
        {
            SendMessage(kind, message, null, null);
        }

        public void SendMessage(AddOrderMessageKind kind, string message, List<string> AddOrderGubunList = null)
        {
            SendMessage(kind, message, null, AddOrderGubunList);
        }

        public void SendMessage(AddOrderMessageKind kind, string message, string bsCode,List<string> AddOrderGubunList = null)
        {
            AddComputerNames(kind, bsCode);

            if (_computerNames.Count != 0)
            {
                var bu = GetBu(kind);
                // Ward uses "11" for the computer lookup but is stored as "00", while pharmacy and
                // lab keep "01" and "03".
                var buOfDb = (CompareString(bu, "11", false) == 0) ? "00" : bu;
                // Names "A" and "B" become "YA|YB" once joined below.
                var computerList = from x in _computerNames select $"Y{x}";

                var computers = string.Join("|", computerList);

                string ordGubun = "";
                string sql;

                if(AddOrderGubunList != null)
                {
                    // Each entry gets a trailing slash, so ["X","Y"] gives "X/Y/"; a null list
                    // leaves the text empty.
                    for (int i =0; i<AddOrderGubunList.Count;i++)
                    {
                        ordGubun += AddOrderGubunList[i] + "/";
                    }
                }
                else
                {
                    ordGubun = "";
                }
                

                // ad_etc1 holds the joined computers and ad_etc2 the gubun text, and ad_indate
                // comes from the database server clock as yyyyMMddHHmmss digits.
                sql = $@"
REPLACE INTO addorder(
ad_auto, ad_index, ad_chart, ad_ymd, ad_bscode,
ad_jinchal, ad_chk, ad_time, ad_suname, ad_username,
ad_message, ad_dc, ad_indate, ad_dcdate, ad_dcuser, 
ad_etc1, ad_etc2, ad_etc3, ad_etc4, ad_etc5 
) VALUES ( 
NULL, '{buOfDb}', '{SqlValue(_jr.Chart)}', '{SqlValue(_jr.Ymd)}', '{SqlValue(bsCode)}', 
'{SqlValue(_jr.Jinchal)}', 'Y', '{SqlValue(_jr.Time)}', '{SqlValue(_jr.Suname)}', '{SqlValue(_userId)}', 
'{SqlValue(message)}', '0', DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '', '', 
'{SqlValue(computers)}', '{SqlValue(ordGubun)}', '', '', '' 
) ";
                modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            }
        }
    }
}
