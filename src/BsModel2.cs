/*
 * Carries one record as string properties, each a plain get/set over its own private field, with
 * no checks or conversion. An instance is either built empty and filled through the setters, or
 * built from an IDataReader, in which case filling it is left to DataReaderEx.SetProperties.
 */
using System;
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    /// <summary>
    /// Every property is a string, so whatever a value holds is stored as text and never parsed or
    /// validated here.
    /// </summary>
    public class BsModel2
    {
        /// <summary>
        /// Backing fields start as null, so a getter returns null for any property that neither a
        /// setter nor the reader constructor has assigned.
        /// </summary>
        private string _Dong;
        public string Dong
        {
            get => _Dong;
            set => _Dong = value;
        }

        private string _Sil;
        public string Sil
        {
            get => _Sil;
            set => _Sil = value;
        }

        private string _Symd;
        public string Symd
        {
            get => _Symd;
            set => _Symd = value;
        }

        private string _Eymd;
        public string Eymd
        {
            get => _Eymd;
            set => _Eymd = value;
        }

        private string _Bed;
        public string Bed
        {
            get => _Bed;
            set => _Bed = value;
        }

        private string _Sex;
        public string Sex
        {
            get => _Sex;
            set => _Sex = value;
        }

        private string _Chamgo;
        public string Chamgo
        {
            get => _Chamgo;
            set => _Chamgo = value;
        }

        private string _Username;
        public string Username
        {
            get => _Username;
            set => _Username = value;
        }

        private string _Gubun;
        public string Gubun
        {
            get => _Gubun;
            set => _Gubun = value;
        }

        private string _Yewe;
        public string Yewe
        {
            get => _Yewe;
            set => _Yewe = value;
        }

        private string _Yscode;
        public string Yscode
        {
            get => _Yscode;
            set => _Yscode = value;
        }

        private string _Etc1;
        public string Etc1
        {
            get => _Etc1;
            set => _Etc1 = value;
        }

        private string _Etc2;
        public string Etc2
        {
            get => _Etc2;
            set => _Etc2 = value;
        }

        private string _Etc3;
        public string Etc3
        {
            get => _Etc3;
            set => _Etc3 = value;
        }

        /// <summary>
        /// Inside this class, the simple name Type in an expression means this string property
        /// rather than System.Type, so code here that needs System.Type must qualify it.
        /// </summary>
        private string _Type;
        public string Type
        {
            get => _Type;
            set => _Type = value;
        }

        private string _Etc4;
        public string Etc4
        {
            get => _Etc4;
            set => _Etc4 = value;
        }

        private string _Etc5;
        public string Etc5
        {
            get => _Etc5;
            set => _Etc5 = value;
        }

        private string _Etc6;
        public string Etc6
        {
            get => _Etc6;
            set => _Etc6 = value;
        }

        private string _Etc7;
        public string Etc7
        {
            get => _Etc7;
            set => _Etc7 = value;
        }

        private string _Etc8;
        public string Etc8
        {
            get => _Etc8;
            set => _Etc8 = value;
        }

        private string _Etc9;
        public string Etc9
        {
            get => _Etc9;
            set => _Etc9 = value;
        }

        private string _Etc10;
        public string Etc10
        {
            get => _Etc10;
            set => _Etc10 = value;
        }

        /// <summary>
        /// Leaves every field null; callers then set the properties one by one.
        /// </summary>
        public BsModel2() { }

        /// <summary>
        /// Passes this instance and the reader to DataReaderEx.SetProperties and does nothing else,
        /// so which properties get values, and how missing or null columns are handled, depends on
        /// that helper.
        /// </summary>
        public BsModel2(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
