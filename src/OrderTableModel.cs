/*
 * Carries one order record as a flat set of mutable properties, each a plain get and set over its
 * own private backing field with no checks, conversion or change notification. An instance is
 * either built empty and filled through the setters, or built from an IDataReader, in which case
 * filling the properties is left to DataReaderEx.SetProperties. Apart from Id, which is a long,
 * every value is held as a string, including the birth, admit, effective and approval dates, so no
 * format or range is enforced here and an unset value reads back as null.
 */
using System;
using ConvenientLib.Common.Sqls;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// Holds no logic beyond storage, and neither Equals nor GetHashCode is overridden, so two
    /// instances with the same values still compare as different objects; deduplicating orders
    /// needs an explicit comparison on chosen properties such as Id or AccessionNumber.
    /// </summary>
    public class OrderTableModel
    {
        /// <summary>
        /// Stays 0 until set, so by Id alone a model built with the parameterless constructor
        /// cannot be told apart from one whose record really has Id 0.
        /// </summary>
        private long _Id;
        /// <summary>
        /// Declared with the String alias while the rest use string; both name System.String, so
        /// the type is the same.
        /// </summary>
        private String _Pid;
        private string _Name;
        private string _NameAlias;
        private string _AccessionNumber;
        /// <summary>
        /// Held as text rather than DateTime, so any format the caller or the reader supplies is
        /// stored as is and must be parsed by whoever needs a date.
        /// </summary>
        private string _BirthDate;
        private string _Sex;
        private string _PatientClass;
        private string _AttendingDoctorId;
        private string _AttendingDoctorName;
        private string _RefferringDoctorId;
        private string _RefferringDoctorName;
        private string _AmbulatoryStatus;
        private string _VipIndicator;
        /// <summary>
        /// Like the other date and time fields after it, kept as a string with no parsing;
        /// ApproveTime and ApproveDate are separate strings, so joining them into one moment is
        /// left to the caller.
        /// </summary>
        private string _AdmitDate;
        private string _Status;
        private string _EffectiveDate;
        private string _RelevantClinicalInfo;
        private string _Procedure;
        private string _ProcedureName;
        private string _ProcedureEnglishName;
        private string _Modality;
        private string _Report;
        private string _AssignedPatientLocation;
        private string _EnteringOganization;
        private string _ApproveTime;
        private string _Approver;
        private string _ApproveDate;

        /// <summary>
        /// Every property from here down follows the same pattern: the setter stores the given
        /// value directly, so null, empty or out-of-range values are accepted and read back
        /// unchanged.
        /// </summary>
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public string Pid
        {
            get
            {
                return _Pid;
            }
            set
            {
                _Pid = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string NameAlias
        {
            get
            {
                return _NameAlias;
            }
            set
            {
                _NameAlias = value;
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

        public string BirthDate
        {
            get
            {
                return _BirthDate;
            }
            set
            {
                _BirthDate = value;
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

        public string PatientClass
        {
            get
            {
                return _PatientClass;
            }
            set
            {
                _PatientClass = value;
            }
        }

        public string AttendingDoctorId
        {
            get
            {
                return _AttendingDoctorId;
            }
            set
            {
                _AttendingDoctorId = value;
            }
        }

        public string AttendingDoctorName
        {
            get
            {
                return _AttendingDoctorName;
            }
            set
            {
                _AttendingDoctorName = value;
            }
        }

        public string RefferringDoctorId
        {
            get
            {
                return _RefferringDoctorId;
            }
            set
            {
                _RefferringDoctorId = value;
            }
        }

        public string RefferringDoctorName
        {
            get
            {
                return _RefferringDoctorName;
            }
            set
            {
                _RefferringDoctorName = value;
            }
        }

        public string AmbulatoryStatus
        {
            get
            {
                return _AmbulatoryStatus;
            }
            set
            {
                _AmbulatoryStatus = value;
            }
        }

        public string VipIndicator
        {
            get
            {
                return _VipIndicator;
            }
            set
            {
                _VipIndicator = value;
            }
        }

        public string AdmitDate
        {
            get
            {
                return _AdmitDate;
            }
            set
            {
                _AdmitDate = value;
            }
        }

        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        public string EffectiveDate
        {
            get
            {
                return _EffectiveDate;
            }
            set
            {
                _EffectiveDate = value;
            }
        }

        public string RelevantClinicalInfo
        {
            get
            {
                return _RelevantClinicalInfo;
            }
            set
            {
                _RelevantClinicalInfo = value;
            }
        }

        public string Procedure
        {
            get
            {
                return _Procedure;
            }
            set
            {
                _Procedure = value;
            }
        }

        public string ProcedureName
        {
            get
            {
                return _ProcedureName;
            }
            set
            {
                _ProcedureName = value;
            }
        }

        public string ProcedureEnglishName
        {
            get
            {
                return _ProcedureEnglishName;
            }
            set
            {
                _ProcedureEnglishName = value;
            }
        }

        public string Modality
        {
            get
            {
                return _Modality;
            }
            set
            {
                _Modality = value;
            }
        }

        public string Report
        {
            get
            {
                return _Report;
            }
            set
            {
                _Report = value;
            }
        }

        public string AssignedPatientLocation
        {
            get
            {
                return _AssignedPatientLocation;
            }
            set
            {
                _AssignedPatientLocation = value;
            }
        }

        public string EnteringOganization
        {
            get
            {
                return _EnteringOganization;
            }
            set
            {
                _EnteringOganization = value;
            }
        }

        public string ApproveTime
        {
            get
            {
                return _ApproveTime;
            }
            set
            {
                _ApproveTime = value;
            }
        }

        public string Approver
        {
            get
            {
                return _Approver;
            }
            set
            {
                _Approver = value;
            }
        }

        public string ApproveDate
        {
            get
            {
                return _ApproveDate;
            }
            set
            {
                _ApproveDate = value;
            }
        }

        /// <summary>
        /// Leaves every string property null and Id at 0; callers fill the instance through the
        /// setters or an object initializer.
        /// </summary>
        public OrderTableModel()
        {

        }

        /// <summary>
        /// Passes this instance, typed as OrderTableModel, and the reader to
        /// DataReaderEx.SetProperties; nothing here checks the reader for null or calls Read on it,
        /// so the caller must hand over a reader already in the state that method needs.
        /// </summary>
        public OrderTableModel(IDataReader dr)
        {
            // The third argument is the char '\0'; the PatientGroupModel constructor calls the
            // same method with only the instance and the reader.
            DataReaderEx.SetProperties<OrderTableModel>(this, dr, '\0');
        }
    }
}
