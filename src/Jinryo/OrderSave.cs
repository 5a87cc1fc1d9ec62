/*
 * Saves an order through OrderSaveBase in a fixed order. TablesCreate first makes sure the needed
 * tables exist, SetStructs fills the structures, and SaveJr writes first. A zero jr.Auto stops
 * everything with a return of 0. After SetJyStruct agrees to continue, an existing record found by
 * GetJyAuto is reused; otherwise SaveJy writes a new one and its follow-up writes run. The method
 * returns jy.Auto as a long.
 */
using lanviNix;
using cspModels;
using System;
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dapper;
using System.Data.SqlClient;
using ConvenientLib;
namespace lanviNix.Jinryo
{
    #region OrderSave 
    public class OrderSave : OrderSaveBase
    {
        private void SetStructs()
        {
            SetStructWj();
            SetStructBh();
            SetStructIt();
            SetStructJr();

        }

        public OrderSave(OrderLocation loc, object data, cspVarSetup.clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal, string ysCode, string EMRSignAuto) : base(loc, data, mUsrR, saup, ymd, chart, weibgu, yuhyung, jinchal, ysCode, EMRSignAuto)
        {

        }

        /// <summary>
        /// Passes a null notSchedule. Because null is not "1", SaveSd still runs.
        /// </summary>
        public long Save()
        {
            return Save(null);
        }

        public long Save(string notSchedule)
        {
            TablesCreate();

            SetStructs();

            SaveJr();

            // A zero key after SaveJr means nothing else is written and the caller receives 0.
            if (jr.Auto == 0)
            {
                return 0;
            }


            if (SetJyStruct(notSchedule))
            {
                jy.Auto = GetJyAuto();
                // The block below runs only when no existing record matched JyWhereQuery. When one
                // exists, its Auto is kept and only SaveSd, SaveHistory and SaveJrInfo run.
                if (jy.Auto == 0)
                {
                    if (SaveJy() > 0)
                    {
                        SyData.Replace("A",loc.ToString(),this.jinryoDB, this.ymd, false, (long)Math.Round(jy.Auto));
                        JiData.Replace(this.jinryoDB, this.jy.Ymd, false, (long)Math.Round(jy.Auto));
                        SaveMd();
                        // SaveCh's returned key is handed to SavePtList, so those two calls must
                        // stay in this order.
                        if (loc == OrderLocation.물리치료실)
                        {
                           long auto = SaveCh(notSchedule);
                            SavePtList(notSchedule, auto);
                            SaveGd(notSchedule);
                        }
                        UpdateJrEtc12();
                    }

                }

                // Only the exact string "1" skips SaveSd. Null, empty or any other value lets it
                // run.
                if (notSchedule != "1")
                {
                    SaveSd();
                }

                SaveHistory();
                SaveJrInfo();
            }
            return (long)Math.Round(jy.Auto);

        }

        /// <summary>
        /// Can be called on its own. It fills the structures first when jr.Chart is still empty,
        /// and it forwards to the base only for 물리치료실 with jr.Weibgu equal to "2".
        /// </summary>
        public void SaveSd()
        {
            if (string.IsNullOrEmpty(jr.Chart))
            {
                SetStructs();
            }
            if (loc == OrderLocation.물리치료실 && jr.Weibgu == "2")
            {
                base.SaveSd();
            }
        }

        public long GetJyAuto()
        {
            // Selects only the jy_auto column with JyWhereQuery. Save reads a result of 0 as no
            // existing record.
            return (long)Math.Round(JyData.GetModel(jinryoDB, jyTbl, "jy_auto", JyWhereQuery).Auto);
        }

        private void TablesCreate()
        {
            // When hanbang is true, the template names become "hjinryo" and "hhistory"; otherwise
            // they stay "jinryo" and "history". Six tables in jinryoDB use the jinryo name and
            // ddTbl in WSREC.DBDir uses the history name.
            string sPre = (hanbang ? "h" : "");
            string sjTbl = sPre + "jinryo";
            string sdTbl = sPre + "history";

            List<cspVarSetup.clsVarSetup.CreateTableRecord> Contents = new List<cspVarSetup.clsVarSetup.CreateTableRecord>()
            {
                new cspVarSetup.clsVarSetup.CreateTableRecord(jinryoDB, jrTbl, sjTbl),
                new cspVarSetup.clsVarSetup.CreateTableRecord(jinryoDB, jyTbl, sjTbl),
                new cspVarSetup.clsVarSetup.CreateTableRecord(jinryoDB, syTbl, sjTbl),
                new cspVarSetup.clsVarSetup.CreateTableRecord(jinryoDB, jcTbl, sjTbl),
                new cspVarSetup.clsVarSetup.CreateTableRecord(jinryoDB, jsTbl, sjTbl),
                new cspVarSetup.clsVarSetup.CreateTableRecord(jinryoDB, jiTbl, sjTbl),
                new cspVarSetup.clsVarSetup.CreateTableRecord(modCommon.WSREC.DBDir, ddTbl, sdTbl)
            };

            if (loc == OrderLocation.물리치료실)
            {
                // Only 물리치료실 also needs chTbl, which is created in WSREC.DBDir with "support" in
                // place of the prefixed name.
                Contents.Add(new cspVarSetup.clsVarSetup.CreateTableRecord(modCommon.WSREC.DBDir, chTbl, "support"));
            }
            modCommon.TableCreate(modCommon.myCon, Contents);


        }
    } 
    #endregion
}
