/*
 * Holds one record of mixed text, whole-number and floating-point values in a mutable object. Each
 * private field is exposed through a property that only returns or overwrites it. Nothing is
 * computed, validated or kept consistent across fields: amounts, percentages, names and date-like
 * strings are all independent. An instance is filled by assigning properties after the empty
 * constructor. Any value of the declared type, including null, negative or out-of-range numbers,
 * is stored as given.
 */
namespace lanviNix
{
    public class SnBaseInfoModel
    {
        /// <summary>
        /// Itauto is a long and starts at 0, and the setter accepts any long, including zero or
        /// negative values.
        /// </summary>
        private long _Itauto;

        /// <summary>
        /// Every string field starts as null, so readers must handle null until a value has been
        /// assigned.
        /// </summary>
        private string _Chart;

        private string _Ibymd;

        private string _Ymd;

        private string _Lastymd;

        private string _Kind;

        /// <summary>
        /// The double fields start at 0.0 and are stored without rounding, so the usual binary
        /// floating-point precision limits apply to any sums built from them.
        /// </summary>
        private double _Engagekumak;

        private double _Engagedaykumak;

        private string _Calmethod;

        private string _Calday;

        private string _Snday;

        private string _Notcalculate;

        private string _Addbigup;

        private double _Carekumak;

        private double _Caredaykumak;

        private double _Daiperkumak;

        private double _Daiperdaykumak;

        private double _Etckumak;

        private double _Etcdaykumak;

        private string _Guardianname;

        private string _Guardiantel;

        private string _Guardianname2;

        private string _Guardiantel2;

        /// <summary>
        /// The int fields start at 0. Nothing limits them to a range, so 150 or -10 is kept as is.
        /// </summary>
        private int _Dcper;

        private int _Dcbigupper;

        private int _Dccareper;

        private int _Dcdaiperper;

        private int _Dcetcper;

        private string _Chamgo;

        private string _Etc1;

        private string _Etc2;

        private string _Etc3;

        private string _Etc4;

        private string _Etc5;

        /// <summary>
        /// Does no initialization, so a new instance has Itauto 0, every double 0.0, every int 0
        /// and every string null until assigned.
        /// </summary>
        public SnBaseInfoModel()
        {
        }

        public long Itauto
        {
            get
            {
                return _Itauto;
            }

            set
            {
                _Itauto = value;
            }
        }

        public string Chart
        {
            get
            {
                return _Chart;
            }

            set
            {
                _Chart = value;
            }
        }

        /// <summary>
        /// Ibymd, Ymd and Lastymd are stored as text. No date parsing or ordering between them is
        /// enforced, so Lastymd may hold a value earlier than Ibymd.
        /// </summary>
        public string Ibymd
        {
            get
            {
                return _Ibymd;
            }

            set
            {
                _Ibymd = value;
            }
        }

        public string Ymd
        {
            get
            {
                return _Ymd;
            }

            set
            {
                _Ymd = value;
            }
        }

        public string Lastymd
        {
            get
            {
                return _Lastymd;
            }

            set
            {
                _Lastymd = value;
            }
        }

        public string Kind
        {
            get
            {
                return _Kind;
            }

            set
            {
                _Kind = value;
            }
        }

        /// <summary>
        /// Nothing links Engagekumak to Engagedaykumak. Assigning 900000 to one leaves the other at
        /// its previous value, so callers that need them consistent must set both.
        /// </summary>
        public double Engagekumak
        {
            get
            {
                return _Engagekumak;
            }

            set
            {
                _Engagekumak = value;
            }
        }

        public double Engagedaykumak
        {
            get
            {
                return _Engagedaykumak;
            }

            set
            {
                _Engagedaykumak = value;
            }
        }

        /// <summary>
        /// Calmethod, Calday and Snday are stored unchecked. The class never reads them, so they
        /// change no amount held here.
        /// </summary>
        public string Calmethod
        {
            get
            {
                return _Calmethod;
            }

            set
            {
                _Calmethod = value;
            }
        }

        public string Calday
        {
            get
            {
                return _Calday;
            }

            set
            {
                _Calday = value;
            }
        }

        public string Snday
        {
            get
            {
                return _Snday;
            }

            set
            {
                _Snday = value;
            }
        }

        /// <summary>
        /// Notcalculate is only stored. No property in this class reads it, so setting it does not
        /// zero or skip any amount.
        /// </summary>
        public string Notcalculate
        {
            get
            {
                return _Notcalculate;
            }

            set
            {
                _Notcalculate = value;
            }
        }

        public string Addbigup
        {
            get
            {
                return _Addbigup;
            }

            set
            {
                _Addbigup = value;
            }
        }

        /// <summary>
        /// Carekumak and Caredaykumak follow the same pattern as the Engage pair: two independent
        /// doubles with no recalculation between them.
        /// </summary>
        public double Carekumak
        {
            get
            {
                return _Carekumak;
            }

            set
            {
                _Carekumak = value;
            }
        }

        public double Caredaykumak
        {
            get
            {
                return _Caredaykumak;
            }

            set
            {
                _Caredaykumak = value;
            }
        }

        /// <summary>
        /// The Daiper pair is likewise two unrelated doubles, so changing one never updates the
        /// other.
        /// </summary>
        public double Daiperkumak
        {
            get
            {
                return _Daiperkumak;
            }

            set
            {
                _Daiperkumak = value;
            }
        }

        public double Daiperdaykumak
        {
            get
            {
                return _Daiperdaykumak;
            }

            set
            {
                _Daiperdaykumak = value;
            }
        }

        /// <summary>
        /// The Etc amount pair is stored the same way, independent of every other amount field.
        /// </summary>
        public double Etckumak
        {
            get
            {
                return _Etckumak;
            }

            set
            {
                _Etckumak = value;
            }
        }

        public double Etcdaykumak
        {
            get
            {
                return _Etcdaykumak;
            }

            set
            {
                _Etcdaykumak = value;
            }
        }

        /// <summary>
        /// Each guardian name and telephone pair is independent, so a name may be set while its
        /// telephone stays null, and the second pair may be filled while the first is empty.
        /// </summary>
        public string Guardianname
        {
            get
            {
                return _Guardianname;
            }

            set
            {
                _Guardianname = value;
            }
        }

        public string Guardiantel
        {
            get
            {
                return _Guardiantel;
            }

            set
            {
                _Guardiantel = value;
            }
        }

        public string Guardianname2
        {
            get
            {
                return _Guardianname2;
            }

            set
            {
                _Guardianname2 = value;
            }
        }

        public string Guardiantel2
        {
            get
            {
                return _Guardiantel2;
            }

            set
            {
                _Guardiantel2 = value;
            }
        }

        /// <summary>
        /// Dcper stores whatever int is assigned. No amount in this class is reduced by it, so any
        /// discount arithmetic happens elsewhere.
        /// </summary>
        public int Dcper
        {
            get
            {
                return _Dcper;
            }

            set
            {
                _Dcper = value;
            }
        }

        /// <summary>
        /// Dcbigupper, Dccareper, Dcdaiperper and Dcetcper are separate ints. None is combined with
        /// Dcper or with each other here, so their sum may exceed 100 without complaint.
        /// </summary>
        public int Dcbigupper
        {
            get
            {
                return _Dcbigupper;
            }

            set
            {
                _Dcbigupper = value;
            }
        }

        public int Dccareper
        {
            get
            {
                return _Dccareper;
            }

            set
            {
                _Dccareper = value;
            }
        }

        public int Dcdaiperper
        {
            get
            {
                return _Dcdaiperper;
            }

            set
            {
                _Dcdaiperper = value;
            }
        }

        public int Dcetcper
        {
            get
            {
                return _Dcetcper;
            }

            set
            {
                _Dcetcper = value;
            }
        }

        /// <summary>
        /// Chamgo is free text with no length or content check.
        /// </summary>
        public string Chamgo
        {
            get
            {
                return _Chamgo;
            }

            set
            {
                _Chamgo = value;
            }
        }

        /// <summary>
        /// Etc1 to Etc5 are free strings that this class never reads, so their meaning lies only
        /// with the code that fills them.
        /// </summary>
        public string Etc1
        {
            get
            {
                return _Etc1;
            }

            set
            {
                _Etc1 = value;
            }
        }

        public string Etc2
        {
            get
            {
                return _Etc2;
            }

            set
            {
                _Etc2 = value;
            }
        }

        public string Etc3
        {
            get
            {
                return _Etc3;
            }

            set
            {
                _Etc3 = value;
            }
        }

        public string Etc4
        {
            get
            {
                return _Etc4;
            }

            set
            {
                _Etc4 = value;
            }
        }

        public string Etc5
        {
            get
            {
                return _Etc5;
            }

            set
            {
                _Etc5 = value;
            }
        }
    }

}
