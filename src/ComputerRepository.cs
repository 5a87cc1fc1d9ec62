namespace lanviNix
{
    public class ComputerRepository
    {
        public ComputerRepository()
        {
        }

        /// <summary>
        /// 메시지 알림 제외 여부 확인 (SQL 직접 실행)
        /// </summary>
        /// <returns></returns>
        public static bool NotMessagesComputer()
        {
            string machineName = System.Environment.MachineName;
            // The machine name is inserted without escaping. Only machines flagged '1' in
            // computer_excludingmessages return true.
            string sql = $"SELECT 1 FROM computer WHERE computer_name = '{machineName}' AND computer_excludingmessages = '1'";
            // When no row matches, the first-or-default query yields false.
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, null, "cs2002");
        }
    }
}
