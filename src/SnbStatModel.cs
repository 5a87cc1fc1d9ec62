/*
 * Holds one flat record as plain get/set properties over private backing fields, with no
 * constructor, validation or computed member. The 121 fields fall into three runs: 22 single
 * values from _Auto through _Year, twelve numbered groups of eight members each (Symd, Eymd, Cost,
 * Chamgo, Snymd, Snkumak, Dckumak, Mikumak, suffixed 1 to 12), and three trailing Nowmi values.
 * Callers fill an instance by setting properties one at a time and read them back in any order. No
 * accessor reads or changes another member, so there is no required call sequence, and any
 * consistency between members has to be kept by the code that sets them.
 */
namespace lanviNix
{
    /// <summary>
    /// Only the implicit parameterless constructor exists, so a new instance starts with every
    /// string null, every decimal 0m, Year 0 and Auto 0L, and reading a never-set member returns
    /// those defaults rather than throwing. Equals and GetHashCode are not overridden, so two
    /// instances holding identical values are still unequal under == and Equals, which compare
    /// references.
    /// </summary>
    public class SnbStatModel
    {
        /// <summary>
        /// _Auto is the only long field; as a value type it cannot hold null, so a reader cannot
        /// tell an unset _Auto from one explicitly set to 0.
        /// </summary>
        private long _Auto;
		/// <summary>
		/// The string fields store whatever reference their setter receives, null and empty
		/// included; because .NET strings are immutable, later changes to a caller's variable do
		/// not reach the stored value.
		/// </summary>
		private string _Chart;
		private string _Sex;
		private string _Yuhyung;
		private string _Yuhyungname;
		private string _Jongbl;
		private string _Jongblname;
		private string _Jinchal;
		private string _Doctor;
		private string _Dong;
		private string _Sil;
		private string _Ibymd;
		private string _Teymd;
		/// <summary>
		/// The two guardian name and phone pairs have no link enforced between them: a name can be
		/// stored without its phone, or pair 2 can be filled while pair 1 stays null.
		/// </summary>
		private string _Guardianname1;
		private string _Guardiantel1;
		private string _Guardianname2;
		private string _Guardiantel2;
		private string _Snkind;
		/// <summary>
		/// Decimal stores base-10 values exactly, so for example 0.1m + 0.2m equals 0.3m, and
		/// amounts such as _Yjcost totalled by callers do not pick up the binary rounding a double
		/// would add.
		/// </summary>
		private decimal _Yjcost;
		private string _Chamgo;
		/// <summary>
		/// No decimal field has a range check; negative values and values with many decimal places
		/// are stored as given, and decimal keeps trailing zeros, so 5.0m and 5.00m compare equal
		/// but print differently.
		/// </summary>
		private decimal _Prevyearmicost;
		/// <summary>
		/// _Year defaults to 0, and nothing ties it to the twelve numbered groups below or checks
		/// that it is plausible, so 0 can mean either unset or explicitly zero.
		/// </summary>
		private int _Year;
		/// <summary>
		/// _Symd1 through _Mikumak1 open the first of twelve identically shaped groups: four
		/// strings (Symd, Eymd, Chamgo, Snymd) and four decimals (Cost, Snkumak, Dckumak, Mikumak),
		/// each suffixed with the group number. They are separate fields rather than an array, so
		/// code that visits all twelve must name each member in turn or use reflection.
		/// </summary>
		private string _Symd1;
		private string _Eymd1;
		private decimal _Cost1;
		private string _Chamgo1;
		private string _Snymd1;
		/// <summary>
		/// The class never derives one amount from another: after setting Snkumak1 = 100m and
		/// Dckumak1 = 30m, Mikumak1 still reads 0m until it is assigned itself.
		/// </summary>
		private decimal _Snkumak1;
		private decimal _Dckumak1;
		private decimal _Mikumak1;
		/// <summary>
		/// Adding or removing a member kind means editing all twelve groups, field and property
		/// alike, or the groups stop matching one another.
		/// </summary>
		private string _Symd2;
		private string _Eymd2;
		private decimal _Cost2;
		private string _Chamgo2;
		private string _Snymd2;
		private decimal _Snkumak2;
		private decimal _Dckumak2;
		private decimal _Mikumak2;
		private string _Symd3;
		private string _Eymd3;
		private decimal _Cost3;
		private string _Chamgo3;
		private string _Snymd3;
		private decimal _Snkumak3;
		private decimal _Dckumak3;
		private decimal _Mikumak3;
		private string _Symd4;
		private string _Eymd4;
		private decimal _Cost4;
		private string _Chamgo4;
		private string _Snymd4;
		private decimal _Snkumak4;
		private decimal _Dckumak4;
		private decimal _Mikumak4;
		private string _Symd5;
		private string _Eymd5;
		private decimal _Cost5;
		private string _Chamgo5;
		private string _Snymd5;
		private decimal _Snkumak5;
		private decimal _Dckumak5;
		private decimal _Mikumak5;
		private string _Symd6;
		private string _Eymd6;
		private decimal _Cost6;
		private string _Chamgo6;
		private string _Snymd6;
		private decimal _Snkumak6;
		private decimal _Dckumak6;
		private decimal _Mikumak6;
		/// <summary>
		/// Groups are independent: a write into group 7 leaves groups 6 and 8 untouched, and a
		/// group nobody filled reads as four nulls and four 0m values.
		/// </summary>
		private string _Symd7;
		private string _Eymd7;
		private decimal _Cost7;
		private string _Chamgo7;
		private string _Snymd7;
		private decimal _Snkumak7;
		private decimal _Dckumak7;
		private decimal _Mikumak7;
		private string _Symd8;
		private string _Eymd8;
		private decimal _Cost8;
		private string _Chamgo8;
		private string _Snymd8;
		private decimal _Snkumak8;
		private decimal _Dckumak8;
		private decimal _Mikumak8;
		private string _Symd9;
		private string _Eymd9;
		private decimal _Cost9;
		private string _Chamgo9;
		private string _Snymd9;
		private decimal _Snkumak9;
		private decimal _Dckumak9;
		private decimal _Mikumak9;
		/// <summary>
		/// With two-digit suffixes, names like Cost10 sort before Cost2 under plain string
		/// ordering, so any listing of these members by name will not come out in numeric order.
		/// </summary>
		private string _Symd10;
		private string _Eymd10;
		private decimal _Cost10;
		private string _Chamgo10;
		private string _Snymd10;
		private decimal _Snkumak10;
		private decimal _Dckumak10;
		private decimal _Mikumak10;
		private string _Symd11;
		private string _Eymd11;
		private decimal _Cost11;
		private string _Chamgo11;
		private string _Snymd11;
		private decimal _Snkumak11;
		private decimal _Dckumak11;
		private decimal _Mikumak11;
		/// <summary>
		/// Group 12 is the last; the class has no slot for a thirteenth group, and no member
		/// records how many of the twelve are in use.
		/// </summary>
		private string _Symd12;
		private string _Eymd12;
		private decimal _Cost12;
		private string _Chamgo12;
		private string _Snymd12;
		private decimal _Snkumak12;
		private decimal _Dckumak12;
		private decimal _Mikumak12;
		/// <summary>
		/// _Nowmiymd, _Nowmisymd and _Nowmicost sit outside the numbered groups and, like every
		/// other field, are neither derived from nor checked against the group values.
		/// </summary>
		private string _Nowmiymd;
		private string _Nowmisymd;
		private decimal _Nowmicost;


        /// <summary>
        /// Every property from here down is a plain pass-through: the getter returns the backing
        /// field and the setter overwrites it, with no validation, change notification or side
        /// effect, so repeated sets are harmless and the last write wins.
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
        /// Chart reads back as null when never set, so any lookup keyed on it has to handle that
        /// case itself.
        /// </summary>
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
        /// Sex is free text; no set of allowed values is checked, so any string, empty included, is
        /// stored.
        /// </summary>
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
        /// <summary>
        /// Yuhyung and Yuhyungname are separate strings, and setting one never updates the other,
        /// so each holds whatever it was last given even if the two do not correspond.
        /// </summary>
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
        public string Yuhyungname
        {
            get
            {
                return _Yuhyungname;
            }
            set
            {
                _Yuhyungname = value;
            }
        }
        /// <summary>
        /// The same holds for Jongbl and Jongblname: each is stored on its own, with no lookup
        /// between them.
        /// </summary>
        public string Jongbl
        {
            get
            {
                return _Jongbl;
            }
            set
            {
                _Jongbl = value;
            }
        }
        public string Jongblname
        {
            get
            {
                return _Jongblname;
            }
            set
            {
                _Jongblname = value;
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
        public string Doctor
        {
            get
            {
                return _Doctor;
            }
            set
            {
                _Doctor = value;
            }
        }
        /// <summary>
        /// Dong and Sil are independent strings; either can be set, cleared or left null without
        /// the other.
        /// </summary>
        public string Dong
        {
            get
            {
                return _Dong;
            }
            set
            {
                _Dong = value;
            }
        }
        public string Sil
        {
            get
            {
                return _Sil;
            }
            set
            {
                _Sil = value;
            }
        }
        /// <summary>
        /// Ibymd and Teymd are plain strings, so the class checks neither their format nor any
        /// ordering between them.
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
        public string Teymd
        {
            get
            {
                return _Teymd;
            }
            set
            {
                _Teymd = value;
            }
        }
        public string Guardianname1
        {
            get
            {
                return _Guardianname1;
            }
            set
            {
                _Guardianname1 = value;
            }
        }
        public string Guardiantel1
        {
            get
            {
                return _Guardiantel1;
            }
            set
            {
                _Guardiantel1 = value;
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
        /// Snkind is free text, with no permitted values checked here.
        /// </summary>
        public string Snkind
        {
            get
            {
                return _Snkind;
            }
            set
            {
                _Snkind = value;
            }
        }
        /// <summary>
        /// Decimal is 16 bytes, so its reads and writes are not guaranteed atomic; an instance
        /// shared across threads needs outside locking for a value like Yjcost to be read whole.
        /// </summary>
        public decimal Yjcost
        {
            get
            {
                return _Yjcost;
            }
            set
            {
                _Yjcost = value;
            }
        }
        /// <summary>
        /// Chamgo without a suffix is a separate member from Chamgo1 to Chamgo12; writing one never
        /// touches the others.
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
        /// Prevyearmicost is not linked in code to Year or to any group amount; it holds only what
        /// a caller assigns.
        /// </summary>
        public decimal Prevyearmicost
        {
            get
            {
                return _Prevyearmicost;
            }
            set
            {
                _Prevyearmicost = value;
            }
        }
        /// <summary>
        /// Year is the only int property, so a caller assigning from long or decimal needs an
        /// explicit cast; an unchecked long cast wraps outside int range, and a decimal cast drops
        /// the fraction and throws OverflowException outside that range.
        /// </summary>
        public int Year
        {
            get
            {
                return _Year;
            }
            set
            {
                _Year = value;
            }
        }
        /// <summary>
        /// Symd1 and Eymd1 are independent strings; neither requires the other to be set, and no
        /// comparison between them is made.
        /// </summary>
        public string Symd1
        {
            get
            {
                return _Symd1;
            }
            set
            {
                _Symd1 = value;
            }
        }
        public string Eymd1
        {
            get
            {
                return _Eymd1;
            }
            set
            {
                _Eymd1 = value;
            }
        }
        /// <summary>
        /// Totalling Cost1 through Cost12 takes twelve separate reads; decimal addition throws
        /// OverflowException rather than wrapping if a sum passes decimal's range of about 7.9e28.
        /// </summary>
        public decimal Cost1
        {
            get
            {
                return _Cost1;
            }
            set
            {
                _Cost1 = value;
            }
        }
        public string Chamgo1
        {
            get
            {
                return _Chamgo1;
            }
            set
            {
                _Chamgo1 = value;
            }
        }
        /// <summary>
        /// Snymd1 may be null while Symd1 and Eymd1 hold text, or the reverse; the three are stored
        /// separately.
        /// </summary>
        public string Snymd1
        {
            get
            {
                return _Snymd1;
            }
            set
            {
                _Snymd1 = value;
            }
        }
        /// <summary>
        /// Snkumak1 returns exactly the value last set, with no rounding to a fixed precision;
        /// 10.005m stays 10.005m.
        /// </summary>
        public decimal Snkumak1
        {
            get
            {
                return _Snkumak1;
            }
            set
            {
                _Snkumak1 = value;
            }
        }
        public decimal Dckumak1
        {
            get
            {
                return _Dckumak1;
            }
            set
            {
                _Dckumak1 = value;
            }
        }
        /// <summary>
        /// Mikumak1 accepts negative values as readily as positive ones; sign gets no special
        /// handling.
        /// </summary>
        public decimal Mikumak1
        {
            get
            {
                return _Mikumak1;
            }
            set
            {
                _Mikumak1 = value;
            }
        }
        public string Symd2
        {
            get
            {
                return _Symd2;
            }
            set
            {
                _Symd2 = value;
            }
        }
        public string Eymd2
        {
            get
            {
                return _Eymd2;
            }
            set
            {
                _Eymd2 = value;
            }
        }
        public decimal Cost2
        {
            get
            {
                return _Cost2;
            }
            set
            {
                _Cost2 = value;
            }
        }
        public string Chamgo2
        {
            get
            {
                return _Chamgo2;
            }
            set
            {
                _Chamgo2 = value;
            }
        }
        public string Snymd2
        {
            get
            {
                return _Snymd2;
            }
            set
            {
                _Snymd2 = value;
            }
        }
        public decimal Snkumak2
        {
            get
            {
                return _Snkumak2;
            }
            set
            {
                _Snkumak2 = value;
            }
        }
        public decimal Dckumak2
        {
            get
            {
                return _Dckumak2;
            }
            set
            {
                _Dckumak2 = value;
            }
        }
        public decimal Mikumak2
        {
            get
            {
                return _Mikumak2;
            }
            set
            {
                _Mikumak2 = value;
            }
        }
        public string Symd3
        {
            get
            {
                return _Symd3;
            }
            set
            {
                _Symd3 = value;
            }
        }
        public string Eymd3
        {
            get
            {
                return _Eymd3;
            }
            set
            {
                _Eymd3 = value;
            }
        }
        public decimal Cost3
        {
            get
            {
                return _Cost3;
            }
            set
            {
                _Cost3 = value;
            }
        }
        public string Chamgo3
        {
            get
            {
                return _Chamgo3;
            }
            set
            {
                _Chamgo3 = value;
            }
        }
        public string Snymd3
        {
            get
            {
                return _Snymd3;
            }
            set
            {
                _Snymd3 = value;
            }
        }
        public decimal Snkumak3
        {
            get
            {
                return _Snkumak3;
            }
            set
            {
                _Snkumak3 = value;
            }
        }
        public decimal Dckumak3
        {
            get
            {
                return _Dckumak3;
            }
            set
            {
                _Dckumak3 = value;
            }
        }
        public decimal Mikumak3
        {
            get
            {
                return _Mikumak3;
            }
            set
            {
                _Mikumak3 = value;
            }
        }
        public string Symd4
        {
            get
            {
                return _Symd4;
            }
            set
            {
                _Symd4 = value;
            }
        }
        public string Eymd4
        {
            get
            {
                return _Eymd4;
            }
            set
            {
                _Eymd4 = value;
            }
        }
        public decimal Cost4
        {
            get
            {
                return _Cost4;
            }
            set
            {
                _Cost4 = value;
            }
        }
        public string Chamgo4
        {
            get
            {
                return _Chamgo4;
            }
            set
            {
                _Chamgo4 = value;
            }
        }
        public string Snymd4
        {
            get
            {
                return _Snymd4;
            }
            set
            {
                _Snymd4 = value;
            }
        }
        public decimal Snkumak4
        {
            get
            {
                return _Snkumak4;
            }
            set
            {
                _Snkumak4 = value;
            }
        }
        public decimal Dckumak4
        {
            get
            {
                return _Dckumak4;
            }
            set
            {
                _Dckumak4 = value;
            }
        }
        public decimal Mikumak4
        {
            get
            {
                return _Mikumak4;
            }
            set
            {
                _Mikumak4 = value;
            }
        }
        /// <summary>
        /// From group 5 on, each property's accessors are identical to group 1's apart from the
        /// suffix, so behavior learned on group 1 carries over to every later group.
        /// </summary>
        public string Symd5
        {
            get
            {
                return _Symd5;
            }
            set
            {
                _Symd5 = value;
            }
        }
        public string Eymd5
        {
            get
            {
                return _Eymd5;
            }
            set
            {
                _Eymd5 = value;
            }
        }
        public decimal Cost5
        {
            get
            {
                return _Cost5;
            }
            set
            {
                _Cost5 = value;
            }
        }
        public string Chamgo5
        {
            get
            {
                return _Chamgo5;
            }
            set
            {
                _Chamgo5 = value;
            }
        }
        public string Snymd5
        {
            get
            {
                return _Snymd5;
            }
            set
            {
                _Snymd5 = value;
            }
        }
        public decimal Snkumak5
        {
            get
            {
                return _Snkumak5;
            }
            set
            {
                _Snkumak5 = value;
            }
        }
        public decimal Dckumak5
        {
            get
            {
                return _Dckumak5;
            }
            set
            {
                _Dckumak5 = value;
            }
        }
        public decimal Mikumak5
        {
            get
            {
                return _Mikumak5;
            }
            set
            {
                _Mikumak5 = value;
            }
        }
        public string Symd6
        {
            get
            {
                return _Symd6;
            }
            set
            {
                _Symd6 = value;
            }
        }
        public string Eymd6
        {
            get
            {
                return _Eymd6;
            }
            set
            {
                _Eymd6 = value;
            }
        }
        /// <summary>
        /// Cost6 defaults to 0m like every other decimal, so a report that treats zero as no entry
        /// cannot tell an unfilled group 6 from one set to zero.
        /// </summary>
        public decimal Cost6
        {
            get
            {
                return _Cost6;
            }
            set
            {
                _Cost6 = value;
            }
        }
        public string Chamgo6
        {
            get
            {
                return _Chamgo6;
            }
            set
            {
                _Chamgo6 = value;
            }
        }
        public string Snymd6
        {
            get
            {
                return _Snymd6;
            }
            set
            {
                _Snymd6 = value;
            }
        }
        public decimal Snkumak6
        {
            get
            {
                return _Snkumak6;
            }
            set
            {
                _Snkumak6 = value;
            }
        }
        public decimal Dckumak6
        {
            get
            {
                return _Dckumak6;
            }
            set
            {
                _Dckumak6 = value;
            }
        }
        public decimal Mikumak6
        {
            get
            {
                return _Mikumak6;
            }
            set
            {
                _Mikumak6 = value;
            }
        }
        public string Symd7
        {
            get
            {
                return _Symd7;
            }
            set
            {
                _Symd7 = value;
            }
        }
        public string Eymd7
        {
            get
            {
                return _Eymd7;
            }
            set
            {
                _Eymd7 = value;
            }
        }
        public decimal Cost7
        {
            get
            {
                return _Cost7;
            }
            set
            {
                _Cost7 = value;
            }
        }
        public string Chamgo7
        {
            get
            {
                return _Chamgo7;
            }
            set
            {
                _Chamgo7 = value;
            }
        }
        public string Snymd7
        {
            get
            {
                return _Snymd7;
            }
            set
            {
                _Snymd7 = value;
            }
        }
        /// <summary>
        /// Snkumak7 and its sibling amounts have no setter logic, so a caller that needs rounding
        /// or non-negative values has to apply it before assigning.
        /// </summary>
        public decimal Snkumak7
        {
            get
            {
                return _Snkumak7;
            }
            set
            {
                _Snkumak7 = value;
            }
        }
        public decimal Dckumak7
        {
            get
            {
                return _Dckumak7;
            }
            set
            {
                _Dckumak7 = value;
            }
        }
        public decimal Mikumak7
        {
            get
            {
                return _Mikumak7;
            }
            set
            {
                _Mikumak7 = value;
            }
        }
        public string Symd8
        {
            get
            {
                return _Symd8;
            }
            set
            {
                _Symd8 = value;
            }
        }
        public string Eymd8
        {
            get
            {
                return _Eymd8;
            }
            set
            {
                _Eymd8 = value;
            }
        }
        public decimal Cost8
        {
            get
            {
                return _Cost8;
            }
            set
            {
                _Cost8 = value;
            }
        }
        public string Chamgo8
        {
            get
            {
                return _Chamgo8;
            }
            set
            {
                _Chamgo8 = value;
            }
        }
        public string Snymd8
        {
            get
            {
                return _Snymd8;
            }
            set
            {
                _Snymd8 = value;
            }
        }
        public decimal Snkumak8
        {
            get
            {
                return _Snkumak8;
            }
            set
            {
                _Snkumak8 = value;
            }
        }
        public decimal Dckumak8
        {
            get
            {
                return _Dckumak8;
            }
            set
            {
                _Dckumak8 = value;
            }
        }
        public decimal Mikumak8
        {
            get
            {
                return _Mikumak8;
            }
            set
            {
                _Mikumak8 = value;
            }
        }
        public string Symd9
        {
            get
            {
                return _Symd9;
            }
            set
            {
                _Symd9 = value;
            }
        }
        public string Eymd9
        {
            get
            {
                return _Eymd9;
            }
            set
            {
                _Eymd9 = value;
            }
        }
        public decimal Cost9
        {
            get
            {
                return _Cost9;
            }
            set
            {
                _Cost9 = value;
            }
        }
        public string Chamgo9
        {
            get
            {
                return _Chamgo9;
            }
            set
            {
                _Chamgo9 = value;
            }
        }
        public string Snymd9
        {
            get
            {
                return _Snymd9;
            }
            set
            {
                _Snymd9 = value;
            }
        }
        public decimal Snkumak9
        {
            get
            {
                return _Snkumak9;
            }
            set
            {
                _Snkumak9 = value;
            }
        }
        public decimal Dckumak9
        {
            get
            {
                return _Dckumak9;
            }
            set
            {
                _Dckumak9 = value;
            }
        }
        public decimal Mikumak9
        {
            get
            {
                return _Mikumak9;
            }
            set
            {
                _Mikumak9 = value;
            }
        }
        public string Symd10
        {
            get
            {
                return _Symd10;
            }
            set
            {
                _Symd10 = value;
            }
        }
        public string Eymd10
        {
            get
            {
                return _Eymd10;
            }
            set
            {
                _Eymd10 = value;
            }
        }
        public decimal Cost10
        {
            get
            {
                return _Cost10;
            }
            set
            {
                _Cost10 = value;
            }
        }
        public string Chamgo10
        {
            get
            {
                return _Chamgo10;
            }
            set
            {
                _Chamgo10 = value;
            }
        }
        public string Snymd10
        {
            get
            {
                return _Snymd10;
            }
            set
            {
                _Snymd10 = value;
            }
        }
        public decimal Snkumak10
        {
            get
            {
                return _Snkumak10;
            }
            set
            {
                _Snkumak10 = value;
            }
        }
        public decimal Dckumak10
        {
            get
            {
                return _Dckumak10;
            }
            set
            {
                _Dckumak10 = value;
            }
        }
        public decimal Mikumak10
        {
            get
            {
                return _Mikumak10;
            }
            set
            {
                _Mikumak10 = value;
            }
        }
        public string Symd11
        {
            get
            {
                return _Symd11;
            }
            set
            {
                _Symd11 = value;
            }
        }
        public string Eymd11
        {
            get
            {
                return _Eymd11;
            }
            set
            {
                _Eymd11 = value;
            }
        }
        public decimal Cost11
        {
            get
            {
                return _Cost11;
            }
            set
            {
                _Cost11 = value;
            }
        }
        public string Chamgo11
        {
            get
            {
                return _Chamgo11;
            }
            set
            {
                _Chamgo11 = value;
            }
        }
        public string Snymd11
        {
            get
            {
                return _Snymd11;
            }
            set
            {
                _Snymd11 = value;
            }
        }
        public decimal Snkumak11
        {
            get
            {
                return _Snkumak11;
            }
            set
            {
                _Snkumak11 = value;
            }
        }
        public decimal Dckumak11
        {
            get
            {
                return _Dckumak11;
            }
            set
            {
                _Dckumak11 = value;
            }
        }
        public decimal Mikumak11
        {
            get
            {
                return _Mikumak11;
            }
            set
            {
                _Mikumak11 = value;
            }
        }
        /// <summary>
        /// Symd12 opens the last group's properties, which behave exactly like every earlier
        /// group's.
        /// </summary>
        public string Symd12
        {
            get
            {
                return _Symd12;
            }
            set
            {
                _Symd12 = value;
            }
        }
        public string Eymd12
        {
            get
            {
                return _Eymd12;
            }
            set
            {
                _Eymd12 = value;
            }
        }
        public decimal Cost12
        {
            get
            {
                return _Cost12;
            }
            set
            {
                _Cost12 = value;
            }
        }
        public string Chamgo12
        {
            get
            {
                return _Chamgo12;
            }
            set
            {
                _Chamgo12 = value;
            }
        }
        public string Snymd12
        {
            get
            {
                return _Snymd12;
            }
            set
            {
                _Snymd12 = value;
            }
        }
        /// <summary>
        /// Snkumak12, Dckumak12 and Mikumak12 are as independent as in group 1: setting two of them
        /// leaves the third unchanged.
        /// </summary>
        public decimal Snkumak12
        {
            get
            {
                return _Snkumak12;
            }
            set
            {
                _Snkumak12 = value;
            }
        }
        public decimal Dckumak12
        {
            get
            {
                return _Dckumak12;
            }
            set
            {
                _Dckumak12 = value;
            }
        }
        public decimal Mikumak12
        {
            get
            {
                return _Mikumak12;
            }
            set
            {
                _Mikumak12 = value;
            }
        }
        /// <summary>
        /// Nowmiymd and Nowmisymd are unrelated in code; either may be set alone, and neither is
        /// checked for format.
        /// </summary>
        public string Nowmiymd
        {
            get
            {
                return _Nowmiymd;
            }
            set
            {
                _Nowmiymd = value;
            }
        }
        public string Nowmisymd
        {
            get
            {
                return _Nowmisymd;
            }
            set
            {
                _Nowmisymd = value;
            }
        }
        /// <summary>
        /// Nowmicost is the last member and is not computed from Prevyearmicost or any Mikumak
        /// value, so it reads 0m until a caller assigns it.
        /// </summary>
        public decimal Nowmicost
        {
            get
            {
                return _Nowmicost;
            }
            set
            {
                _Nowmicost = value;
            }
        }
    }
}
