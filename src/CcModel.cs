/*
 * Holds one coded record as string properties, each a plain get/set over a private field, and
 * derives a GroupIndex from which of Etc2 and Etc3 are filled. It is built empty or from an
 * IDataReader, whose loading is handed to DataReaderEx.SetProperties.
 */
using ConvenientLib.Common.Sqls;
using System.Data;

namespace lanviNix
{
    public class CcModel
    {
        private string _Gubun;
        public string Gubun
        {
            get => _Gubun;
            set => _Gubun = value;
        }

        private string _Code;
        public string Code
        {
            get => _Code;
            set => _Code = value;
        }

        private string _Bunryu;
        public string Bunryu
        {
            get => _Bunryu;
            set => _Bunryu = value;
        }

        private string _Myung;
        public string Myung
        {
            get => _Myung;
            set => _Myung = value;
        }

        private string _Jinchal;
        public string Jinchal
        {
            get => _Jinchal;
            set => _Jinchal = value;
        }

        private string _Username;
        public string Username
        {
            get => _Username;
            set => _Username = value;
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

        /// <summary>
        /// Recomputed on every read, never stored; null or whitespace-only counts as empty.
        /// Examples: Etc2 "A" with Etc3 " " gives 1; Etc2 null with Etc3 "B" gives 2; both blank
        /// gives 0.
        /// </summary>
        public int GroupIndex
        {
            get
            {
                int index = 0;
                if (string.IsNullOrWhiteSpace(Etc2) == false)
                {
                    index = 1;
                }

                // Checked after Etc2, so a filled Etc3 yields 2 whether or not Etc2 is filled.
                if (string.IsNullOrWhiteSpace(Etc3) == false)
                {
                    index = 2;
                }

                return index;
            }
        }


        public CcModel() { }

        /// <summary>
        /// GroupIndex has no setter, so after loading it is always derived from the Etc2 and Etc3
        /// values that were assigned.
        /// </summary>
        public CcModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
