/*
 * Holds one report record as sixteen string properties, each a plain get/set over its own private
 * field. An instance is filled in one of two ways: through the setters after the parameterless
 * constructor, or by the reader constructor, which hands the object and an IDataReader to
 * DataReaderEx.SetProperties. No property converts, validates or trims its value, so dates, times,
 * status codes and flags travel as whatever text the caller or reader supplied.
 */
namespace lanviNix
{
    using ConvenientLib.Common.Sqls;
    using System.Data;
    /// <summary>
    /// Every member is a string, so any typing or parsing of dates, statuses or flags has to happen
    /// in the code that consumes this object.
    /// </summary>
    public class KHealthReportModel
    {
        /// <summary>
        /// Backing fields start as null and change only through their setters or through
        /// DataReaderEx.SetProperties.
        /// </summary>
        private string _OrganizationId;
        private string _PatientId;
        private string _AccessionNumber;
        private string _ReportDoctor;
        /// <summary>
        /// Date and time are kept as two separate strings, and nothing here joins them or checks
        /// their format.
        /// </summary>
        private string _ReportDate;
        private string _ReportTime;
        private string _ReportStatus;
        private string _Finding;
        private string _Impression;
        private string _Recommendation;
        private string _Conclusion;
        private string _StudyInstanceUID;
        private string _CompleteYn;
        private string _SendDtime;
        private string _CreateDtime;
        private string _UpdateDtime;

        /// <summary>
        /// Each setter stores the value exactly as given; null and empty strings are accepted
        /// unchanged.
        /// </summary>
        public string OrganizationId
        {
            get
            {
                return _OrganizationId;
            }

            set
            {
                _OrganizationId = value;
            }
        }

        public string PatientId
        {
            get
            {
                return _PatientId;
            }

            set
            {
                _PatientId = value;
            }
        }
        public string AccessionNumber
        {
            get
            {
                return _AccessionNumber;
            }

            set
            {
                _AccessionNumber = value;
            }
        }
        public string ReportDoctor
        {
            get
            {
                return _ReportDoctor;
            }

            set
            {
                _ReportDoctor = value;
            }
        }
        public string ReportDate
        {
            get
            {
                return _ReportDate;
            }

            set
            {
                _ReportDate = value;
            }
        }
        public string ReportTime
        {
            get
            {
                return _ReportTime;
            }

            set
            {
                _ReportTime = value;
            }
        }
        public string ReportStatus
        {
            get
            {
                return _ReportStatus;
            }

            set
            {
                _ReportStatus = value;
            }
        }
        public string Finding
        {
            get
            {
                return _Finding;
            }

            set
            {
                _Finding = value;
            }
        }
        public string Impression
        {
            get
            {
                return _Impression;
            }

            set
            {
                _Impression = value;
            }
        }
        public string Recommendation
        {
            get
            {
                return _Recommendation;
            }

            set
            {
                _Recommendation = value;
            }
        }
        public string Conclusion
        {
            get
            {
                return _Conclusion;
            }

            set
            {
                _Conclusion = value;
            }
        }
        public string StudyInstanceUID
        {
            get
            {
                return _StudyInstanceUID;
            }

            set
            {
                _StudyInstanceUID = value;
            }
        }
        /// <summary>
        /// Takes any string; no set of allowed values is enforced here.
        /// </summary>
        public string CompleteYn
        {
            get
            {
                return _CompleteYn;
            }

            set
            {
                _CompleteYn = value;
            }
        }
        /// <summary>
        /// These timestamp properties stay text rather than DateTime, so comparing them sorts by
        /// characters, not by time.
        /// </summary>
        public string SendDtime
        {
            get
            {
                return _SendDtime;
            }

            set
            {
                _SendDtime = value;
            }
        }
        public string CreateDtime
        {
            get
            {
                return _CreateDtime;
            }

            set
            {
                _CreateDtime = value;
            }
        }
        public string UpdateDtime
        {
            get
            {
                return _UpdateDtime;
            }

            set
            {
                _UpdateDtime = value;
            }
        }

        /// <summary>
        /// Leaves every property null until the caller assigns it.
        /// </summary>
        public KHealthReportModel() { }

        /// <summary>
        /// This constructor makes no Read or Close call itself, so positioning and disposing the
        /// reader are left to the caller and to DataReaderEx.SetProperties.
        /// </summary>
        public KHealthReportModel(IDataReader dr)
        {
            // Which properties receive values depends on SetProperties; any property it does not
            // assign keeps its initial null.
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
