/*
 * Keeps one record of twenty text values in a mutable object. Each value sits in its own private
 * backing field behind a property whose getter returns the field and whose setter overwrites it,
 * with no checks, conversion or side effects. Any string, including null or empty, is kept exactly
 * as assigned. Every property reads null until it is set.
 */
namespace lanviNix
{
    public class SkModel2
    {
        private string _Code;
        public string Code { get => _Code; set => _Code = value; }

        /// <summary>
        /// Ymd is plain text, so no date format is parsed or enforced, and an invalid value is
        /// stored unchanged.
        /// </summary>
        private string _Ymd;
        public string Ymd { get => _Ymd; set => _Ymd = value; }

        private string _KorMyung;
        public string KorMyung { get => _KorMyung; set => _KorMyung = value; }

        private string _EngMyung;
        public string EngMyung { get => _EngMyung; set => _EngMyung = value; }

        private string _ChCode;
        public string ChCode { get => _ChCode; set => _ChCode = value; }

        private string _Kwamok;
        public string Kwamok { get => _Kwamok; set => _Kwamok = value; }

        private string _Mansung;

        public string Mansung { get => _Mansung; set => _Mansung = value; }

        private string _Jungji;

        public string Jungji { get => _Jungji; set => _Jungji = value; }

        private string _Username;
        public string Username { get => _Username; set => _Username = value; }

        private string _Imperfect;

        public string Imperfect { get => _Imperfect; set => _Imperfect = value; }

        private string _Sex;
        public string Sex { get => _Sex; set => _Sex = value; }

        private string _Etc1;
        public string Etc1 { get => _Etc1; set => _Etc1 = value; }

        private string _Etc2;
        public string Etc2 { get => _Etc2; set => _Etc2 = value; }

        private string _Etc3;
        public string Etc3 { get => _Etc3; set => _Etc3 = value; }

        /// <summary>
        /// AgeMax and AgeMin are strings, so nothing compares them as numbers. Values such as "30"
        /// or "abc" are both accepted, and nothing stops AgeMin from exceeding AgeMax.
        /// </summary>
        private string _AgeMax;

        public string AgeMax { get => _AgeMax; set => _AgeMax = value; }

        private string _AgeMin;

        public string AgeMin { get => _AgeMin; set => _AgeMin = value; }

        private string _NotMain;

        public string NotMain { get => _NotMain; set => _NotMain = value; }

        /// <summary>
        /// Etc4 to Etc6 work like Etc1 to Etc3. The class never reads any of them, so their meaning
        /// lies only with the code that fills them.
        /// </summary>
        private string _Etc4;

        public string Etc4 { get => _Etc4; set => _Etc4 = value; }

        private string _Etc5;

        public string Etc5 { get => _Etc5; set => _Etc5 = value; }

        private string _Etc6;

        public string Etc6 { get => _Etc6; set => _Etc6 = value; }
    }
}
