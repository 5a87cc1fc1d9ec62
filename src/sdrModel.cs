/*
 * Holds one row of mostly decimal figures grouped into numbered four-slot sets and O-prefixed
 * counterparts, with two strings identifying the row and a few text labels. An instance is filled
 * either by calling property setters after the parameterless constructor, or by passing an open
 * IDataReader to the second constructor, which hands the whole instance to
 * DataReaderEx.SetProperties. The properties only read and write their backing fields, so whatever
 * that call or a caller assigns is stored unchanged.
 */
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    /// <summary>
    /// Unlike the double amounts in SdModel2, the figures here are decimal, which stores base-10
    /// values exactly: 0.1m + 0.2m equals 0.3m. Every decimal field defaults to 0m.
    /// </summary>
    public class SdrModel
    {
        string _Ycode;
        string _Ymd;
        /// <summary>
        /// No ordering or range is enforced among Avg, Down, Up and Pcent. Each setter stores the
        /// given decimal as is, negative values included.
        /// </summary>
        decimal _Avg;
        decimal _Down;
        decimal _Up;
        decimal _Pcent;
        /// <summary>
        /// Sjumsu1–4 and Jjumsu1–4 are the first of several numbered sets of four, alongside
        /// Ojumsu, Ajumsu, Gjumsu and Jdanga. Each slot is a separate field rather than an array
        /// element, so code that walks a set must name each of the four properties.
        /// </summary>
        decimal _Sjumsu1;
        decimal _Sjumsu2;
        decimal _Sjumsu3;
        decimal _Sjumsu4;
        decimal _Jjumsu1;
        decimal _Jjumsu2;
        decimal _Jjumsu3;
        decimal _Jjumsu4;
        string _Myung;
        decimal _Jumdanga;
        decimal _Ljumdanga;
        decimal _Mdc;
        string _Hyung;
        /// <summary>
        /// The fields from _Oycode through _Oyul repeat the names of Ycode, Myung, Avg, Down, Up,
        /// Pcent, Jumdanga, Ljumdanga and Yul with an O prefix, plus their own four-slot Ojumsu
        /// set. Both sides are stored independently, and setting one never changes its counterpart.
        /// </summary>
        string _Oycode;
        string _Omyung;
        /// <summary>
        /// _Yul is an int while its neighbours are decimal. Storing a decimal into it needs an
        /// explicit cast, which truncates toward zero, so (int)2.7m gives 2 and (int)-2.7m gives
        /// -2. A decimal outside the int range throws OverflowException on that cast.
        /// </summary>
        int _Yul;
        decimal _Oavg;
        decimal _Odown;
        decimal _Oup;
        decimal _Opcent;
        decimal _Ojumsu1;
        decimal _Ojumsu2;
        decimal _Ojumsu3;
        decimal _Ojumsu4;
        decimal _Ojumdanga;
        decimal _Oljumdanga;
        /// <summary>
        /// _Oyul follows the same int rules as _Yul, including truncation when a decimal is cast
        /// into it.
        /// </summary>
        int _Oyul;
        decimal _Ajumsu1;
        decimal _Ajumsu2;
        decimal _Ajumsu3;
        decimal _Ajumsu4;
        decimal _Gjumsu1;
        decimal _Gjumsu2;
        decimal _Gjumsu3;
        decimal _Gjumsu4;
        /// <summary>
        /// Jdanga1–4 are kept apart from Jumdanga and Ljumdanga. No property here derives one from
        /// another, so any relation between them must be maintained by the caller.
        /// </summary>
        decimal _Jdanga1;
        decimal _Jdanga2;
        decimal _Jdanga3;
        decimal _Jdanga4;

        public string Ycode
        {
            get
            {
                return _Ycode;
            }
            set
            {
                _Ycode = value;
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

        public decimal Avg
        {
            get
            {
                return _Avg;
            }
            set
            {
                _Avg = value;
            }
        }

        public decimal Down
        {
            get
            {
                return _Down;
            }
            set
            {
                _Down = value;
            }
        }

        public decimal Up
        {
            get
            {
                return _Up;
            }
            set
            {
                _Up = value;
            }
        }

        public decimal Pcent
        {
            get
            {
                return _Pcent;
            }
            set
            {
                _Pcent = value;
            }
        }

        public decimal Sjumsu1
        {
            get
            {
                return _Sjumsu1;
            }
            set
            {
                _Sjumsu1 = value;
            }
        }

        public decimal Sjumsu2
        {
            get
            {
                return _Sjumsu2;
            }
            set
            {
                _Sjumsu2 = value;
            }
        }

        public decimal Sjumsu3
        {
            get
            {
                return _Sjumsu3;
            }
            set
            {
                _Sjumsu3 = value;
            }
        }

        public decimal Sjumsu4
        {
            get
            {
                return _Sjumsu4;
            }
            set
            {
                _Sjumsu4 = value;
            }
        }

        public decimal Jjumsu1
        {
            get
            {
                return _Jjumsu1;
            }
            set
            {
                _Jjumsu1 = value;
            }
        }

        public decimal Jjumsu2
        {
            get
            {
                return _Jjumsu2;
            }
            set
            {
                _Jjumsu2 = value;
            }
        }

        public decimal Jjumsu3
        {
            get
            {
                return _Jjumsu3;
            }
            set
            {
                _Jjumsu3 = value;
            }
        }

        public decimal Jjumsu4
        {
            get
            {
                return _Jjumsu4;
            }
            set
            {
                _Jjumsu4 = value;
            }
        }

        public string Myung
        {
            get
            {
                return _Myung;
            }
            set
            {
                _Myung = value;
            }
        }

        public decimal Jumdanga
        {
            get
            {
                return _Jumdanga;
            }
            set
            {
                _Jumdanga = value;
            }
        }

        public decimal Ljumdanga
        {
            get
            {
                return _Ljumdanga;
            }
            set
            {
                _Ljumdanga = value;
            }
        }

        public decimal Mdc
        {
            get
            {
                return _Mdc;
            }
            set
            {
                _Mdc = value;
            }
        }

        public string Hyung
        {
            get
            {
                return _Hyung;
            }
            set
            {
                _Hyung = value;
            }
        }

        public string Oycode
        {
            get
            {
                return _Oycode;
            }
            set
            {
                _Oycode = value;
            }
        }

        public string Omyung
        {
            get
            {
                return _Omyung;
            }
            set
            {
                _Omyung = value;
            }
        }

        public int Yul
        {
            get
            {
                return _Yul;
            }
            set
            {
                _Yul = value;
            }
        }

        public decimal Oavg
        {
            get
            {
                return _Oavg;
            }
            set
            {
                _Oavg = value;
            }
        }

        public decimal Odown
        {
            get
            {
                return _Odown;
            }
            set
            {
                _Odown = value;
            }
        }

        public decimal Oup
        {
            get
            {
                return _Oup;
            }
            set
            {
                _Oup = value;
            }
        }

        public decimal Opcent
        {
            get
            {
                return _Opcent;
            }
            set
            {
                _Opcent = value;
            }
        }

        public decimal Ojumsu1
        {
            get
            {
                return _Ojumsu1;
            }
            set
            {
                _Ojumsu1 = value;
            }
        }

        public decimal Ojumsu2
        {
            get
            {
                return _Ojumsu2;
            }
            set
            {
                _Ojumsu2 = value;
            }
        }

        public decimal Ojumsu3
        {
            get
            {
                return _Ojumsu3;
            }
            set
            {
                _Ojumsu3 = value;
            }
        }

        public decimal Ojumsu4
        {
            get
            {
                return _Ojumsu4;
            }
            set
            {
                _Ojumsu4 = value;
            }
        }

        public decimal Ojumdanga
        {
            get
            {
                return _Ojumdanga;
            }
            set
            {
                _Ojumdanga = value;
            }
        }

        public decimal Oljumdanga
        {
            get
            {
                return _Oljumdanga;
            }
            set
            {
                _Oljumdanga = value;
            }
        }

        public int Oyul
        {
            get
            {
                return _Oyul;
            }
            set
            {
                _Oyul = value;
            }
        }



        public decimal Ajumsu1
        {
            get
            {
                return _Ajumsu1;
            }
            set
            {
                _Ajumsu1 = value;
            }
        }

        public decimal Ajumsu2
        {
            get
            {
                return _Ajumsu2;
            }
            set
            {
                _Ajumsu2 = value;
            }
        }

        public decimal Ajumsu3
        {
            get
            {
                return _Ajumsu3;
            }
            set
            {
                _Ajumsu3 = value;
            }
        }

        public decimal Ajumsu4
        {
            get
            {
                return _Ajumsu4;
            }
            set
            {
                _Ajumsu4 = value;
            }
        }

        public decimal Gjumsu1
        {
            get
            {
                return _Gjumsu1;
            }
            set
            {
                _Gjumsu1 = value;
            }
        }

        public decimal Gjumsu2
        {
            get
            {
                return _Gjumsu2;
            }
            set
            {
                _Gjumsu2 = value;
            }
        }

        public decimal Gjumsu3
        {
            get
            {
                return _Gjumsu3;
            }
            set
            {
                _Gjumsu3 = value;
            }
        }

        public decimal Gjumsu4
        {
            get
            {
                return _Gjumsu4;
            }
            set
            {
                _Gjumsu4 = value;
            }
        }

        public decimal Jdanga1
        {
            get
            {
                return _Jdanga1;
            }
            set
            {
                _Jdanga1 = value;
            }
        }

        public decimal Jdanga2
        {
            get
            {
                return _Jdanga2;
            }
            set
            {
                _Jdanga2 = value;
            }
        }

        public decimal Jdanga3
        {
            get
            {
                return _Jdanga3;
            }
            set
            {
                _Jdanga3 = value;
            }
        }

        public decimal Jdanga4
        {
            get
            {
                return _Jdanga4;
            }
            set
            {
                _Jdanga4 = value;
            }
        }

        /// <summary>
        /// Declaring the reader constructor removes the implicit default constructor, so this empty
        /// one is what still allows new SdrModel() and a generic new() constraint to compile. It
        /// leaves strings null, decimals 0m and ints 0.
        /// </summary>
        public SdrModel()
        {

        }


        /// <summary>
        /// Passes this instance and the reader to DataReaderEx.SetProperties with SdrModel as the
        /// type argument. That argument stays SdrModel even when a derived class calls this
        /// constructor. Any property the call does not assign keeps its default value.
        /// </summary>
        public SdrModel(IDataReader dr)
        {
            DataReaderEx.SetProperties<SdrModel>(this, dr);
        }
    }
}
