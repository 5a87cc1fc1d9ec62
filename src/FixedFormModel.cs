/*
 * Holds one record as a flat, mutable object: an Int32 Auto, a long run of string columns
 * including Field1 through Field100, five byte array and string pairs, three user, date and byte
 * array groups under the In, Up and Dc prefixes, and Etc1 through Etc5. Every public property is a
 * plain pass-through to its own private backing field, with no validation, conversion or change
 * tracking, so any value, null included, can be stored. Three read-only flags are computed on each
 * read from Gubun, Sebugubun, Painfps and Field1, so they always reflect what those properties
 * hold at that moment. An instance is either built empty and filled through the setters, or built
 * from an IDataReader, in which case the constructor passes itself and the reader to an external
 * generic helper and does nothing else.
 */
using System;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// Has no base class beyond object, implements no interfaces and overrides nothing, so equality
    /// is by reference: two instances holding identical values still compare unequal with == or
    /// Equals.
    /// </summary>
    public class FixedFormModel
    {
        /// <summary>
        /// The only value-type member; a new instance starts with 0 here, while every string and
        /// byte array member starts as null until it is set.
        /// </summary>
        public Int32 Auto { get { return _Auto; } set { _Auto = value; } }
        /// <summary>
        /// Chart through Score and the numbered fields are kept as text exactly as assigned,
        /// including Ibymd, Ibtime and the similar pairs below; no parsing, trimming or range check
        /// happens on assignment.
        /// </summary>
        public string Chart { get { return _Chart; } set { _Chart = value; } }
        public string Weibgu { get { return _Weibgu; } set { _Weibgu = value; } }
        public string Yuhyung { get { return _Yuhyung; } set { _Yuhyung = value; } }
        public string Jinchal { get { return _Jinchal; } set { _Jinchal = value; } }
        public string Ibymd { get { return _Ibymd; } set { _Ibymd = value; } }
        public string Ibtime { get { return _Ibtime; } set { _Ibtime = value; } }
        public string Ymd { get { return _Ymd; } set { _Ymd = value; } }
        public string Time { get { return _Time; } set { _Time = value; } }
        public string Balymd { get { return _Balymd; } set { _Balymd = value; } }
        public string Baltime { get { return _Baltime; } set { _Baltime = value; } }
        /// <summary>
        /// Gubun is tested for an exact, case-sensitive match with "C1" by both IsPainFps and
        /// IsNotPain, so "c1" or "C1 " with a trailing space leaves both flags false.
        /// </summary>
        public string Gubun { get { return _Gubun; } set { _Gubun = value; } }
        /// <summary>
        /// Sebugubun feeds two flags: IsHighLisk compares it ordinally against "0", and IsPainFps
        /// needs it to equal "2" exactly.
        /// </summary>
        public string Sebugubun { get { return _Sebugubun; } set { _Sebugubun = value; } }
        /// <summary>
        /// Only IsPainFps reads this, and only the exact string "1" counts as a match.
        /// </summary>
        public string Painfps { get { return _Painfps; } set { _Painfps = value; } }
        public string Score { get { return _Score; } set { _Score = value; } }
        /// <summary>
        /// Field1 is the only numbered field that any member of this class reads; IsNotPain checks
        /// it for the exact string "2". The other numbered fields are only stored and returned.
        /// </summary>
        public string Field1 { get { return _Field1; } set { _Field1 = value; } }
        public string Field2 { get { return _Field2; } set { _Field2 = value; } }
        public string Field3 { get { return _Field3; } set { _Field3 = value; } }
        public string Field4 { get { return _Field4; } set { _Field4 = value; } }
        public string Field5 { get { return _Field5; } set { _Field5 = value; } }
        public string Field6 { get { return _Field6; } set { _Field6 = value; } }
        public string Field7 { get { return _Field7; } set { _Field7 = value; } }
        public string Field8 { get { return _Field8; } set { _Field8 = value; } }
        public string Field9 { get { return _Field9; } set { _Field9 = value; } }
        public string Field10 { get { return _Field10; } set { _Field10 = value; } }
        public string Field11 { get { return _Field11; } set { _Field11 = value; } }
        public string Field12 { get { return _Field12; } set { _Field12 = value; } }
        public string Field13 { get { return _Field13; } set { _Field13 = value; } }
        public string Field14 { get { return _Field14; } set { _Field14 = value; } }
        public string Field15 { get { return _Field15; } set { _Field15 = value; } }
        public string Field16 { get { return _Field16; } set { _Field16 = value; } }
        public string Field17 { get { return _Field17; } set { _Field17 = value; } }
        public string Field18 { get { return _Field18; } set { _Field18 = value; } }
        public string Field19 { get { return _Field19; } set { _Field19 = value; } }
        public string Field20 { get { return _Field20; } set { _Field20 = value; } }
        public string Field21 { get { return _Field21; } set { _Field21 = value; } }
        public string Field22 { get { return _Field22; } set { _Field22 = value; } }
        public string Field23 { get { return _Field23; } set { _Field23 = value; } }
        public string Field24 { get { return _Field24; } set { _Field24 = value; } }
        public string Field25 { get { return _Field25; } set { _Field25 = value; } }
        public string Field26 { get { return _Field26; } set { _Field26 = value; } }
        public string Field27 { get { return _Field27; } set { _Field27 = value; } }
        public string Field28 { get { return _Field28; } set { _Field28 = value; } }
        public string Field29 { get { return _Field29; } set { _Field29 = value; } }
        public string Field30 { get { return _Field30; } set { _Field30 = value; } }
        public string Field31 { get { return _Field31; } set { _Field31 = value; } }
        public string Field32 { get { return _Field32; } set { _Field32 = value; } }
        public string Field33 { get { return _Field33; } set { _Field33 = value; } }
        public string Field34 { get { return _Field34; } set { _Field34 = value; } }
        public string Field35 { get { return _Field35; } set { _Field35 = value; } }
        public string Field36 { get { return _Field36; } set { _Field36 = value; } }
        public string Field37 { get { return _Field37; } set { _Field37 = value; } }
        public string Field38 { get { return _Field38; } set { _Field38 = value; } }
        public string Field39 { get { return _Field39; } set { _Field39 = value; } }
        public string Field40 { get { return _Field40; } set { _Field40 = value; } }
        public string Field41 { get { return _Field41; } set { _Field41 = value; } }
        public string Field42 { get { return _Field42; } set { _Field42 = value; } }
        public string Field43 { get { return _Field43; } set { _Field43 = value; } }
        public string Field44 { get { return _Field44; } set { _Field44 = value; } }
        public string Field45 { get { return _Field45; } set { _Field45 = value; } }
        public string Field46 { get { return _Field46; } set { _Field46 = value; } }
        public string Field47 { get { return _Field47; } set { _Field47 = value; } }
        public string Field48 { get { return _Field48; } set { _Field48 = value; } }
        public string Field49 { get { return _Field49; } set { _Field49 = value; } }
        public string Field50 { get { return _Field50; } set { _Field50 = value; } }
        public string Field51 { get { return _Field51; } set { _Field51 = value; } }
        public string Field52 { get { return _Field52; } set { _Field52 = value; } }
        public string Field53 { get { return _Field53; } set { _Field53 = value; } }
        public string Field54 { get { return _Field54; } set { _Field54 = value; } }
        public string Field55 { get { return _Field55; } set { _Field55 = value; } }
        public string Field56 { get { return _Field56; } set { _Field56 = value; } }
        public string Field57 { get { return _Field57; } set { _Field57 = value; } }
        public string Field58 { get { return _Field58; } set { _Field58 = value; } }
        public string Field59 { get { return _Field59; } set { _Field59 = value; } }
        public string Field60 { get { return _Field60; } set { _Field60 = value; } }
        public string Field61 { get { return _Field61; } set { _Field61 = value; } }
        public string Field62 { get { return _Field62; } set { _Field62 = value; } }
        public string Field63 { get { return _Field63; } set { _Field63 = value; } }
        public string Field64 { get { return _Field64; } set { _Field64 = value; } }
        public string Field65 { get { return _Field65; } set { _Field65 = value; } }
        public string Field66 { get { return _Field66; } set { _Field66 = value; } }
        public string Field67 { get { return _Field67; } set { _Field67 = value; } }
        public string Field68 { get { return _Field68; } set { _Field68 = value; } }
        public string Field69 { get { return _Field69; } set { _Field69 = value; } }
        public string Field70 { get { return _Field70; } set { _Field70 = value; } }
        public string Field71 { get { return _Field71; } set { _Field71 = value; } }
        public string Field72 { get { return _Field72; } set { _Field72 = value; } }
        public string Field73 { get { return _Field73; } set { _Field73 = value; } }
        public string Field74 { get { return _Field74; } set { _Field74 = value; } }
        public string Field75 { get { return _Field75; } set { _Field75 = value; } }
        public string Field76 { get { return _Field76; } set { _Field76 = value; } }
        public string Field77 { get { return _Field77; } set { _Field77 = value; } }
        public string Field78 { get { return _Field78; } set { _Field78 = value; } }
        public string Field79 { get { return _Field79; } set { _Field79 = value; } }
        public string Field80 { get { return _Field80; } set { _Field80 = value; } }
        public string Field81 { get { return _Field81; } set { _Field81 = value; } }
        public string Field82 { get { return _Field82; } set { _Field82 = value; } }
        public string Field83 { get { return _Field83; } set { _Field83 = value; } }
        public string Field84 { get { return _Field84; } set { _Field84 = value; } }
        public string Field85 { get { return _Field85; } set { _Field85 = value; } }
        public string Field86 { get { return _Field86; } set { _Field86 = value; } }
        public string Field87 { get { return _Field87; } set { _Field87 = value; } }
        public string Field88 { get { return _Field88; } set { _Field88 = value; } }
        public string Field89 { get { return _Field89; } set { _Field89 = value; } }
        public string Field90 { get { return _Field90; } set { _Field90 = value; } }
        public string Field91 { get { return _Field91; } set { _Field91 = value; } }
        public string Field92 { get { return _Field92; } set { _Field92 = value; } }
        public string Field93 { get { return _Field93; } set { _Field93 = value; } }
        public string Field94 { get { return _Field94; } set { _Field94 = value; } }
        public string Field95 { get { return _Field95; } set { _Field95 = value; } }
        public string Field96 { get { return _Field96; } set { _Field96 = value; } }
        public string Field97 { get { return _Field97; } set { _Field97 = value; } }
        public string Field98 { get { return _Field98; } set { _Field98 = value; } }
        public string Field99 { get { return _Field99; } set { _Field99 = value; } }
        public string Field100 { get { return _Field100; } set { _Field100 = value; } }
        /// <summary>
        /// Sign and Text properties come in five numbered pairs. Byte array properties hand out and
        /// accept the array reference itself, so a caller who changes the array's contents after
        /// setting or getting it changes what this instance holds.
        /// </summary>
        public byte[] Sign1 { get { return _Sign1; } set { _Sign1 = value; } }
        public string Text1 { get { return _Text1; } set { _Text1 = value; } }
        public byte[] Sign2 { get { return _Sign2; } set { _Sign2 = value; } }
        public string Text2 { get { return _Text2; } set { _Text2 = value; } }
        public byte[] Sign3 { get { return _Sign3; } set { _Sign3 = value; } }
        public string Text3 { get { return _Text3; } set { _Text3 = value; } }
        public byte[] Sign4 { get { return _Sign4; } set { _Sign4 = value; } }
        public string Text4 { get { return _Text4; } set { _Text4 = value; } }
        public byte[] Sign5 { get { return _Sign5; } set { _Sign5 = value; } }
        public string Text5 { get { return _Text5; } set { _Text5 = value; } }
        /// <summary>
        /// The In, Up and Dc groups each pair a user string and a date string with a byte array;
        /// the dates are strings, so no format or ordering between them is enforced here.
        /// </summary>
        public string Inuser { get { return _Inuser; } set { _Inuser = value; } }
        public string Indate { get { return _Indate; } set { _Indate = value; } }
        public byte[] Insign { get { return _Insign; } set { _Insign = value; } }
        public string Upuser { get { return _Upuser; } set { _Upuser = value; } }
        public string Update { get { return _Update; } set { _Update = value; } }
        public byte[] Upsign { get { return _Upsign; } set { _Upsign = value; } }
        public string Dcuser { get { return _Dcuser; } set { _Dcuser = value; } }
        public string Dcdate { get { return _Dcdate; } set { _Dcdate = value; } }
        public byte[] Dcsign { get { return _Dcsign; } set { _Dcsign = value; } }
        public string Dc { get { return _Dc; } set { _Dc = value; } }
        public string End { get { return _End; } set { _End = value; } }
        /// <summary>
        /// Etc1 through Etc5 are stored like the other string columns; nothing in this class reads
        /// them.
        /// </summary>
        public string Etc1 { get { return _Etc1; } set { _Etc1 = value; } }
        public string Etc2 { get { return _Etc2; } set { _Etc2 = value; } }
        public string Etc3 { get { return _Etc3; } set { _Etc3 = value; } }
        public string Etc4 { get { return _Etc4; } set { _Etc4 = value; } }
        public string Etc5 { get { return _Etc5; } set { _Etc5 = value; } }
        #region 필드
        /// <summary>
        /// Backing fields, one per public property, named with the property name after the
        /// underscore; no code in this class other than the matching setters assigns them.
        /// </summary>
        private Int32 _Auto;
        private string _Chart;
        private string _Weibgu;
        private string _Yuhyung;
        private string _Jinchal;
        private string _Ibymd;
        private string _Ibtime;
        private string _Ymd;
        private string _Time;
        private string _Balymd;
        private string _Baltime;
        private string _Gubun;
        private string _Sebugubun;
        private string _Painfps;
        private string _Score;
        private string _Field1;
        private string _Field2;
        private string _Field3;
        private string _Field4;
        private string _Field5;
        private string _Field6;
        private string _Field7;
        private string _Field8;
        private string _Field9;
        private string _Field10;
        private string _Field11;
        private string _Field12;
        private string _Field13;
        private string _Field14;
        private string _Field15;
        private string _Field16;
        private string _Field17;
        private string _Field18;
        private string _Field19;
        private string _Field20;
        private string _Field21;
        private string _Field22;
        private string _Field23;
        private string _Field24;
        private string _Field25;
        private string _Field26;
        private string _Field27;
        private string _Field28;
        private string _Field29;
        private string _Field30;
        private string _Field31;
        private string _Field32;
        private string _Field33;
        private string _Field34;
        private string _Field35;
        private string _Field36;
        private string _Field37;
        private string _Field38;
        private string _Field39;
        private string _Field40;
        private string _Field41;
        private string _Field42;
        private string _Field43;
        private string _Field44;
        private string _Field45;
        private string _Field46;
        private string _Field47;
        private string _Field48;
        private string _Field49;
        private string _Field50;
        private string _Field51;
        private string _Field52;
        private string _Field53;
        private string _Field54;
        private string _Field55;
        private string _Field56;
        private string _Field57;
        private string _Field58;
        private string _Field59;
        private string _Field60;
        private string _Field61;
        private string _Field62;
        private string _Field63;
        private string _Field64;
        private string _Field65;
        private string _Field66;
        private string _Field67;
        private string _Field68;
        private string _Field69;
        private string _Field70;
        private string _Field71;
        private string _Field72;
        private string _Field73;
        private string _Field74;
        private string _Field75;
        private string _Field76;
        private string _Field77;
        private string _Field78;
        private string _Field79;
        private string _Field80;
        private string _Field81;
        private string _Field82;
        private string _Field83;
        private string _Field84;
        private string _Field85;
        private string _Field86;
        private string _Field87;
        private string _Field88;
        private string _Field89;
        private string _Field90;
        private string _Field91;
        private string _Field92;
        private string _Field93;
        private string _Field94;
        private string _Field95;
        private string _Field96;
        private string _Field97;
        private string _Field98;
        private string _Field99;
        private string _Field100;
        private byte[] _Sign1;
        private string _Text1;
        private byte[] _Sign2;
        private string _Text2;
        private byte[] _Sign3;
        private string _Text3;
        private byte[] _Sign4;
        private string _Text4;
        private byte[] _Sign5;
        private string _Text5;
        private string _Inuser;
        private string _Indate;
        private byte[] _Insign;
        private string _Upuser;
        private string _Update;
        private byte[] _Upsign;
        private string _Dcuser;
        private string _Dcdate;
        private byte[] _Dcsign;
        private string _Dc;
        private string _End;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;
        #endregion
        /// <summary>
        /// True when Sebugubun sorts after "0" under an ordinal, character-code comparison, not a
        /// numeric one. Null and "" give false; "0" compares equal, so false; "1", "2", "10" and
        /// "A" give true; "00" also gives true because it matches "0" on the shared character and
        /// is longer; "-1" and " 1" give false because '-' and space have lower codes than '0'.
        /// </summary>
        public bool IsHighLisk
        {
            get
            {
                // The ?? turns a null Sebugubun into "", which sorts before "0" and so yields a
                // negative result and false.
                return string.CompareOrdinal(Sebugubun ?? "", "0") > 0;
            }
        }
        /// <summary>
        /// True only when all three exact matches hold: Gubun "C1", Sebugubun "2" and Painfps "1".
        /// Any null, differently cased or padded value gives false. Whenever this is true,
        /// IsHighLisk is true as well, because "2" sorts after "0".
        /// </summary>
        public bool IsPainFps
        {
            get
            {
                // The && chain stops at the first mismatch, so later properties are not read once
                // an earlier test fails; the getters have no side effects, so reordering the tests
                // would not change the result.
                return Gubun == "C1" && Sebugubun == "2" && Painfps == "1";
            }
        }
        /// <summary>
        /// True when Gubun is "C1" and Field1 is exactly "2"; Sebugubun and Painfps are not
        /// consulted, so a record can report both IsNotPain and IsPainFps at once, for example with
        /// Gubun "C1", Sebugubun "2", Painfps "1" and Field1 "2".
        /// </summary>
        public bool IsNotPain
        {
            get
            {
                return Gubun == "C1" && Field1 == "2";
            }
        }
        /// <summary>
        /// Leaves every member at its default: Auto is 0 and all strings and byte arrays are null,
        /// so all three flags read false until Gubun, Sebugubun, Painfps or Field1 are set.
        /// </summary>
        public FixedFormModel() { }
        /// <summary>
        /// Does not call Read itself or check the reader for null; the helper sees whatever
        /// position the caller has moved the reader to, and any exception it raises propagates out
        /// of this constructor.
        /// </summary>
        public FixedFormModel(IDataReader dr)
        {
            // The generic argument is fixed to FixedFormModel rather than taken from the runtime
            // type, and this is the constructor's only statement, so no defaults or checks are
            // applied afterward.
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties<FixedFormModel>(this, dr);
        }
    }
}
