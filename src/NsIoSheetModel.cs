
/*
 * Holds one database row as a plain mutable object: a block of private backing fields, a public
 * get/set property for each, and a constructor that fills the instance from an IDataReader. The
 * numeric columns split into an In_ group and an Out_ group, each with its own total and five
 * spare slots. After them come string columns grouped by In, Up and Dc prefixes, then five Etc
 * strings. No property validates, converts or derives anything. Every value, totals included, is
 * exactly what the reader mapping or a caller last assigned.
 */
namespace lanviNix
{
    /// <summary>
    /// Has no parameterless constructor, so code outside this class can only create an instance
    /// from a data reader. After that, any property can be overwritten freely by the caller.
    /// </summary>
    public class NsIoSheetModel
    {
        /// <summary>
        /// Auto and Itauto are the only 64-bit integer fields. Both default to 0 until assigned,
        /// and nothing here tells that default apart from a stored 0.
        /// </summary>
        private long _Auto;
        private long _Itauto;
        /// <summary>
        /// Each string field starts as null, not empty, until the reader mapping or a setter
        /// assigns it. Code that compares, trims or concatenates these values has to allow for
        /// null.
        /// </summary>
        private string _Ibymd;
        private string _Ymd;
        private string _Check;
        private string _Saup;
        private string _Chart;
        private string _Yuhyung;
        private string _Jinchal;
        private string _Bscode;
        private string _Suname;
        private string _Nai;
        private string _Sex;
        private string _Jumin;
        /// <summary>
        /// Ibterm holds only whole numbers. A source value with a fraction cannot be stored here
        /// without first being converted to int somewhere else.
        /// </summary>
        private int _Ibterm;
        private string _Shift;
        private string _Time;
        private string _Nurse;
        private string _Batch;
        private string _Batchtime;
        /// <summary>
        /// In_index is a string even though it sits among the numeric In_ fields. Arithmetic on it
        /// needs a parse step outside this class.
        /// </summary>
        private string _In_index;
        /// <summary>
        /// The In_ amounts are doubles, so fractional values survive. Each defaults to 0.0, which
        /// looks the same as a recorded zero.
        /// </summary>
        private double _In_dietg;
        private double _In_dietcc;
        private double _In_dietcal;
        private double _In_water;
        private string _In_etc;
        private double _In_etccc;
        private double _In_etccal;
        private string _In_fluidname;
        private string _In_fluidtime;
        private double _In_fluidcc;
        private double _In_fluid;
        /// <summary>
        /// In_totalcc and In_totalcal are stored values, not sums. Nothing here adds In_dietcc,
        /// In_water, In_etccc or In_fluidcc into In_totalcc. For example, raising In_water from 100
        /// to 150 leaves In_totalcc at whatever was last assigned until a caller sets it again.
        /// </summary>
        private double _In_totalcc;
        private double _In_totalcal;
        /// <summary>
        /// The five In_spare doubles and the five Out_spare doubles below get no special handling
        /// here. Each keeps whatever value is assigned and defaults to 0.0.
        /// </summary>
        private double _In_spare1;
        private double _In_spare2;
        private double _In_spare3;
        private double _In_spare4;
        private double _In_spare5;
        /// <summary>
        /// Out_urinefreq is the only int in the Out_ group; every other Out_ value is a double.
        /// Keep the type in mind when summing or formatting the group together.
        /// </summary>
        private int _Out_urinefreq;
        private double _Out_urine;
        private double _Out_stool;
        private double _Out_vomit;
        private double _Out_etc;
        /// <summary>
        /// Like the intake totals, Out_total is never computed here from Out_urine, Out_stool,
        /// Out_vomit and Out_etc. When one of those parts changes, the caller has to keep the total
        /// consistent.
        /// </summary>
        private double _Out_total;
        private double _Out_spare1;
        private double _Out_spare2;
        private double _Out_spare3;
        private double _Out_spare4;
        private double _Out_spare5;
        /// <summary>
        /// From Dc onward every field is a string. They come in threes by the In, Up and Dc
        /// prefixes, for date, user, sign and cert in turn. None of these values is parsed or
        /// checked.
        /// </summary>
        private string _Dc;
        private string _Indate;
        private string _Update;
        private string _Dcdate;
        private string _Inuser;
        private string _Upuser;
        private string _Dcuser;
        private string _Insign;
        private string _Upsign;
        private string _Dcsign;
        private string _Incert;
        private string _Upcert;
        private string _Dccert;
        private string _Etc1;
        private string _Etc2;
        private string _Etc3;
        private string _Etc4;
        private string _Etc5;

        /// <summary>
        /// Like every property in this class, this one passes straight through to its backing
        /// field. There is no range check and no change notification. Assigning the same value
        /// twice, or assigning null to a string property, has no side effect beyond the store.
        /// </summary>
        public long Auto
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

        /// <summary>
        /// Holds a second long value independent of Auto. Setting one never touches the other.
        /// </summary>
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

        /// <summary>
        /// Stored as an ordinary string. No format is enforced, so any text, an empty string or
        /// null is accepted.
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

        /// <summary>
        /// Kept apart from Ibymd. The class imposes no ordering or relation between the two values.
        /// </summary>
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

        public string Check
        {
            get
            {
                return _Check;
            }

            set
            {
                _Check = value;
            }
        }

        public string Saup
        {
            get
            {
                return _Saup;
            }

            set
            {
                _Saup = value;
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

        public string Yuhyung
        {
            get
            {
                return _Yuhyung;
            }

            set
            {
                _Yuhyung = value;
            }
        }

        public string Jinchal
        {
            get
            {
                return _Jinchal;
            }

            set
            {
                _Jinchal = value;
            }
        }

        public string Bscode
        {
            get
            {
                return _Bscode;
            }

            set
            {
                _Bscode = value;
            }
        }

        /// <summary>
        /// Stores any string as given, with no trimming or length limit applied here.
        /// </summary>
        public string Suname
        {
            get
            {
                return _Suname;
            }

            set
            {
                _Suname = value;
            }
        }

        public string Nai
        {
            get
            {
                return _Nai;
            }

            set
            {
                _Nai = value;
            }
        }

        public string Sex
        {
            get
            {
                return _Sex;
            }

            set
            {
                _Sex = value;
            }
        }

        public string Jumin
        {
            get
            {
                return _Jumin;
            }

            set
            {
                _Jumin = value;
            }
        }

        /// <summary>
        /// Accepts any int, including zero and negative values. No range is enforced by this
        /// setter.
        /// </summary>
        public int Ibterm
        {
            get
            {
                return _Ibterm;
            }

            set
            {
                _Ibterm = value;
            }
        }

        public string Shift
        {
            get
            {
                return _Shift;
            }

            set
            {
                _Shift = value;
            }
        }

        public string Time
        {
            get
            {
                return _Time;
            }

            set
            {
                _Time = value;
            }
        }

        public string Nurse
        {
            get
            {
                return _Nurse;
            }

            set
            {
                _Nurse = value;
            }
        }

        public string Batch
        {
            get
            {
                return _Batch;
            }

            set
            {
                _Batch = value;
            }
        }

        public string Batchtime
        {
            get
            {
                return _Batchtime;
            }

            set
            {
                _Batchtime = value;
            }
        }

        /// <summary>
        /// A plain string setter. Values assigned here are not converted to a number, unlike most
        /// neighbouring In_ properties.
        /// </summary>
        public string In_index
        {
            get
            {
                return _In_index;
            }

            set
            {
                _In_index = value;
            }
        }

        /// <summary>
        /// In_dietg, In_dietcc and In_dietcal are three independent doubles. Changing one never
        /// recalculates the others.
        /// </summary>
        public double In_dietg
        {
            get
            {
                return _In_dietg;
            }

            set
            {
                _In_dietg = value;
            }
        }

        public double In_dietcc
        {
            get
            {
                return _In_dietcc;
            }

            set
            {
                _In_dietcc = value;
            }
        }

        public double In_dietcal
        {
            get
            {
                return _In_dietcal;
            }

            set
            {
                _In_dietcal = value;
            }
        }

        public double In_water
        {
            get
            {
                return _In_water;
            }

            set
            {
                _In_water = value;
            }
        }

        /// <summary>
        /// In_etc is text, while In_etccc and In_etccal beside it are doubles. The class does not
        /// link the text to those amounts.
        /// </summary>
        public string In_etc
        {
            get
            {
                return _In_etc;
            }

            set
            {
                _In_etc = value;
            }
        }

        public double In_etccc
        {
            get
            {
                return _In_etccc;
            }

            set
            {
                _In_etccc = value;
            }
        }

        public double In_etccal
        {
            get
            {
                return _In_etccal;
            }

            set
            {
                _In_etccal = value;
            }
        }

        public string In_fluidname
        {
            get
            {
                return _In_fluidname;
            }

            set
            {
                _In_fluidname = value;
            }
        }

        /// <summary>
        /// Stored as a string alongside the numeric fluid amounts. No time format is parsed or
        /// validated.
        /// </summary>
        public string In_fluidtime
        {
            get
            {
                return _In_fluidtime;
            }

            set
            {
                _In_fluidtime = value;
            }
        }

        public double In_fluidcc
        {
            get
            {
                return _In_fluidcc;
            }

            set
            {
                _In_fluidcc = value;
            }
        }

        /// <summary>
        /// In_fluid and In_fluidcc are two separate doubles. Neither setter updates the other or
        /// either total.
        /// </summary>
        public double In_fluid
        {
            get
            {
                return _In_fluid;
            }

            set
            {
                _In_fluid = value;
            }
        }

        /// <summary>
        /// Reading this returns the last assigned value, even after other In_ amounts have changed.
        /// </summary>
        public double In_totalcc
        {
            get
            {
                return _In_totalcc;
            }

            set
            {
                _In_totalcc = value;
            }
        }

        /// <summary>
        /// Like In_totalcc, this is returned as stored and never derived from the calorie fields.
        /// </summary>
        public double In_totalcal
        {
            get
            {
                return _In_totalcal;
            }

            set
            {
                _In_totalcal = value;
            }
        }

        /// <summary>
        /// A spare double with no relation to the totals. Setting it does not change In_totalcc or
        /// In_totalcal.
        /// </summary>
        public double In_spare1
        {
            get
            {
                return _In_spare1;
            }

            set
            {
                _In_spare1 = value;
            }
        }

        public double In_spare2
        {
            get
            {
                return _In_spare2;
            }

            set
            {
                _In_spare2 = value;
            }
        }

        public double In_spare3
        {
            get
            {
                return _In_spare3;
            }

            set
            {
                _In_spare3 = value;
            }
        }

        public double In_spare4
        {
            get
            {
                return _In_spare4;
            }

            set
            {
                _In_spare4 = value;
            }
        }

        public double In_spare5
        {
            get
            {
                return _In_spare5;
            }

            set
            {
                _In_spare5 = value;
            }
        }

        /// <summary>
        /// Holds a count as an int, unlike the double amounts that follow it.
        /// </summary>
        public int Out_urinefreq
        {
            get
            {
                return _Out_urinefreq;
            }

            set
            {
                _Out_urinefreq = value;
            }
        }

        public double Out_urine
        {
            get
            {
                return _Out_urine;
            }

            set
            {
                _Out_urine = value;
            }
        }

        public double Out_stool
        {
            get
            {
                return _Out_stool;
            }

            set
            {
                _Out_stool = value;
            }
        }

        public double Out_vomit
        {
            get
            {
                return _Out_vomit;
            }

            set
            {
                _Out_vomit = value;
            }
        }

        public double Out_etc
        {
            get
            {
                return _Out_etc;
            }

            set
            {
                _Out_etc = value;
            }
        }

        /// <summary>
        /// Returns the stored value only. Summing the Out_ parts has to happen outside this class.
        /// </summary>
        public double Out_total
        {
            get
            {
                return _Out_total;
            }

            set
            {
                _Out_total = value;
            }
        }

        /// <summary>
        /// A spare double with no relation to Out_total. Assigning it changes nothing else.
        /// </summary>
        public double Out_spare1
        {
            get
            {
                return _Out_spare1;
            }

            set
            {
                _Out_spare1 = value;
            }
        }

        public double Out_spare2
        {
            get
            {
                return _Out_spare2;
            }

            set
            {
                _Out_spare2 = value;
            }
        }

        public double Out_spare3
        {
            get
            {
                return _Out_spare3;
            }

            set
            {
                _Out_spare3 = value;
            }
        }

        public double Out_spare4
        {
            get
            {
                return _Out_spare4;
            }

            set
            {
                _Out_spare4 = value;
            }
        }

        public double Out_spare5
        {
            get
            {
                return _Out_spare5;
            }

            set
            {
                _Out_spare5 = value;
            }
        }

        /// <summary>
        /// Dc is a free string. The class attaches no meaning to its contents and does not check
        /// them against Dcdate, Dcuser, Dcsign or Dccert.
        /// </summary>
        public string Dc
        {
            get
            {
                return _Dc;
            }

            set
            {
                _Dc = value;
            }
        }

        public string Indate
        {
            get
            {
                return _Indate;
            }

            set
            {
                _Indate = value;
            }
        }

        /// <summary>
        /// Despite its name, this is an ordinary string property, not a method. It only stores and
        /// returns the value.
        /// </summary>
        public string Update
        {
            get
            {
                return _Update;
            }

            set
            {
                _Update = value;
            }
        }

        public string Dcdate
        {
            get
            {
                return _Dcdate;
            }

            set
            {
                _Dcdate = value;
            }
        }

        public string Inuser
        {
            get
            {
                return _Inuser;
            }

            set
            {
                _Inuser = value;
            }
        }

        public string Upuser
        {
            get
            {
                return _Upuser;
            }

            set
            {
                _Upuser = value;
            }
        }

        public string Dcuser
        {
            get
            {
                return _Dcuser;
            }

            set
            {
                _Dcuser = value;
            }
        }

        /// <summary>
        /// The sign and cert strings are stored as given. Nothing here verifies or decodes them, or
        /// ties them to the matching user field.
        /// </summary>
        public string Insign
        {
            get
            {
                return _Insign;
            }

            set
            {
                _Insign = value;
            }
        }

        public string Upsign
        {
            get
            {
                return _Upsign;
            }

            set
            {
                _Upsign = value;
            }
        }

        public string Dcsign
        {
            get
            {
                return _Dcsign;
            }

            set
            {
                _Dcsign = value;
            }
        }

        public string Incert
        {
            get
            {
                return _Incert;
            }

            set
            {
                _Incert = value;
            }
        }

        public string Upcert
        {
            get
            {
                return _Upcert;
            }

            set
            {
                _Upcert = value;
            }
        }

        public string Dccert
        {
            get
            {
                return _Dccert;
            }

            set
            {
                _Dccert = value;
            }
        }

        /// <summary>
        /// The five Etc strings carry no meaning set by this class. Each starts as null until
        /// assigned.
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

        /// <summary>
        /// This is the only constructor. It hands itself and the reader to
        /// DataReaderEx.SetProperties, so which columns land in which properties is decided there,
        /// not in this class. The caller owns the reader and its position, and disposes of it. In
        /// PLVersion.GetLookupOfKey, the reader is advanced with Read before each instance is
        /// built.
        /// </summary>
        public NsIoSheetModel(System.Data.IDataReader dr)
        {
            // Any exception raised by the mapping propagates out of the constructor. In that case
            // the new expression yields no instance to the caller.
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties<NsIoSheetModel>(this, dr);
        }
    }
}
