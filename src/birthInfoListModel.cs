/*
 * Holds one birth-information record as plain string properties and fills it from a DataRow whose
 * columns carry a "bil" prefix. Callers either call Initialize to reset every field to an empty
 * value or call dataReadFromDr to load a row. While loading, the two jumin columns go through
 * modCommon.DecryptValue with the row's encType, and motherBirthDay is derived from the decrypted
 * motherJumin. Key is then built from the loaded fields, so it reflects only the row most recently
 * read.
 */
using System;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// Every property is a direct pass-through to its backing field, with no validation, so any
    /// value set by a caller is kept as given.
    /// </summary>
    public class birthInfoListModel
    {
        /// <summary>
        /// Kept as object rather than a number because dataReadFromDr stores the raw bil_auto cell
        /// without conversion, which may be a database null rather than an integer.
        /// </summary>
        private object _Auto;
        private string _Saup;
        private string _yoyangKiho;
        private string _motherJumin;
        private string _motherName;
        private string _babyJumin;
        private string _babyName;
        private string _babyBirthDay;
        private string _babySex;
        private string _babyGubun;
        private string _babySeq;
        private string _birthTime;
        private string _Status;
        private string _encType;
        private string _cancelReason;
        private string _Dc;
        private string _inDate;
        private string _upDate;
        private string _dcDate;
        private string _inUser;
        private string _upUser;
        private string _dcUser;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;
        private string _Key;
        private string _motherBirthDay;
        private string _makeDate;
        private string _submitDate;

        /// <summary>
        /// Sets only Auto, to a boxed 0; every string field stays null until Initialize or
        /// dataReadFromDr runs.
        /// </summary>
        public birthInfoListModel()
        {
            this.Auto = 0;
        }

        public object Auto { get => _Auto; set => _Auto = value; }
        public string Saup { get => _Saup; set => _Saup = value; }
        public string yoyangKiho { get => _yoyangKiho; set => _yoyangKiho = value; }
        public string motherJumin { get => _motherJumin; set => _motherJumin = value; }
        public string motherName { get => _motherName; set => _motherName = value; }
        public string babyJumin { get => _babyJumin; set => _babyJumin = value; }
        public string babyName { get => _babyName; set => _babyName = value; }
        public string babyBirthDay { get => _babyBirthDay; set => _babyBirthDay = value; }
        public string babySex { get => _babySex; set => _babySex = value; }
        public string babyGubun { get => _babyGubun; set => _babyGubun = value; }
        public string babySeq { get => _babySeq; set => _babySeq = value; }
        public string birthTime { get => _birthTime; set => _birthTime = value; }
        public string Status { get => _Status; set => _Status = value; }
        public string encType { get => _encType; set => _encType = value; }
        public string cancelReason { get => _cancelReason; set => _cancelReason = value; }
        public string Dc { get => _Dc; set => _Dc = value; }
        public string inDate { get => _inDate; set => _inDate = value; }
        public string upDate { get => _upDate; set => _upDate = value; }
        public string dcDate { get => _dcDate; set => _dcDate = value; }
        public string inUser { get => _inUser; set => _inUser = value; }
        public string upUser { get => _upUser; set => _upUser = value; }
        public string dcUser { get => _dcUser; set => _dcUser = value; }
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }
        public string Etc4 { get => _Etc4; set => _Etc4 = value; }
        public string Etc5 { get => _Etc5; set => _Etc5 = value; }
        public string Key { get => _Key; set => _Key = value; }
        public string motherBirthDay { get => _motherBirthDay; set => _motherBirthDay = value; }
        public string makeDate { get => _makeDate; set => _makeDate = value; }
        public string submitDate { get => _submitDate; set => _submitDate = value; }

        /// <summary>
        /// Resets Auto to a boxed 0 and every string property to an empty string. After this call
        /// Key is "" rather than a pipe-joined value, because Key is only built in dataReadFromDr.
        /// </summary>
        public void Initialize()
        {
            this.Auto = 0;
            this.Saup = "";
            this.yoyangKiho = "";
            this.motherJumin = "";
            this.motherName = "";
            this.babyJumin = "";
            this.babyName = "";
            this.babyBirthDay = "";
            this.babySex = "";
            this.babyGubun = "";
            this.babySeq = "";
            this.birthTime = "";
            this.Status = "";
            this.encType = "";
            this.cancelReason = "";
            this.Dc = "";
            this.inDate = "";
            this.upDate = "";
            this.dcDate = "";
            this.inUser = "";
            this.upUser = "";
            this.dcUser = "";
            this.Etc1 = "";
            this.Etc2 = "";
            this.Etc3 = "";
            this.Etc4 = "";
            this.Etc5 = "";
            this.Key = "";
            this.motherBirthDay = "";
            this.makeDate = "";
            this.submitDate = "";
        }

        /// <summary>
        /// Fills every property from the row and assumes all the named columns exist. A missing
        /// column makes the DataRow indexer throw, leaving the fields before it already
        /// overwritten.
        /// </summary>
        public void dataReadFromDr(DataRow dR)
        {
            this.Auto = dR["bil_auto"];
            // Appending "" turns a DBNull or null cell into an empty string before Trim, so every
            // text field ends up non-null.
            this.Saup = (dR["bil_saup"] + "").Trim();
            this.yoyangKiho = (dR["bil_yoyangkiho"] + "").Trim();
            // encType is read before the jumin columns because both decrypt calls below pass
            // this.encType and need the current row's value rather than a previous one.
            this.encType = (dR["bil_enctype"] + "").Trim();
            // The cell is converted to a string and trimmed first, then handed to
            // modCommon.DecryptValue together with encType, and the result is stored.
            this.motherJumin = modCommon.DecryptValue((dR["bilmotherjumin"] + "").Trim(), this.encType);
            this.motherName = (dR["bil_mothername"] + "").Trim();
            this.babyJumin = modCommon.DecryptValue((dR["bilbabyjumin"] + "").Trim(), this.encType);
            this.babyName = (dR["bil_babyname"] + "").Trim();
            this.babyBirthDay = (dR["bil_babybirthday"] + "").Trim();
            this.babySex = (dR["bil_babysex"] + "").Trim();
            this.babyGubun = (dR["bil_babygubun"] + "").Trim();
            this.babySeq = (dR["bil_babyseq"] + "").Trim();
            this.birthTime = (dR["bil_birthtime"] + "").Trim();
            this.Status = (dR["bil_status"] + "").Trim();
            this.encType = (dR["bil_enctype"] + "").Trim();
            this.cancelReason = (dR["bil_cancelreason"] + "").Trim();
            this.Dc = (dR["bil_dc"] + "").Trim();
            this.inDate = (dR["bil_indate"] + "").Trim();
            this.upDate = (dR["bil_update"] + "").Trim();
            this.dcDate = (dR["bil_dcdate"] + "").Trim();
            this.inUser = (dR["bil_inuser"] + "").Trim();
            this.upUser = (dR["bil_upuser"] + "").Trim();
            this.dcUser = (dR["bil_dcuser"] + "").Trim();
            this.Etc1 = (dR["bil_etc1"] + "").Trim();
            this.Etc2 = (dR["bil_etc2"] + "").Trim();
            this.Etc3 = (dR["bil_etc3"] + "").Trim();
            this.Etc4 = (dR["bil_etc4"] + "").Trim();
            this.Etc5 = (dR["bil_etc5"] + "").Trim();
            // Must run after motherJumin is decrypted, because clsCalcModule.birthDaySeek reads
            // the stored motherJumin value.
            this.motherBirthDay = clsCalcModule.birthDaySeek(this.motherJumin);
            // Six fields are joined with "|" in a fixed order, so motherBirthDay has to be set
            // first. For example, motherName "X", motherBirthDay "D1", babyBirthDay "D2",
            // babyGubun "G", babySeq "2" and babySex "F" give "X|D1|D2|G|2|F". If all six are
            // empty, the result is "|||||".
            this.Key = this.motherName + "|" + this.motherBirthDay + "|" + this.babyBirthDay + "|" + this.babyGubun + "|" + this.babySeq + "|" + this.babySex;
        }
    }
}
