/*
 * Captures handwritten signatures through a late-bound pelnodexEMRAuth.dll class, stores each
 * image in a per-year emrsign table and reads it back as an Image. Request is the core path:
 * GetSignBuffer gets the bytes, a row is written, and esAutoSeek turns the new auto-increment id
 * into a key string of a year-month prefix plus a ten-digit number. Permission and Check gate
 * saving on the mode from GetEMRSIGN, and GetEmrSignImage splits the same key back into a table
 * year and a row id.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using cspVarSetup;

namespace lanviNix
{
    public class clsSign
    {
        public clsSign()
        {
        }

        /// <summary>
        /// Escapes values placed inside quoted SQL literals; null passes through and becomes empty
        /// text when concatenated.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Deletes any leftover tmp\emrsign.jpg first, so a file found afterwards can only come
        /// from this request. EMRSignRequest is called late-bound with the image path and startup
        /// folder by reference, and paths it changes are copied back through the flag array.
        /// Returns the file's bytes, or null when no file was written, which Request treats as a
        /// refused signature.
        /// </summary>
        public static byte[] GetSignBuffer()
        {
            string imgfile = Application.StartupPath;
            string folderfile = imgfile;
            imgfile = imgfile + "\\tmp\\emrsign.jpg";
            if (File.Exists(imgfile))
            {
                File.Delete(imgfile);
            }
            object RefdllClass = modCommon.DllReflection("pelnodexEMRAuth.dll", "clsEMRAuth");
            object[] arrvar2Ref = new object[] { imgfile, folderfile };
            bool[] argblnByRefFlags81 = new bool[] { true, true };
            NewLateBinding.LateCall(RefdllClass, null, "EMRSignRequest", arrvar2Ref, null, null, argblnByRefFlags81, true);
            if (argblnByRefFlags81[0])
            {
                object obj = arrvar2Ref[0];
                imgfile = (string)Conversions.ChangeType(obj, typeof(string));
            }
            if (argblnByRefFlags81[1])
            {
                object obj = arrvar2Ref[1];
                folderfile = (string)Conversions.ChangeType(obj, typeof(string));
            }
            byte[] imgByte;
            if (File.Exists(imgfile))
            {
                imgByte = File.ReadAllBytes(imgfile);
            }
            else
            {
                imgByte = null;
            }
            return imgByte;
        }

        /// <summary>
        /// Passes modCommon.BasePath to EMRSignPadSetup by reference and stores back whatever path
        /// the call returns.
        /// </summary>
        public static void SetupSignpad()
        {
            object RefdllClass = modCommon.DllRef("pelnodexEMRAuth.dll", "clsEMRAuth", Array.Empty<object>());
            object[] arrvar2Ref = new object[] { modCommon.BasePath };
            bool[] argblnByRefFlags81 = new bool[] { true };
            NewLateBinding.LateCall(RefdllClass, null, "EMRSignPadSetup", arrvar2Ref, null, null, argblnByRefFlags81, true);
            if (argblnByRefFlags81[0])
            {
                object obj = arrvar2Ref[0];
                modCommon.BasePath = (string)Conversions.ChangeType(obj, typeof(string));
            }
        }


        /// <summary>
        /// Result of Check; EMRSIGN holds the mode from GetEMRSIGN and stays 0 when Setup240 is not
        /// "Y".
        /// </summary>
        public struct SignInfo
        {
            public int EMRSIGN;
            public string EMRSignFile;
            public string EMRSignAuto;
        }

        /// <summary>
        /// Mode 0 always allows saving. Mode 1 asks for a signature now through Request and fails
        /// if none is given. Mode 2 expects an earlier signature and fails when EMRSignAuto is
        /// blank or evaluates to 0. jinchal is filled only for users whose Bu is "06", and that
        /// makes Request also set EMRDocSignAuto.
        /// </summary>
        public static bool Permission(clsVarSetup.userRecord tUsrR, string program, string ymd, ref string EMRSignAuto, [Optional, DefaultParameterValue(null)] ref string EMRDocSignAuto)
        {
            string jinchal = Operators.CompareString(tUsrR.Bu, "06", false) == 0 ? tUsrR.Jinchal : "";
            switch (clsSign.GetEMRSIGN)
            {
                case 1:
                    string signFile = "";
                    if (!clsSign.Request(tUsrR, ymd, program, ref signFile, ref EMRSignAuto, ref jinchal, ref EMRDocSignAuto))
                    {
                        modCommon.Msg("사인을 하셔야 저장 할 수 있습니다.!!");
                        return false;
                    }
                    break;
                case 2:
                    if (Conversion.Val(EMRSignAuto) == 0.0)
                    {
                        modCommon.Msg("사인을 하셔야 저장 할 수 있습니다.!!");
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// The order of steps matters. The row is inserted with a NULL es_auto so the table assigns
        /// the id, and LAST_INSERT_ID is then read on the same myCon connection, because that value
        /// is kept per connection. Example: an auto of 42 gives a key made of the first six
        /// characters of Ymd followed by 0000000042.
        /// </summary>
        public static bool Request(clsVarSetup.userRecord tUsrR, string Ymd, string ProgNM, ref string signFile, ref string tEMRSignAuto, [Optional, DefaultParameterValue("")] ref string tPJinchal, [Optional, DefaultParameterValue("0")] ref string tEMRDocSignAuto)
        {
            byte[] SignBuffer = clsSign.GetSignBuffer();
            if (SignBuffer == null)
            {
                return false;
            }

            string tbl = "emrsign" + Strings.Left(Ymd, 4);

            modCommon.TableCreate(
                modCommon.myCon,
                "emrsign", modCommon.WSREC.DBDir, tbl);
            

            string strQuery = " REPLACE INTO " + tbl + " ";
            strQuery += " ( es_auto, es_date, es_program, es_user, es_computer, es_usernmae, es_sign, es_cert, es_etc1, es_etc2, es_etc3, es_etc4, es_etc5 ) ";
            strQuery += " VALUES ( ";
            strQuery = strQuery + " NULL, DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '" + SqlText(ProgNM) + "', '" + SqlText(tUsrR.ID) + "', '" + SqlText(modCommon.COMNAME) + "', '" + SqlText(tUsrR.Name) + "', " + modCommon.Blob_To_Str(SignBuffer) + ", '', '', '', '', '', '' ) ";
            modCommon.My_EXECUTE(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);

            double Auto = clsSign.esAutoSeek(ref tbl);
            tEMRSignAuto = Strings.Left(Ymd, 6) + Strings.Format(Conversion.Val(Auto), "0000000000");
            // Only a non-blank tPJinchal copies the new key into tEMRDocSignAuto; otherwise that
            // argument keeps its value.
            if (Operators.CompareString(Strings.Trim(tPJinchal), "", false) != 0)
            {
                tEMRDocSignAuto = tEMRSignAuto;
            }

            return true;
        }


        /// <summary>
        /// 0 when Setup240 is not "Y" (case-insensitive); otherwise 2 when trimmed Setup136 is "1",
        /// else 1.
        /// </summary>
        private static int GetEMRSIGN
        {
            get
            {
                int EMRSIGN;
                if (Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup240), "Y", false) == 0)
                {
                    EMRSIGN = Operators.CompareString(Strings.Trim(modCommon.WSREC.Setup136), "1", false) == 0 ? 2 : 1;
                }
                else
                {
                    EMRSIGN = 0;
                }
                return EMRSIGN;
            }
        }

        /// <summary>
        /// Only in mode 2, and only after the user answers Yes, does it capture a signature dated
        /// today. Request's result is not checked, so a refused signature leaves EMRSignAuto empty
        /// in the returned SignInfo. Modes 0 and 1 return without prompting.
        /// </summary>
        public static SignInfo Check(clsVarSetup.userRecord mUsrR, string PGName)
        {
            SignInfo rtnData = new SignInfo();
            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup240), "Y", false) == 0)
            {
                rtnData.EMRSIGN = GetEMRSIGN;
                if (rtnData.EMRSIGN == 2 && modCommon.Msg(" 사인을 하시겠습니까?\r\n\r\n 사인을 하지 않으면 저장(삭제) 할 수 없습니다.!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string EMRSignFile = "";
                    string EMRSignAuto = "";
                    string tPJinchal = "";
                    string tEMRDocSignAuto = "0";
                    Request(mUsrR, Strings.Format(DateTime.Now, "yyyyMMdd"), PGName, ref EMRSignFile, ref EMRSignAuto, ref tPJinchal, ref tEMRDocSignAuto);
                    rtnData.EMRSignFile = EMRSignFile;
                    rtnData.EMRSignAuto = EMRSignAuto;
                }
            }
            return rtnData;
        }

        /// <summary>
        /// Reverses the key built by Request. The first four characters name the emrsign year
        /// table, and everything from the seventh character on is the row id, which skips the two
        /// month digits. Keys shorter than ten characters or not numeric return null, as does a
        /// missing row or a DBNull es_sign.
        /// </summary>
        public static Image GetEmrSignImage(string emrSignAuto)
        {
            if (Strings.Len(emrSignAuto) < 10 || !Versioned.IsNumeric(emrSignAuto))
            {
                return null;
            }

            Image signImage = null;

            string tbl = $"emrsign{Strings.Left(emrSignAuto, 4)}";
            double auto = Conversions.ToDouble(Strings.Mid(emrSignAuto, 7));

            string strQuery = $@"
SELECT es_sign FROM {tbl} 
WHERE es_auto = {auto} ";


            System.Data.DataTable dt = modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                object value = dt.Rows[0]["es_sign"];
                if (!Information.IsDBNull(value))
                {
                    signImage = modCommon.ImgLoad((byte[])value);
                }
            }
            dt.Dispose();
            return signImage;
        }

        /// <summary>
        /// Selects LAST_INSERT_ID(), the id MySQL generated for the latest insert on this
        /// connection, and returns 0 when the query gives no rows. DataTable column lookup by name
        /// falls back to a case-insensitive match, so "esAuto" finds the esauto alias.
        /// </summary>
        private static double esAutoSeek(ref string esTbl)
        {
            System.Data.DataTable dt;
            string strQuery = " SELECT LAST_INSERT_ID() AS esauto FROM " + esTbl + " ";

            dt = modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                return 0.0;
            }
            return Conversions.ToDouble(dt.Rows[0]["esAuto"]);
        }
    }
}
