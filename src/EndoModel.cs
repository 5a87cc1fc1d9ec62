/*
 * Holds one row of the Endo table as a set of mutable properties and builds these objects from
 * three kinds of source: a single cspModels.Cs2002.Endo, a list of them, or an IDataReader.
 * GetEndoModel copies each member by hand into a fresh instance, and GetEndoModelList applies it
 * to every element in order. MapEndoToEndoModel instead fills an existing instance by reflection,
 * pairing properties by name. Nothing checks or defaults the values beyond the language's own
 * defaults: 0 for the two long fields and null for every string.
 */
using System;
using System.Collections.Generic;

namespace lanviNix     // Class Name :=> [Endo] <= Table Name
{                                                                                      
    // 내시경 테이블                                                                                                 
    public class EndoModel
    {
        #region Fields                                                                                             
        /// <summary>
        /// Auto and Ykauto are the only numeric fields; every other column is kept as a string,
        /// including date and time columns such as Ykymd, Yktime and Canceldate, which nothing in
        /// this class parses or checks.
        /// </summary>
        private long _Auto;
        private long _Ykauto;
        private String _Gubun;
        private String _Chart;
        private String _Yuhyung;
        private String _Ykymd;
        private String _Yktime;
        private String _Suname;
        private String _Jumin;
        private String _Dymd;
        private String _Dtime;
        private String _Jinchal;
        private String _Ykname;
        private String _Sayu;
        private String _Check;
        private String _Weibgu;
        private String _Username;
        private String _Etc1;
        private String _Etc2;
        private String _Canceldate;
        private String _Dcdate;
        private String _Canceluser;
        private String _Dcuser;
        private String _Incert;
        private String _Cancelcert;
        private String _Dccert;
        private String _Etc3;
        private String _Etc4;
        private String _Etc5;
        private String _Etc6;
        private String _Etc7;
        private String _Etc8;
        private String _Etc9;
        private String _Etc10;
        #endregion                         

        #region Properties                 

        /// <summary>
        /// Each property is a plain pass-through to its backing field, so a setter accepts any
        /// value, null and empty strings included, and a getter returns exactly what was last
        /// stored.
        /// </summary>
        public long Auto
        {
            get { return _Auto; }
            set { _Auto = value;}
        }
        public long Ykauto
        {
            get { return _Ykauto; }
            set { _Ykauto = value;}
        }
        public String Gubun
        {
            get { return _Gubun; }
            set { _Gubun = value;}
        }
        public String Chart
        {
            get { return _Chart; }
            set { _Chart = value;}
        }
        public String Yuhyung
        {
            get { return _Yuhyung; }
            set { _Yuhyung = value;}
        }
        public String Ykymd
        {
            get { return _Ykymd; }
            set { _Ykymd = value;}
        }
        public String Yktime
        {
            get { return _Yktime; }
            set { _Yktime = value;}
        }
        public String Suname
        {
            get { return _Suname; }
            set { _Suname = value;}
        }
        public String Jumin
        {
            get { return _Jumin; }
            set { _Jumin = value;}
        }
        public String Dymd
        {
            get { return _Dymd; }
            set { _Dymd = value;}
        }
        public String Dtime
        {
            get { return _Dtime; }
            set { _Dtime = value;}
        }
        public String Jinchal
        {
            get { return _Jinchal; }
            set { _Jinchal = value;}
        }
        public String Ykname
        {
            get { return _Ykname; }
            set { _Ykname = value;}
        }
        public String Sayu
        {
            get { return _Sayu; }
            set { _Sayu = value;}
        }
        public String Check
        {
            get { return _Check; }
            set { _Check = value;}
        }
        public String Weibgu
        {
            get { return _Weibgu; }
            set { _Weibgu = value;}
        }
        public String Username
        {
            get { return _Username; }
            set { _Username = value;}
        }
        public String Etc1
        {
            get { return _Etc1; }
            set { _Etc1 = value;}
        }
        public String Etc2
        {
            get { return _Etc2; }
            set { _Etc2 = value;}
        }
        public String Canceldate
        {
            get { return _Canceldate; }
            set { _Canceldate = value;}
        }
        public String Dcdate
        {
            get { return _Dcdate; }
            set { _Dcdate = value;}
        }
        public String Canceluser
        {
            get { return _Canceluser; }
            set { _Canceluser = value;}
        }
        public String Dcuser
        {
            get { return _Dcuser; }
            set { _Dcuser = value;}
        }
        public String Incert
        {
            get { return _Incert; }
            set { _Incert = value;}
        }
        public String Cancelcert
        {
            get { return _Cancelcert; }
            set { _Cancelcert = value;}
        }
        public String Dccert
        {
            get { return _Dccert; }
            set { _Dccert = value;}
        }
        public String Etc3
        {
            get { return _Etc3; }
            set { _Etc3 = value;}
        }
        public String Etc4
        {
            get { return _Etc4; }
            set { _Etc4 = value;}
        }
        public String Etc5
        {
            get { return _Etc5; }
            set { _Etc5 = value;}
        }
        public String Etc6
        {
            get { return _Etc6; }
            set { _Etc6 = value;}
        }
        public String Etc7
        {
            get { return _Etc7; }
            set { _Etc7 = value;}
        }
        public String Etc8
        {
            get { return _Etc8; }
            set { _Etc8 = value;}
        }
        public String Etc9
        {
            get { return _Etc9; }
            set { _Etc9 = value;}
        }
        public String Etc10
        {
            get { return _Etc10; }
            set { _Etc10 = value;}
        }

        #endregion                         

        #region Constructors               
                                                                      
        /// <summary>
        /// Needed by the object initializer in GetEndoModel and by any code that creates an
        /// instance and sets properties afterwards; it leaves every field at its default.
        /// </summary>
        public EndoModel() {     }

        #endregion

        #region GetPropertiesToModel       

        /// <summary>
        /// Works as a factory: it reads only from endo and never uses the instance it is called on,
        /// so any EndoModel, even an empty one, can serve to call it. All 34 members are copied one
        /// to one, with source names that differ only in case, such as YkAuto to Ykauto and
        /// CancelDate to Canceldate. A null endo throws NullReferenceException at the first member
        /// access.
        /// </summary>
        public EndoModel GetEndoModel(cspModels.Cs2002.Endo endo)
        {
            return new EndoModel()
            {
                Auto = endo.Auto,
                Ykauto = endo.YkAuto,
                Gubun = endo.Gubun,
                Chart = endo.Chart,
                Yuhyung = endo.Yuhyung,
                Ykymd = endo.YkYmd,
                Yktime = endo.YkTime,
                Suname = endo.Suname,
                Jumin = endo.Jumin,
                Dymd = endo.Dymd,
                Dtime = endo.Dtime,
                Jinchal = endo.Jinchal,
                Ykname = endo.YkName,
                Sayu = endo.Sayu,
                Check = endo.Check,
                Weibgu = endo.Weibgu,
                Username = endo.Username,
                Etc1 = endo.Etc1,
                Etc2 = endo.Etc2,
                Canceldate = endo.CancelDate,
                Dcdate = endo.DcDate,
                Canceluser = endo.CancelUser,
                Dcuser = endo.DcUser,
                Incert = endo.Incert,
                Cancelcert = endo.CancelCert,
                Dccert = endo.DcCert,
                Etc3 = endo.Etc3,
                Etc4 = endo.Etc4,
                Etc5 = endo.Etc5,
                Etc6 = endo.Etc6,
                Etc7 = endo.Etc7,
                Etc8 = endo.Etc8,
                Etc9 = endo.Etc9,
                Etc10 = endo.Etc10
            };
        }

        /// <summary>
        /// A null list yields an empty list rather than null, because the ?. operator skips
        /// ForEach; otherwise the result holds one new EndoModel per element in the same order, so
        /// three Endo rows give a three-item list. A null element reaches GetEndoModel and throws
        /// there.
        /// </summary>
        public List<EndoModel> GetEndoModelList(List<cspModels.Cs2002.Endo> endoList)
        {
            var endoArray = new List<EndoModel>();
            endoList?.ForEach(endo => endoArray.Add(GetEndoModel(endo)));                        

            return endoArray;
        }

        /// <summary>
        /// Reflection-based counterpart to GetEndoModel that fills an existing instance instead of
        /// creating one. The method only sets properties on endoModel and never assigns the
        /// parameter itself.
        /// </summary>
        void MapEndoToEndoModel(cspModels.Cs2002.Endo endo, ref EndoModel endoModel)
        {
            #region Mapping                                                                                                

            // Only public instance properties of Endo are walked here; fields or non-public
            // members of Endo are never copied by this path.
            var propertyInfosEndo_With_PropertyInfosEndoModel = typeof(cspModels.Cs2002.Endo).GetProperties();

            for(var index=0;index< propertyInfosEndo_With_PropertyInfosEndoModel.Length; index++)
            {
                var propertyInfosEndo_Item = propertyInfosEndo_With_PropertyInfosEndoModel[index];
                // GetProperty(string) is case-sensitive, so names must match exactly: Gubun finds
                // Gubun, but a source property named YkAuto would find no Ykauto and be skipped.
                var propertyInfosEndoModel_Item = typeof(EndoModel).GetProperty(propertyInfosEndo_Item.Name);
                
                // Endo properties with no same-named EndoModel property are passed over without
                // any error or report.
                if(propertyInfosEndoModel_Item != null)
                {
                    // Read-only targets are skipped; a writable target whose type cannot accept
                    // the source value makes SetValue throw ArgumentException.
                    if (propertyInfosEndoModel_Item.CanWrite == true)
                    {
                        propertyInfosEndoModel_Item.SetValue(endoModel, propertyInfosEndo_Item.GetValue(endo));
                    }                    
                }                                
            }

            #endregion                                                                                           
        }
        #endregion                         

        #region DataBaseAccess             
                                            
        /// <summary>
        /// Builds an instance from dr by handing this and the reader to DataReaderEx.SetProperties;
        /// the constructor sets no field itself, so any property that call leaves alone keeps its
        /// default, 0 for Auto and Ykauto and null for the strings.
        /// </summary>
        public EndoModel(System.Data.IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this,  dr);
        }

        #endregion
    }
}
