/*
 * Holds one eyemc record in memory as a numeric key, a set of text fields with an R_ and an L_
 * value for each measurement, and a closing remark field. The DataRow constructor is how
 * EyeMcData.GetList fills these objects: it reads each column by name and tolerates columns
 * missing from the row's table, so a narrowed fromQuery still gives a usable model. EyeMcData.Save
 * reads the properties back in the same column order to build its insert. Copy gives a shallow
 * duplicate, which is enough because every field is either a long or an immutable string.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class EyeMcModel
    {
        /// <summary>
        /// Row key matching em_auto; zero means the model has no stored row as far as EyeMcData is
        /// concerned, so Delete refuses it and Save logs it as an addition.
        /// </summary>
        private long _Auto;

        public long Auto
        {
            get { return _Auto; }
            set { _Auto = value; }
        }

        private string _Chart;

        public string Chart
        {
            get { return _Chart; }
            set { _Chart = value; }
        }

        /// <summary>
        /// Kept as text, so Save writes it back exactly as held and no date parsing happens in this
        /// class.
        /// </summary>
        private string _Ymd;

        public string Ymd
        {
            get { return _Ymd; }
            set { _Ymd = value; }
        }

        private string _Jinchal;

        public string Jinchal
        {
            get { return _Jinchal; }
            set { _Jinchal = value; }
        }

        /// <summary>
        /// Each measurement property from here down is plain text filled from its em_r_ or em_l_
        /// column, so no numeric range or format check applies on load or on save.
        /// </summary>
        private string _R_교정시력;

        public string R_교정시력
        {
            get { return _R_교정시력; }
            set { _R_교정시력 = value; }
        }

        private string _L_교정시력;

        public string L_교정시력
        {
            get { return _L_교정시력; }
            set { _L_교정시력 = value; }
        }

        private string _R_근시;

        public string R_근시
        {
            get { return _R_근시; }
            set { _R_근시 = value; }
        }

        private string _L_근시;

        public string L_근시
        {
            get { return _L_근시; }
            set { _L_근시 = value; }
        }

        private string _R_난시;

        public string R_난시
        {
            get { return _R_난시; }
            set { _R_난시 = value; }
        }

        private string _L_난시;

        public string L_난시
        {
            get { return _L_난시; }
            set { _L_난시 = value; }
        }

        private string _R_난시축;

        public string R_난시축
        {
            get { return _R_난시축; }
            set { _R_난시축 = value; }
        }

        private string _L_난시축;

        public string L_난시축
        {
            get { return _L_난시축; }
            set { _L_난시축 = value; }
        }

        private string _R_안압;

        public string R_안압
        {
            get { return _R_안압; }
            set { _R_안압 = value; }
        }

        private string _L_안압;

        public string L_안압
        {
            get { return _L_안압; }
            set { _L_안압 = value; }
        }

        private string _R_각막두께;

        public string R_각막두께
        {
            get { return _R_각막두께; }
            set { _R_각막두께 = value; }
        }

        private string _L_각막두께;

        public string L_각막두께
        {
            get { return _L_각막두께; }
            set { _L_각막두께 = value; }
        }

        private string _R_각막내피세포수;

        public string R_각막내피세포수
        {
            get { return _R_각막내피세포수; }
            set { _R_각막내피세포수 = value; }
        }

        private string _L_각막내피세포수;

        public string L_각막내피세포수
        {
            get { return _L_각막내피세포수; }
            set { _L_각막내피세포수 = value; }
        }

        private string _R_시신경CD비;

        public string R_시신경CD비
        {
            get { return _R_시신경CD비; }
            set { _R_시신경CD비 = value; }
        }

        private string _L_시신경CD비;

        public string L_시신경CD비
        {
            get { return _L_시신경CD비; }
            set { _L_시신경CD비 = value; }
        }

        private string _R_동공크기;

        public string R_동공크기
        {
            get { return _R_동공크기; }
            set { _R_동공크기 = value; }
        }

        private string _L_동공크기;

        public string L_동공크기
        {
            get { return _L_동공크기; }
            set { _L_동공크기 = value; }
        }

        private string _R_눈물분비량;

        public string R_눈물분비량
        {
            get { return _R_눈물분비량; }
            set { _R_눈물분비량 = value; }
        }

        private string _L_눈물분비량;

        public string L_눈물분비량
        {
            get { return _L_눈물분비량; }
            set { _L_눈물분비량 = value; }
        }

        /// <summary>
        /// Written last by Save as em_bigo; like every text field it is trimmed on load, so leading
        /// and trailing spaces do not survive a read and save round trip.
        /// </summary>
        private string _Bigo;

        public string Bigo
        {
            get { return _Bigo; }
            set { _Bigo = value; }
        }

        /// <summary>
        /// Leaves every string null and Auto at zero; Save then writes those strings as empty text.
        /// </summary>
        public EyeMcModel()
        {
        }

        /// <summary>
        /// Builds a model from one query row, reading each property from its em_ column through the
        /// two helpers below.
        /// </summary>
        public EyeMcModel(DataRow dRc)
        {
            DataTable tDt = dRc.Table;
            // Returns null for a column the table lacks instead of throwing, so a SELECT naming
            // only some columns still builds a model with the rest left empty.
            var CheckContains = new System.Func<object, object>(colNm => tDt.Columns.Contains(Conversions.ToString(colNm)) ? dRc[Conversions.ToString(colNm)] : null);
            // Concatenating with an empty string turns null and DBNull into "" before trimming;
            // for example "  1.0 " becomes "1.0" and a missing column becomes "".
            var ToText = new System.Func<object, string>(data => Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(data, ""))));

            // Conversions.ToLong maps the null given for a missing em_auto column to 0, so such a
            // model counts as unsaved.
            Auto = Conversions.ToLong(CheckContains("em_auto"));
            Chart = ToText(CheckContains("em_chart"));
            Ymd = ToText(CheckContains("em_ymd"));
            Jinchal = ToText(CheckContains("em_jinchal"));
            R_교정시력 = ToText(CheckContains("em_r_교정시력"));
            L_교정시력 = ToText(CheckContains("em_l_교정시력"));
            R_근시 = ToText(CheckContains("em_r_근시"));
            L_근시 = ToText(CheckContains("em_l_근시"));
            R_난시 = ToText(CheckContains("em_r_난시"));
            L_난시 = ToText(CheckContains("em_l_난시"));
            R_난시축 = ToText(CheckContains("em_r_난시축"));
            L_난시축 = ToText(CheckContains("em_l_난시축"));
            R_안압 = ToText(CheckContains("em_r_안압"));
            L_안압 = ToText(CheckContains("em_l_안압"));
            R_각막두께 = ToText(CheckContains("em_r_각막두께"));
            L_각막두께 = ToText(CheckContains("em_l_각막두께"));
            R_각막내피세포수 = ToText(CheckContains("em_r_각막내피세포수"));
            L_각막내피세포수 = ToText(CheckContains("em_l_각막내피세포수"));
            R_시신경CD비 = ToText(CheckContains("em_r_시신경CD비"));
            L_시신경CD비 = ToText(CheckContains("em_l_시신경CD비"));
            R_동공크기 = ToText(CheckContains("em_r_동공크기"));
            L_동공크기 = ToText(CheckContains("em_l_동공크기"));
            R_눈물분비량 = ToText(CheckContains("em_r_눈물분비량"));
            L_눈물분비량 = ToText(CheckContains("em_l_눈물분비량"));
            Bigo = ToText(CheckContains("em_bigo"));
        }

        /// <summary>
        /// MemberwiseClone copies every field at once, and since they are a long and strings, the
        /// copy can be edited without changing the original.
        /// </summary>
        public EyeMcModel Copy()
        {
            return (lanviNix.EyeMcModel)MemberwiseClone();
        }
    }
}
