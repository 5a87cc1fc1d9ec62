/*
 * Holds one datachanged row, with its Key and Date properties filled from the reader's current row
 * by DataReaderEx.SetProperties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class DataChangedModel
    {
        private string _Key;
        private DateTime _Date;

        public string Key { get => _Key; set => _Key = value; }
        public DateTime Date { get => _Date; set => _Date = value; }

        /// <summary>
        /// Row 객체를 이용하여 초기화
        /// </summary>
        /// <param name="dr"></param>
        public DataChangedModel(IDataReader dr)
        {
            // The reader must already sit on a row, as GetList ensures by calling Read first.
            DataReaderEx.SetProperties(this, dr);
        }
    }
}
