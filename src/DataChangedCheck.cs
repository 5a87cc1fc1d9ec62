/*
 * Detects whether the datachanged row for one key pair has been rewritten since this object last
 * looked. The constructor and Save record that row's stored date as a baseline. Each IsChanged
 * read compares a fresh read against the baseline and counts mismatches until the next Save resets
 * both.
 */
using System;

namespace lanviNix
{
    /// <summary>
    /// 데이터 변경시 체크용(오더.오더내용.코멘트처방전.코멘트오더내용)
    /// </summary>
    public class DataChangedCheck
    {
        private readonly DataChangedKey _key;
        private readonly DataChangedDTO _dto;
        private DateTime _dateTime;
        private int _checkedCount;

        /// <summary>
        /// DB에 저장된 수정 일시
        /// </summary>
        /// <returns></returns>
        private DateTime GetDateTime()
        {
            var model = DataChangedData.GetModel(_key, Key2);
            if (model != null)
            {
                return model.Date;
            }
            // No row gives DateTime.MinValue, so a row that is still absent later counts as
            // unchanged.
            return DateTime.MinValue;
        }

        /// <summary>
        /// With Auto 15, Chart "C1" and Ymd "X", the key is "15|C1|X".
        /// </summary>
        private string Key2 => $"{this._dto.Auto}|{this._dto.Chart}|{this._dto.Ymd}";

        private void Init()
        {
            _dateTime = GetDateTime();
            _checkedCount = 0;
        }

        public DataChangedCheck(DataChangedKey key, DataChangedDTO dto)
        {
            _key = key;
            _dto = dto;
            Init();
        }

        /// <summary>
        /// 체크한 횟수
        /// </summary>
        public int CheckedCount
        {
            get => _checkedCount;
        }

        /// <summary>
        /// 변경됐는지 체크(HIS에서 변경이 발생한적 있는지)
        /// </summary>
        /// <returns></returns>
        public bool IsChanged
        {
            get
            {
                var dtDate = GetDateTime();
                var result = DateTime.Compare(_dateTime, dtDate) != 0;
                if (result)
                {
                    // The baseline is not moved here, so every later read keeps returning true and
                    // adding one until Save runs.
                    _checkedCount++;
                }
                return result;
            }
        }

        /// <summary>
        /// 수정일자 저장
        /// </summary>
        public long Save()
        {
            var result = DataChangedData.Save(_key, Key2);
            Init();
            return result;
        }
    }
}
