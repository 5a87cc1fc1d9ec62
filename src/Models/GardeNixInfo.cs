/*
 * Builds an encoded text payload from GardeNixInfo, which holds header values plus a list of
 * DrugOrder entries; DurgInfoMedicine converts its own field set into a DrugOrder through
 * ToDrugOrder. GardeNixInfo.ToJson serializes the whole object with camel-case property names and
 * then Base64-encodes the UTF-8 bytes of that JSON, so its return value is not readable JSON.
 * ToUrlEncodedString calls ToJson and URL-encodes that result, so the two outputs differ only by
 * escaping.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace lanviNix.Models
{
    public class GardeNixInfo
    {
        private string _Key;
        private string _YKiho;
        private string _Chart;
        private string _Suname;
        private string _Birthday;
        private string _Sex;
        private int _Age;
        private string _HospitalName;
        private string _DoctorName;
        private string _Ward;
        private string _Department;
        private string _OrderDate;
        private List<DrugOrder> _Orders;

        public string Key { get { return _Key; } set { _Key = value; } }
        public string YKiho { get { return _YKiho; } set { _YKiho = value; } }
        public string Chart { get { return _Chart; } set { _Chart = value; } }
        public string Suname { get { return _Suname; } set { _Suname = value; } }
        public string Birthday { get { return _Birthday; } set { _Birthday = value; } }
        public string Sex { get { return _Sex; } set { _Sex = value; } }
        public int Age { get { return _Age; } set { _Age = value; } }
        public string HospitalName { get { return _HospitalName; } set { _HospitalName = value; } }
        public string DoctorName { get { return _DoctorName; } set { _DoctorName = value; } }
        public string Ward { get { return _Ward; } set { _Ward = value; } }
        public string Department { get { return _Department; } set { _Department = value; } }
        public string OrderDate { get { return _OrderDate; } set { _OrderDate = value; } }
        public List<DrugOrder> Orders { get { return _Orders; } set { _Orders = value; } }

        public string ToJson()
        {
            // The camel-case resolver renames members on output, so HospitalName is written as
            // hospitalName and OrderDate as orderDate; the same settings also apply to Orders and
            // to every DrugOrder inside it.
            var jsonSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };

            // Null strings and a null Orders list are written as JSON null rather than left out,
            // because these settings keep the default null handling.
            var json = JsonConvert.SerializeObject(this, jsonSettings);

            // UTF-8 keeps non-ASCII text such as names intact before Base64 turns the bytes into
            // letters, digits, '+', '/' and '=' padding.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        public string ToUrlEncodedString()
        {
            // Each '+', '/' and '=' from the Base64 text becomes a percent escape, for example a
            // trailing '==' becomes '%3d%3d', while letters and digits pass through unchanged.
            return HttpUtility.UrlEncode(ToJson());
        }
    }

    public class DrugOrder
    {
        private string _OrderCode;
        private string _Usage;
        private int _Frequency;
        private double _DosePerAdmin;
        private int _TotalDays;

        public string OrderCode { get { return _OrderCode; } set { _OrderCode = value; } }
        public string Usage { get { return _Usage; } set { _Usage = value; } }
        public int Frequency { get { return _Frequency; } set { _Frequency = value; } }
        public double DosePerAdmin { get { return _DosePerAdmin; } set { _DosePerAdmin = value; } }
        public int TotalDays { get { return _TotalDays; } set { _TotalDays = value; } }
    }

    public class DurgInfoMedicine
    {
        private string _Ycode;
        private string _Yongbup;
        private int _Haesu;
        private double _Ilto;
        private double _HToyak;
        private int _Chongto;

        public string Ycode { get { return _Ycode; } set { _Ycode = value; } }
        public string Yongbup { get { return _Yongbup; } set { _Yongbup = value; } }
        public int Haesu { get { return _Haesu; } set { _Haesu = value; } }
        public double Ilto { get { return _Ilto; } set { _Ilto = value; } }
        public double HToyak { get { return _HToyak; } set { _HToyak = value; } }
        public int Chongto { get { return _Chongto; } set { _Chongto = value; } }

        /// <summary>
        /// Returns a new DrugOrder on each call. Ycode, Yongbup, Haesu and Chongto are copied
        /// directly, and HToyak goes into DosePerAdmin. Ilto has no target field and is not carried
        /// over.
        /// </summary>
        public DrugOrder ToDrugOrder()
        {
            return new DrugOrder
            {
                OrderCode = Ycode,
                Usage = Yongbup,
                Frequency = Haesu,
                DosePerAdmin = HToyak,
                TotalDays = Chongto,
            };
        }
    }
}
