/*
 * Holds one row of bl_ columns as a struct, with single values in string fields and a long, and
 * per-part values in dictionaries keyed "b", "l", "d" and "k". The two constructors, one over an
 * IDataReader and one over a DataRow, take the same path. Each resets the struct, creates empty
 * dictionaries through Init, then reads every column by a fixed name, trimming it and using an
 * empty string when the column is absent (0 for bl_auto). Per-part columns follow the pattern
 * bl_{part}_{field}, so bl_k_calory lands in calory["k"]. Both constructors end by setting
 * hasData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ConvenientLib.Common.Extensions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// A default or parameterless instance has null dictionaries and hasData false. Because this is
    /// a struct, assigning it copies the dictionary references, so entries added through one copy
    /// are visible through every copy.
    /// </summary>
    public struct BesikListModel
    {
        /// <summary>
        /// Read from bl_auto with Conversions.ToLong; when the column is absent the lookup yields
        /// null and the value becomes 0.
        /// </summary>
        public long auto;
        /// <summary>
        /// 예약번호
        /// </summary>
        public string yh;
        /// <summary>
        /// This field and the string fields down to nai come from the column of the same name with
        /// a bl_ prefix (here bl_saup). They are trimmed, and they are empty rather than null when
        /// the column is absent.
        /// </summary>
        public string saup;
        public string chart;
        public string ymd;
        public string ibymd;
        public string bscode;
        /// <summary>
        /// 수진자명
        /// </summary>
        public string suname;
        public string sex;
        public string nai;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> chk;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> gubun;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> name;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> bgubun;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> bname;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> calory;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> inuser;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> indate;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> upuser;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> update;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> user;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> date;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> cancel;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> causer;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> cadate;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> memo;
        /// <summary>
        /// b,l,d,k
        /// </summary>
        public Dictionary<string, string> changed;

        /// <summary>
        /// ycheck through ydcdate each come from one column, bl_ycheck through bl_ydcdate, with the
        /// same trimming and empty-string default as the other string fields.
        /// </summary>
        public string ycheck;

        public string yuser;

        public string ydate;

        public string ymemo;

        public string yupuser;

        public string yupdate;

        public string ydc;

        public string ydcuser;

        public string ydcdate;

        /// <summary>
        /// etc1 to etc10 map in order to bl_etc1 to bl_etc10.
        /// </summary>
        public string etc1;

        public string etc2;

        public string etc3;

        public string etc4;

        public string etc5;

        public string etc6;

        public string etc7;

        public string etc8;

        public string etc9;

        public string etc10;

        /// <summary>
        /// Becomes true only at the end of a row constructor, so false marks a default instance
        /// whose dictionaries may still be null.
        /// </summary>
        public bool hasData;

        /// <summary>
        /// Replaces every dictionary field with a new empty one. On a filled instance this discards
        /// its entries, and on a copy it gives that copy its own dictionaries, leaving the
        /// original's untouched. The row constructors call it before their loops because Add on a
        /// null dictionary would throw.
        /// </summary>
        public void Init()
        {
            chk = new Dictionary<string, string>();
            gubun = new Dictionary<string, string>();
            name = new Dictionary<string, string>();
            bgubun = new Dictionary<string, string>();
            bname = new Dictionary<string, string>();
            calory = new Dictionary<string, string>();
            inuser = new Dictionary<string, string>();
            indate = new Dictionary<string, string>();
            upuser = new Dictionary<string, string>();
            update = new Dictionary<string, string>();
            user = new Dictionary<string, string>();
            date = new Dictionary<string, string>();
            cancel = new Dictionary<string, string>();
            causer = new Dictionary<string, string>();
            cadate = new Dictionary<string, string>();
            memo = new Dictionary<string, string>();
            changed = new Dictionary<string, string>();
        }

        /// <summary>
        /// Builds an instance from the reader's current row, so the reader must already be
        /// positioned on a row; only that row is read.
        /// </summary>
        public BesikListModel(IDataReader drc)
        {
            // Gives null when HasColumn reports the column absent instead of indexing the reader.
            // This lets a query that selects only some bl_ columns still build a model, with the
            // rest left at their defaults.
            Func<string, object> data = colName => drc.HasColumn(colName) ? drc[colName] : null;
            
            // A struct constructor must assign every field before calling an instance method such
            // as Init. Resetting this to the default value does that in one step and leaves every
            // field at its default before the reads below.
            this = new BesikListModel();
            // Must run before the part loop, which calls Add on these dictionaries.
            Init();
            
            // A missing column gives null here, which Conversions.ToLong turns into 0.
            auto = Conversions.ToLong(data("bl_auto"));
            // Concatenating with an empty string turns a null lookup into "" before conversion, so
            // the field is never null. Strings.Trim then strips leading and trailing spaces, so "
            // 123 " becomes "123".
            yh = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yh"), "")));
            saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_saup"), "")));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_chart"), "")));
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ymd"), "")));
            ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ibymd"), "")));
            bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_bscode"), "")));
            suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_suname"), "")));
            sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_sex"), "")));
            nai = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_nai"), "")));

            // Each letter becomes a dictionary key, and the column name is built from the letter
            // and the field. For part "l", the memo entry comes from bl_l_memo. Every dictionary
            // filled in this loop ends with exactly these four keys.
            foreach (var part in new string[] { "b", "l", "d", "k" })
            {
                // Add throws on a repeated key. That cannot happen here, because Init supplied
                // fresh dictionaries and each letter appears once in the array.
                chk.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_chk"), ""))));
                gubun.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_gubun"), ""))));
                name.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_name"), ""))));
                bgubun.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_bgubun"), ""))));
                bname.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_bname"), ""))));
                calory.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_calory"), ""))));
                inuser.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_inuser"), ""))));
                indate.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_indate"), ""))));
                upuser.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_upuser"), ""))));
                update.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_update"), ""))));
                user.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_user"), ""))));
                date.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_date"), ""))));
                cancel.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_cancel"), ""))));
                causer.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_causer"), ""))));
                cadate.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_cadate"), ""))));
                // memo is the last per-part field. Adding another one takes a dictionary field, a
                // line in Init, and an Add line here and in the DataRow constructor.
                memo.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_memo"), ""))));
            }

            // From here on, the same trimmed, empty-by-default conversion applies to single
            // columns outside the part scheme.
            ycheck = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ycheck"), "")));
            yuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yuser"), "")));
            ydate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydate"), "")));
            ymemo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ymemo"), "")));
            yupuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yupuser"), "")));
            yupdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yupdate"), "")));
            ydc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydc"), "")));
            ydcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydcuser"), "")));
            ydcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydcdate"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc5"), "")));
            etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc6"), "")));
            etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc7"), "")));
            etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc8"), "")));
            etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc9"), "")));
            etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc10"), "")));

            // Marks the struct as loaded from a row, even when none of the named columns existed
            // and every field fell back to empty or 0.
            hasData = true;
        }

        /// <summary>
        /// 디비 테이블 Besiklst를 이용한 BesikListModel 생성
        /// </summary>
        /// <param name="dRc"></param>
        public BesikListModel(DataRow dRc)
        {
            // Builds an instance from a DataRow using the same steps and column names as the
            // reader constructor, but checks the row's table columns instead of the reader. The
            // lookup takes the name as an object. It converts the name to a string for the
            // Contains check and concatenates it with an empty string for the row indexer.
            Func<object, object> data = (colNm) => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc[Conversions.ToString(Operators.ConcatenateObject(colNm,""))] : null;
            // Same reset as in the reader constructor, needed before Init can be called on this.
            this = new BesikListModel();
            Init();

            // A missing column yields null and therefore 0, matching the reader path.
            auto = Conversions.ToLong(data("bl_auto"));
            yh = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yh"), "")));
            saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_saup"), "")));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_chart"), "")));
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ymd"), "")));
            ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ibymd"), "")));
            bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_bscode"), "")));
            suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_suname"), "")));
            sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_sex"), "")));
            nai = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_nai"), "")));

            // Uses the same key set and bl_{part}_{field} names as the reader constructor.
            // Changing the letters or the name pattern in only one constructor would make the two
            // sources fill different entries.
            foreach (var part in new string[] { "b", "l", "d", "k" })
            {
                chk.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_chk"), ""))));
                gubun.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_gubun"), ""))));
                name.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_name"), ""))));
                bgubun.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_bgubun"), ""))));
                bname.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_bname"), ""))));
                calory.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_calory"), ""))));
                inuser.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_inuser"), ""))));
                indate.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_indate"), ""))));
                upuser.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_upuser"), ""))));
                update.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_update"), ""))));
                user.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_user"), ""))));
                date.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_date"), ""))));
                cancel.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_cancel"), ""))));
                causer.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_causer"), ""))));
                cadate.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_cadate"), ""))));
                memo.Add(part, Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data($"bl_{part}_memo"), ""))));
            }

            // These single columns use the same names, in the same order, as in the reader
            // constructor.
            ycheck = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ycheck"), "")));
            yuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yuser"), "")));
            ydate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydate"), "")));
            ymemo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ymemo"), "")));
            yupuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yupuser"), "")));
            yupdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_yupdate"), "")));
            ydc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydc"), "")));
            ydcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydcuser"), "")));
            ydcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_ydcdate"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc5"), "")));
            etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc6"), "")));
            etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc7"), "")));
            etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc8"), "")));
            etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc9"), "")));
            etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data("bl_etc10"), "")));

            // As in the reader constructor, set unconditionally once every column has been tried.
            hasData = true;
        }
    }
}
