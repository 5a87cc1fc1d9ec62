/*
 * Reads and updates rows in MySQL tables whose names are built at run time: ch, la and jy tables,
 * a gd table named from a division code, and the ys table. GetChAuto and YakGuk.GetChAutoFromJoje
 * look up the key of one ch row. GdChkUpdate rolls the check flags of the ch rows (and, for gd03,
 * the la rows) linked to one gd row into status codes and writes them back to that gd row.
 * DCOutageSetting flags a ch row and copies it, with some columns overridden, through INSERT ...
 * SELECT. JojeChk, IsJojeChecked, HyangCheck and nimsEndExist answer yes/no or classification
 * questions. Every query runs on the shared modCommon.myCon connection, and several branches read
 * settings from modCommon.WSREC.
 */
using Dapper;
using DevComponents.DotNetBar.SuperGrid;
using FarPoint.Win.Spread;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using cspModels.Cs2002;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    	/// <summary>
    	/// Static helpers over the ch/gd/la/jy/ys tables; the class holds no state of its own.
    	/// </summary>
    	public class clsJiwon
	{

		/// <summary>
		/// Returns null or empty input unchanged; any other value goes through
		/// MySqlHelper.EscapeString before it is placed between single quotes in a concatenated
		/// query.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return string.IsNullOrEmpty(value) ? value : MySqlHelper.EscapeString(value);
		}

		/// <summary>
		/// Returns ch_auto of the first ch row matching the two auto keys and the division code, or
		/// 0 when no row matches; jrAuto and jyAuto are pasted into the SQL as they are given.
		/// </summary>
		public static double GetChAuto(string chTbl, string jrAuto, string jyAuto, string bCode, bool Hanbang = false)
		{
			
			string Query;
			double res = 0;
			
			Query = " SELECT ch_auto, ch_joje FROM " + chTbl;
			Query = Query + " WHERE ch_jrauto = " + jrAuto + " ";
			Query = Query + " AND ch_jyauto = " + jyAuto + " ";
			Query = Query + " AND ch_gubun = '" + EscapeSql(bCode) + "' ";
			// Rows with ch_outage 2 or 3, which DCOutageSetting writes on its copies, are left
			// out, so only original or outage-flagged rows are found.
			Query += " AND ch_outage IN (0, 1) ";
			
			DataTable dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
			// With several matches only the first row counts, and there is no ORDER BY to fix
			// which row that is.
			if (dt.Rows.Count > 0)
			{
				res = Conversions.ToDouble(dt.Rows[0]["ch_auto"]);
			}
			
			dt.Dispose();
			return res;
		}

		/// <summary>
		/// Finds the single non-cancelled gd row for the visit, reads its linked ch rows, and
		/// derives gd_chk, gd_okchk and (for gd03/gd20) gd_jupchk; if no gd row matches, nothing is
		/// written.
		/// </summary>
		public static void GdChkUpdate(string gubun, 
									string saup, 
									string chart, 
									string weibgu, 
									string yuhyung, 
									string jinchal, 
									string ymd,
									bool hanbang,
									bool labCheck
								)
		{
			string Query;
			// Table names come from the flag and the inputs: non-hanbang with gubun "03" gives
			// gd03, and ChTable is "ch" (or "hch") followed by the first six characters of ymd.
			var GdTable = ((hanbang == false) ? "gd" : "hgd") + gubun;
			var ChTable = ((hanbang == false) ? "ch" : "hch") + Strings.Left(ymd, 6);
			Query = $@" SELECT gd_auto FROM {GdTable} 
                  WHERE gd_saup = @saup 
                    AND gd_chart = @chart 
                    AND gd_weibgu = @weibgu 
                    AND gd_yuhyung = @yuhyung 
                    AND gd_jinchal = @jinchal
                    AND gd_ymd = @ymd
                    AND gd_dc <> '1' ";

			// Only non-hanbang gubun "20" with the 투석오더사용여부 setting on uses the three-state jupsu
			// logic below; every other case takes the else branch.
			string jupsuUse = hanbang == false && gubun == "20" && modCommon.BaseListR.투석실.투석오더사용여부 == true ? "Y" : "N";
			Gd GdData = modCommon.DpQueryFirst<Gd>(modCommon.myCon, Query, new { saup, chart, weibgu, yuhyung, jinchal, ymd }, "cs2002");

			
			if (GdData != null)
			{
				var gdAuto = GdData.Auto;
				// For gd03 only ch rows with ch_mcodegubun 'J' count; every other gd table counts
				// both 'M' and 'J'.
				var whereGd = GdTable == "gd03" ? "'J'" : "'M', 'J'";
			    Query = $@" SELECT ch_chk, ch_savechk FROM {ChTable}
                      WHERE ch_gubun = @gubun 
                        AND ch_saup = @saup 
                        AND ch_chart = @chart 
                        AND ch_weibgu = @weibgu 
                        AND ch_yuhyung = @yuhyung 
                        AND ch_jinchal = @jinchal
                        AND ch_ymd = @ymd 
                        AND ch_gdauto = {gdAuto} 
                        AND ch_dc <> '1' 
                        AND ch_mcodegubun IN ({whereGd}) ";
	
				List<Ch> listData = modCommon.DpQuery<Ch>(modCommon.myCon, Query, new { gubun, saup, chart, weibgu, yuhyung, jinchal, ymd }, "cs2002").ToList();
			    var chkCnt = false;
			    var notChkCnt = false;

			    // After this loop chkCnt means at least one trimmed Chk is "1" and notChkCnt means
			    // at least one is anything else; with no rows both stay false.
			    foreach (var listD in listData)
			    {
			        var chkValue = Strings.Trim(listD.Chk);
			        if (chkValue == "1")
			        {
			            chkCnt = true;
			        }
			        else
			        {
			            notChkCnt = true;
			        }
			    }

			    var chk = "0";
			    var okChk = "0";
			    var jupchk = "0";
			    
			    if (jupsuUse == "Y")
			    {
			        // These checks compare Chk untrimmed, unlike the loop above.
			        var existChkZero = listData.Any(x => x.Chk == "0");
			        var existChk = listData.Any(x => x.Chk == "1");
			        // Three states: a mix of "0" and "1" gives "1", only "0" gives "0", anything
			        // else gives "2"; e.g. Chk {"1","1"} gives "2", {"1","0"} gives "1", and an
			        // empty list gives "2".
			        if (existChkZero && existChk)
			        {
			            jupchk = "1";
			        }
			        else if (existChkZero)
			        {
			            jupchk = "0";
			        }
			        else
			        {
			            jupchk = "2";
			        }
			        
			        // SaveChk "0" or "" counts as not saved; the same three-state rule then sets
			        // okChk.
			        var existSavChkZero = listData.Any(x => x.SaveChk == "0" || x.SaveChk == "");
			        if (listData.Any(x => x.SaveChk == "1") && existSavChkZero)
			        {
			            okChk = "1";
			        }
			        else if (existSavChkZero)
			        {
			            okChk = "0";
			        }
			        else
			        {
			            okChk = "2";
			        }
			        
			        // gd_chk becomes "1" only when both states are "2"; an empty ch list therefore
			        // also yields chk "1".
			        chk = jupchk == "2" && okChk == "2" ? "1" : "0";
			        
			    }
			    else
			    {
			        // All rows checked (at least one) gives chk "1"/okChk "2"; a mix gives "5"/"0"
			        // for gd04 and "0"/"1" for other tables; no checked row leaves both at "0".
			        if (chkCnt && !notChkCnt)
			        {
			            chk = "1";
			            okChk = "2";
			        }
			        else if (chkCnt)
			        {
			            if (notChkCnt == true)
			            {
				            if (GdTable == "gd04")
				            {
					            chk = "5";
					            okChk = "0";
				            }
				            else
				            {
					            chk = "0";
					            okChk = "1";
				            }
			            }
			        }

	
			        // For gd03 without labCheck, jupchk is taken from the distinct la_etc4 values
			        // of the same month's la table, matching chart and ymd against fixed
			        // 8-character slices of la_key at positions 6 and 21.
			        if (GdTable == "gd03" && labCheck == false)
			        {
			            var laTbl = $"la{Strings.Left(ymd, 6)}";
			            Query = $@" SELECT DISTINCT(la_etc4) la_etc4 FROM {laTbl} 
                              WHERE la_gdauto = {gdAuto}
                                AND mid(la_key, 6, 8) = @chart
                                AND mid(la_key, 21, 8) = @ymd
                                AND la_dc <> '1' ";
			            var laData = modCommon.DpQuery<La>(modCommon.myCon, Query, new { chart, ymd }, "cs2002");
			           

			            // All la values "1" gives jupchk "2", a mix gives "1", and no "1" (or no
			            // la rows) leaves it "0".
			            if (laData.Count() > 0)
			            {
			                chkCnt = false;
			                notChkCnt = false;
			                foreach (var laD in laData)
			                {
			                    var laChk = Strings.Trim(laD.Etc4);
			                    if (laChk == "1")
			                    {
			                        chkCnt = true;
			                    }
			                    else
			                    {
			                        notChkCnt = true;
			                    }
			                }

			                if (chkCnt == true && notChkCnt == false)
			                {
			                    jupchk = "2";
			                }
			                else if (chkCnt == true)
			                {
			                    if (notChkCnt == true)
			                    {
			                        jupchk = "1";
			                    }
			                }
			            }
			        }
			    }
			   
			    

				// The computed codes are written as quoted literals onto the one gd row found by
				// gd_auto; for gd20 outside the jupsu path jupchk is still the initial "0".
				Query = $@" UPDATE {GdTable} SET 
                            gd_chk = '{chk}' 
                           ,gd_okchk = '{okChk}' ";
				if (GdTable == "gd03" || GdTable == "gd20")
				{
					Query += $@",gd_jupchk = '{jupchk}' ";
				}
				Query += $@" WHERE gd_auto = {gdAuto}  ";
				// The write goes to the WSREC.DBDir database, while the two reads above name
				// "cs2002".
				modCommon.DpExecute(modCommon.myCon, Query, null, modCommon.WSREC.DBDir);
			}
		}
		/// <summary>
		/// Nested group of ch/jy/ys helpers.
		/// </summary>
		public class YakGuk
		{
			/// <summary>
			/// Only for non-hanbang code "01": returns ch_auto of the first matching row when that
			/// row's ch_joje is 1, otherwise 0.
			/// </summary>
			public static double GetChAutoFromJoje(string chTbl, string jrAuto, string jyAuto, string bCode, bool Hanbang = false)
			{
				
				string Query;
				double res = 0;
				
				if (Hanbang == false & bCode == "01")
				{
					Query = " SELECT ch_auto, ch_joje FROM " + chTbl;
					
					Query = Query + " WHERE ch_jrauto = " + jrAuto + " ";
					Query = Query + " AND ch_jyauto = " + jyAuto + " ";
					
					Query = Query + " AND ch_gubun = '" + EscapeSql(bCode) + "' ";
					Query += " AND ch_outage IN (0, 1) ";
					
					DataTable dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
					if (dt.Rows.Count > 0)
					{
						// Only the first row's ch_joje is inspected; later matching rows are
						// ignored.
						if (Conversions.ToInteger(dt.Rows[0]["ch_joje"]) == 1)
						{
							res = Conversions.ToDouble(dt.Rows[0]["ch_auto"]);
						}
					}
					
					dt.Dispose();
					
				}
				return res;
				
			}
			/// <summary>
			/// Step one flags the source row when a given previous value differs from the current
			/// one; step two copies the source row into a new row with overridden columns:
			/// ch_outage 3 for "DC", ch_outage 2 for "감량".
			/// </summary>
			public static void DCOutageSetting(string ChTbl, int chAuto, string Gubun, double ilto, int Haesu, int Chongto, double pilto, double pHaesu, double pChongto)
			{
				
					string Query;
					List<string> Cols = new List<string>();
					List<string> Vals = new List<string>();
					
					// A previous value of 0 is never compared; e.g. pilto 3 with ilto 2 flags the
					// row, while pilto 0 with ilto 2 does not.
					if ((pilto != 0 & ilto != pilto) | (pHaesu != 0 & Haesu != pHaesu) | (pChongto != 0 & Chongto != pChongto))
					{
						
						// ch_etc9 takes the database server's current time as yyyyMMddHHmmss text.
						Query = @" UPDATE " + ChTbl + " SET ch_outage = 1, ch_etc9 = DATE_FORMAT(now(), '%Y%m%d%H%i%s') ";
						Query = Query + @" WHERE ch_auto = " + Conversions.ToString(chAuto);
						
						modCommon.My_EXECUTE(modCommon.myCon, Query, modCommon.WSREC.DBDir);
					}
					else if (Gubun == "감량")
					{
						// An unchanged "감량" call ends here with no copy; an unchanged "DC" call
						// still goes on to the copy.
						return;
					}
					
					// SHOW FIELDS returns one row per column, with the column name in "Field", so
					// the copy follows whatever columns the table has now.
					Query = " SHOW FIELDS FROM " + ChTbl;
					
					DataTable dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
					if (dt.Rows.Count > 0)
					{
						int S = 0;
						int T = 0;
						int V = 0;
						foreach (DataRow R in dt.Rows)
						{
							//SELECT에서 가져오는 Field는 Ch테이블 구조와 동일, 인덱스는 0번째부터이며 필드 명은 1번째임
							var field = Conversions.ToString(R["Field"]);
							// ch_auto is left out of both lists, so the copy does not carry the
							// source row's key value.
							if (field.ToLower() != "ch_auto")
							{
								Cols.Add(field);
								// Cols and Vals are filled in step for "DC" and "감량", one value
								// per column, because the INSERT pairs them by position.
								switch (Gubun)
								{
									case "DC":
										switch (field.ToLower())
										{
											case "ch_outage":
												{
													// The DC copy stores the current quantities, keeps
													// the previous ones in the ch_o* columns, resets
													// ch_chk to '0' and sets ch_dc to 1.
													Vals.Add("3");
													break;
												}
											case "ch_indate":
												{
													// This is client time, inserted as an unquoted
													// numeric literal.
													Vals.Add(Strings.Format(DateAndTime.Now, "yyyyMMddHHmmss"));
													break;
												}
											case "ch_chk":
												{
													Vals.Add("'0'");
													break;
												}
											case "ch_ilto":
												{
													Vals.Add(Conversions.ToString(ilto));
													break;
												}
											case "ch_haesu":
												{
													Vals.Add(Conversions.ToString(Haesu));
													break;
												}
											case "ch_chongto":
												{
													Vals.Add(Conversions.ToString(Chongto));
													break;
												}
											case "ch_oilto":
												{
													Vals.Add(Conversions.ToString(pilto));
													break;
												}
											case "ch_ohaesu":
												{
													Vals.Add(Conversions.ToString(pHaesu));
													break;
												}
											case "ch_ochongto":
												{
													Vals.Add(Conversions.ToString(pChongto));
													break;
												}
											case "ch_dc":
												{
													Vals.Add("1");
													break;
												}
											default:
												{
													// Putting the column name itself in the SELECT list
													// copies the source row's value unchanged.
													Vals.Add(field);
													break;
												}
										}
										break;
									// The 감량 copy stores the reduction, previous minus current:
									// pilto 3 and ilto 1 give ch_ilto 2.
									case "감량":
										switch (field.ToLower())
										{
											case "ch_outage":
												{
													Vals.Add("2");
													break;
												}
											case "ch_indate":
												{
													Vals.Add(Strings.Format(DateAndTime.Now, "yyyyMMddHHmmss"));
													break;
												}
											case "ch_chk":
												{
													Vals.Add("'0'");
													break;
												}
											case "ch_ilto":
												{
													Vals.Add(Conversions.ToString(pilto - ilto));
													break;
												}
											case "ch_haesu":
												{
													Vals.Add(Conversions.ToString(pHaesu - Haesu));
													break;
												}
											case "ch_chongto":
												{
													Vals.Add(Conversions.ToString(pChongto - Chongto));
													break;
												}
											case "ch_oilto":
												{
													Vals.Add(Conversions.ToString(pilto));
													break;
												}
											case "ch_ohaesu":
												{
													Vals.Add(Conversions.ToString(pHaesu));
													break;
												}
											case "ch_ochongto":
												{
													Vals.Add(Conversions.ToString(pChongto));
													break;
												}
											default:
												{
													Vals.Add(field);
													break;
												}
										}
										break;
								}
								
							}
						}
						//일수, 일투를 변경해버리면 재계산에 불리하기 때문에, 원본과 수정된 수치를 남겨두는 부분이 필요해서 만듦
						
						if (Gubun == "DC")
						{
							// The source row's gd/jr/jy keys are read only if it has ch_dc '1';
							// otherwise S, T and V stay 0.
							Query = " SELECT ch_gdauto, ch_jrauto, ch_jyauto, ch_outage FROM " + ChTbl;
							Query = Query + " WHERE ch_auto = " + Conversions.ToString(chAuto);
							Query += " AND ch_dc = '1' ";
							
							dt.Dispose();
							dt = null;
							
							dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
							if (dt.Rows.Count > 0)
							{
								S = Conversions.ToInteger(dt.Rows[0]["ch_gdauto"]);
								T = Conversions.ToInteger(dt.Rows[0]["ch_jrauto"]);
								V = Conversions.ToInteger(dt.Rows[0]["ch_jyauto"]);
							}
							
							dt.Dispose();
							dt = null;
							
							// If a DC copy (outage 3, dc '1') already exists for the same keys,
							// the method returns without inserting, so a row gets at most one DC
							// copy.
							Query = " SELECT 1 FROM " + ChTbl;
							Query = Query + " WHERE ch_gdauto = " + Conversions.ToString(S);
							Query = Query + " AND ch_jrauto = " + Conversions.ToString(T);
							Query = Query + " AND ch_jyauto = " + Conversions.ToString(V);
							Query += " AND ch_outage = 3 ";
							Query += " AND ch_dc = '1' ";
							
							dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
							if (dt.Rows.Count > 0)
							{
								dt.Dispose();
								dt = null;
								return;
							}
							
						}
						
						// INSERT ... SELECT reads the source row from the same table by ch_auto
						// and writes the overridden copy.
						Query = " INSERT INTO " + ChTbl + "(" + string.Join(",", Cols.ToArray()) + ") ";
						Query = Query + " SELECT " + string.Join(",", Vals.ToArray()) + " FROM " + ChTbl;
						Query = Query + " WHERE ch_auto = " + Conversions.ToString(chAuto);
						
						modCommon.My_EXECUTE(modCommon.myCon, Query, modCommon.WSREC.DBDir);
						
					}
					
					if (dt != null)
					{
						dt.Dispose();
					}
					dt = null;
				
			}

			/// <summary>
			/// Returns true when a non-cancelled ch row with outage 0 or 1 matches the drug and
			/// visit and is flagged ch_chk '1' (when ChkChk) or ch_joje '1'; ilto and haesu are set
			/// from that row even if lock rules later turn the result false.
			/// </summary>
			public static bool JojeChk(string Yscode, int jrAuto, int jyAuto, string Chart, string Ymd, [Optional, DefaultParameterValue(false)] bool ChkChk, [Optional, DefaultParameterValue("01")] string Bu, [Optional, DefaultParameterValue(0d)] ref double ilto, [Optional, DefaultParameterValue(0)] ref int haesu, bool YongbupCheck = false)
			{
				bool res;
				string Query;
				
				// With YongbupCheck, the method returns false at once unless Setup22 is "Y" and
				// the 향정마약만 setting is on.
				if (YongbupCheck == true)
				{
					if (modCommon.WSREC.Setup22 != "Y" || modCommon.WSREC.지원데이타체크_향정마약만 == false)
					{
						return false;
					}
				}
				
				var ChTable = "ch" + Strings.Mid(Ymd, 1, 6);
				
				// A missing month table gives false without querying.
				if (TableManagement.Instance.Exists(modCommon.WSREC.DBDir, ChTable) == false)
				{
					return false;
				}
				
				Query = "SELECT ch_yscode, ch_ilto, ch_haesu FROM " + ChTable;
				Query = Query + " WHERE ch_gubun = '" + EscapeSql(Bu) + "' ";
				Query = Query + " AND ch_jrauto = " + Conversions.ToString(jrAuto);
				Query = Query + " AND ch_jyauto = " + Conversions.ToString(jyAuto);
				Query = Query + " AND ch_chart = '" + EscapeSql(Chart) + "' ";
				Query = Query + " AND ch_ymd = '" + EscapeSql(Ymd) + "' ";
				Query = Query + " AND ch_yscode = '" + EscapeSql(Yscode) + "' ";
				Query += " AND ch_dc <> '1'";
				
				if (ChkChk == true)
				{
					Query += " AND ch_chk = '1' ";
				}
				else
				{
					Query += " AND ch_joje = '1' ";
				}
				
				Query += " AND ch_outage IN (0, 1) ";
				
				DataTable dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
				if (dt.Rows.Count > 0)
				{
					res = true;
					ilto = Conversions.ToDouble(dt.Rows[0]["ch_ilto"]);
					haesu = Conversions.ToInteger(dt.Rows[0]["ch_haesu"]);
					
					// Because of the early return above, val equals YongbupCheck here.
					var val = YongbupCheck == true && modCommon.WSREC.지원데이타체크_향정마약만 == true;
					
					// Lock mode "2" rejects every checked row; lock mode "1", or val, keeps the
					// result only when HyangCheck classifies the drug as 향정 or 마약.
					if (!val && ChkChk == true && modCommon.WSREC.JojeLockGubun == "2")
					{
						res = false;
					}
					else if (ChkChk == true && modCommon.WSREC.JojeLockGubun == "1" || val == true)
					{
						// Appending "" turns a DBNull code into an empty string before trimming.
						var yak_gubun = HyangCheck(Strings.Trim(Conversions.ToString(dt.Rows[0]["ch_yscode"] + "")));
						if (yak_gubun != "향정" & yak_gubun != "마약")
						{
							res = false;
						}
					}
					
				}
				else
				{
					res = false;
				}
				
				dt.Dispose();
				
				return res;
				
			}

			/// <summary>
			/// True when the month's ch table has any row with code '01', ch_joje 1 and the given
			/// keys; unlike JojeChk there is no ch_dc or ch_outage filter, and the clause is passed
			/// to ChData.GetList as a single string.
			/// </summary>
			public static bool IsJojeChecked(string chart, string ymd, string ysCode, long jrAuto, long jyAuto)
			{
				var where = string.Format(@"
AND ch_gubun = '01'
AND ch_joje = 1
AND ch_jrauto = {0}
AND ch_jyauto = {1}
AND ch_chart = '{2}' 
AND ch_ymd = '{3}' 
AND ch_yscode = '{4}' ", jrAuto, jyAuto, EscapeSql(chart), EscapeSql(ymd), EscapeSql(ysCode));

				var chartList = ChData.GetList("ch" + Strings.Left(ymd, 6), "ch_chk", where);

				return chartList.Count > 0;
			}

			/// <summary>
			/// Returns "" for hanbang; otherwise maps the first matching ys_etc2 value "1" to "향정"
			/// and "2" to "마약", and returns "" for any other value or when no row matches.
			/// </summary>
			public static string HyangCheck(string ysCode, bool Hanbang = false)
			{
				
				string res;
				if (Hanbang == true)
				{
					res = "";
					return res;
				}
				
				string Query;
				DataTable dt;
				
				res = "";
				Query = " SELECT ys_etc2 FROM ys ";
				
				Query = Query + " WHERE ys_code = '" + EscapeSql(ysCode) + "' ";
				
				dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
				if (dt.Rows.Count > 0)
				{
					var ysEtc2 = Strings.Trim(Conversions.ToString(dt.Rows[0]["ys_etc2"] + ""));
					
					if (ysEtc2 == "1")
					{
						res = "향정";
					}
					else if (ysEtc2 == "2")
					{
						res = "마약";
					}
					
				}
				
				
				return res;
				
			}

			/// <summary>
			/// True when any non-cancelled jy row with jy_etc18 '1' matches, queried in the given
			/// DataBase rather than WSREC.DBDir.
			/// </summary>
			public static bool nimsEndExist(string DataBase, string jyTable, string Saup = "", string Weibgu = "", string Chart = "", string Yuhyung = "", string Jinchal = "", string Ymd = "", bool inMonth = false, double jyAuto = 0)
			{
				
				
				bool result;
				string Query = @" SELECT jy_etc18 FROM " + jyTable + " ";
					if (jyAuto > 0)
					{
						// A positive jyAuto selects the row by key alone and ignores every other
						// filter.
						Query = Query + " WHERE jy_auto = " + Conversions.ToString(jyAuto);
					}
					else
					{
						Query = Query + " WHERE jy_saup = '" + EscapeSql(Saup) + "' ";
						Query = Query + " AND jy_weibgu = '" + EscapeSql(Weibgu) + "' ";
						Query = Query + " AND jy_chart = '" + EscapeSql(Chart) + "' ";
						Query = Query + " AND jy_yuhyung = '" + EscapeSql(Yuhyung) + "' ";
						
						// When jyAuto is not positive, Saup must parse as an integer because it
						// indexes WKSREC; jinchal is matched only when that site's kSetup10 is "M"
						// or kSetup28 is "Y".
						if (Strings.UCase(Strings.Trim(modCommon.WKSREC[Conversions.ToInteger(Saup)].kSetup10)) == "M" | Strings.UCase(Strings.Trim(modCommon.WKSREC[Conversions.ToInteger(Saup)].kSetup28)) == "Y")
						{
							Query = Query + " AND jy_jinchal = '" + EscapeSql(Jinchal) + "' ";
						}
						
						// inMonth drops the date filter, so any row in the given table matches.
						if (inMonth == false)
						{
							Query = Query + " AND jy_ymd = '" + EscapeSql(Ymd) + "' ";
						}
					}
					
					Query += " AND jy_etc18 = '1' ";
					Query += " AND jy_dc <> '1' ";
					
					DataTable dt = modCommon.My_SELECT(modCommon.myCon, Query, DataBase);
					if (dt.Rows.Count == 0)
					{
						result = false;
					}
					else
					{
						result = true;
					}
					
					dt.Dispose();
		
				return result;
			}
		}
		
		
		/// <summary>
		/// Plain field container for print data; being a struct it is copied on assignment, while
		/// codeRecord and mixR are arrays, so a copy points to the same array.
		/// </summary>
		public struct MixPrintRecord
		{
			public string Chart;
			public string Suname;
			public string Ymd;
			public string Sex;
			public string Age;
			public string bsCode;
			public string Jinchal;
			public string flCode;
			public string flMyung;
			public double flAuto;
			public string ToIlto;
			public string Tohaesu;
			public string Yongbup;
			public string toToyakTime;
			public string time;
			public string[] codeRecord;
			public mixCodeList[] mixR;
		}
		
		/// <summary>
		/// Per-drug entry used as the element type of MixPrintRecord.mixR.
		/// </summary>
		public struct mixCodeList
		{
			public double jyAuto;
			public string ysCode;
			public string ysMyung;
			public string Ilto;
			public string Haesu;
			public string Yongbup;
			public string ToyakTimeList;
			public string toyakTimes;
			public string MyungChing;
			public string[] Times;
			public int chongto;
		}
	}
}
