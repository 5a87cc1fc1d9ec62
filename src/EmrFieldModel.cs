/*
 * Maps one row of the emrfield table to properties and provides its read, delete and save
 * statements. Instances start empty, from an index string and gubun, or from the current row of a
 * data reader through DataReaderEx.SetProperties. GetRowColDictOfIncomplete turns the rows with
 * ef_index 2 and ef_gubun 'I' for a form code into a lookup from field name to grid position.
 * Delete removes rows by index, gubun and form code, and Save upserts every column of the
 * instance. All statements run on the shared modCommon.myCon against the "emr" database, with text
 * values placed into the SQL through SqlValue.
 */
using ConvenientLib.Common.Sqls;
using MySql.Data.MySqlClient;
using System.Data;
using static Microsoft.VisualBasic.CompilerServices.Conversions;
using System.Collections.Generic;
using static Microsoft.VisualBasic.Strings;
using System;

namespace lanviNix
{
    public class EmrFieldModel
    {

        /// <summary>
        /// Backs ef_auto; Save writes it as a bare number, so the default 0 is sent when it was
        /// never set.
        /// </summary>
        private int _Auto;
        private int _Index;
        private string _Gubun;
        private int _Dup;
        private string _Mrfcode;
        private string _Fieldname;
        /// <summary>
        /// Row and Col are the cell position that GetRowColDictOfIncomplete returns for each field
        /// name.
        /// </summary>
        private int _Row;
        private int _Col;
        /// <summary>
        /// Range1 to Range5 pair with Rgb1 to Rgb5, each stored as text in the matching ef_rangeN
        /// and ef_rgbN column; unset ones stay null and go through SqlValue on save.
        /// </summary>
        private string _Range1;
        private string _Rgb1;
        private string _Range2;
        private string _Rgb2;
        private string _Range3;
        private string _Rgb3;
        private string _Range4;
        private string _Rgb4;
        private string _Range5;
        private string _Rgb5;

        public int Auto
        {
            get
            {
                return _Auto;
            }

            set
            {
                _Auto = value;
            }
        }

        public int Index
        {
            get
            {
                return _Index;
            }

            set
            {
                _Index = value;
            }
        }

        public string Gubun
        {
            get
            {
                return _Gubun;
            }

            set
            {
                _Gubun = value;
            }
        }

        public int Dup
        {
            get
            {
                return _Dup;
            }

            set
            {
                _Dup = value;
            }
        }

        public string Mrfcode
        {
            get
            {
                return _Mrfcode;
            }

            set
            {
                _Mrfcode = value;
            }
        }

        public string Fieldname
        {
            get
            {
                return _Fieldname;
            }

            set
            {
                _Fieldname = value;
            }
        }

        public int Row
        {
            get
            {
                return _Row;
            }

            set
            {
                _Row = value;
            }
        }

        public int Col
        {
            get
            {
                return _Col;
            }

            set
            {
                _Col = value;
            }
        }

        public string Range1
        {
            get
            {
                return _Range1;
            }

            set
            {
                _Range1 = value;
            }
        }

        public string Rgb1
        {
            get
            {
                return _Rgb1;
            }

            set
            {
                _Rgb1 = value;
            }
        }

        public string Range2
        {
            get
            {
                return _Range2;
            }

            set
            {
                _Range2 = value;
            }
        }

        public string Rgb2
        {
            get
            {
                return _Rgb2;
            }

            set
            {
                _Rgb2 = value;
            }
        }

        public string Range3
        {
            get
            {
                return _Range3;
            }

            set
            {
                _Range3 = value;
            }
        }

        public string Rgb3
        {
            get
            {
                return _Rgb3;
            }

            set
            {
                _Rgb3 = value;
            }
        }

        public string Range4
        {
            get
            {
                return _Range4;
            }

            set
            {
                _Range4 = value;
            }
        }

        public string Rgb4
        {
            get
            {
                return _Rgb4;
            }

            set
            {
                _Rgb4 = value;
            }
        }

        public string Range5
        {
            get
            {
                return _Range5;
            }

            set
            {
                _Range5 = value;
            }
        }

        public string Rgb5
        {
            get
            {
                return _Rgb5;
            }

            set
            {
                _Rgb5 = value;
            }
        }

        public EmrFieldModel()
        {
        }

        public EmrFieldModel(string index, string gubun)
        {
            // ToInteger turns a null string into 0 and throws InvalidCastException on text that is
            // not a number.
            Index = ToInteger(index);
            Gubun = gubun;
        }

        public EmrFieldModel(IDataReader dr)
        {
            // Values come from the reader's current row, so Read must already have returned true,
            // as GetRowColDictOfIncomplete ensures.
            DataReaderEx.SetProperties(this, dr);
        }

        /// <summary>
        /// null becomes an empty string first, so modCommon.SqlStr never receives null and unset
        /// string properties take the same path as empty ones.
        /// </summary>
        private static string SqlValue(string value)
        {
            return modCommon.SqlStr(value ?? "");
        }

        public static Dictionary<string, (int row, int col)> GetRowColDictOfIncomplete(string mrfCode)
        {
            var sql = $@"
SELECT ef_fieldname, ef_row, ef_col FROM emrfield
WHERE ef_index = '2' 
AND ef_gubun = 'I' 
AND ef_mrfcode = '{SqlValue(mrfCode)}'";
            // The using block disposes the reader after the dictionary has been returned.
            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, "emr"))
            {
                var dict = new Dictionary<string, (int row, int col)>();
                while (dr.Read())
                {
                    var efModel = new EmrFieldModel(dr);
                    // Indexer assignment rather than Add lets a repeated field name overwrite the
                    // earlier entry, so the last row read wins; no matching rows give an empty
                    // dictionary.
                    dict[efModel.Fieldname] = (efModel.Row, efModel.Col);
                }

                return dict;
            }
        }
        public static void Delete(int index, string gubun, string mrfCode)
        {
            // Every row matching all three values is removed, not only the first.
            var sql = $@"
DELETE FROM emrfield
WHERE ef_index = '{index}'
AND ef_gubun = '{SqlValue(gubun)}' 
AND ef_mrfcode = '{SqlValue(mrfCode)}'";
            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr");
        }

        public void Save()
        {
            // When the values collide with an existing primary or unique key, ON DUPLICATE KEY
            // UPDATE overwrites all listed columns of that row with the new values instead of
            // failing; otherwise a new row is inserted.
            var sql = $@"
INSERT emrfield SET 
 ef_auto = {Auto}
, ef_index = {Index}
, ef_gubun = '{SqlValue(Gubun)}'
, ef_dup = {Dup}
, ef_mrfcode = '{SqlValue(Mrfcode)}'
, ef_fieldname = '{SqlValue(Fieldname)}'
, ef_row = {Row}
, ef_col = {Col}
, ef_range1 = '{SqlValue(Range1)}'
, ef_rgb1 = '{SqlValue(Rgb1)}'
, ef_range2 = '{SqlValue(Range2)}'
, ef_rgb2 = '{SqlValue(Rgb2)}'
, ef_range3 = '{SqlValue(Range3)}'
, ef_rgb3 = '{SqlValue(Rgb3)}'
, ef_range4 = '{SqlValue(Range4)}'
, ef_rgb4 = '{SqlValue(Rgb4)}'
, ef_range5 = '{SqlValue(Range5)}'
, ef_rgb5 = '{SqlValue(Rgb5)}'
ON DUPLICATE KEY UPDATE
ef_auto = VALUES(ef_auto)
,ef_index = VALUES(ef_index)
,ef_gubun = VALUES(ef_gubun)
,ef_dup = VALUES(ef_dup)
,ef_mrfcode = VALUES(ef_mrfcode)
,ef_fieldname = VALUES(ef_fieldname)
,ef_row = VALUES(ef_row)
,ef_col = VALUES(ef_col)
,ef_range1 = VALUES(ef_range1)
,ef_rgb1 = VALUES(ef_rgb1)
,ef_range2 = VALUES(ef_range2)
,ef_rgb2 = VALUES(ef_rgb2)
,ef_range3 = VALUES(ef_range3)
,ef_rgb3 = VALUES(ef_rgb3)
,ef_range4 = VALUES(ef_range4)
,ef_rgb4 = VALUES(ef_rgb4)
,ef_range5 = VALUES(ef_range5)
,ef_rgb5 = VALUES(ef_rgb5) ";
            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr");
        }
    }
}
