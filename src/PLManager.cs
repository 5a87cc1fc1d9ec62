/*
 * Groups database objects into three sets and hands each object to the base class's Create. Each
 * call passes the object's kind, its name, a number and the static method that issues its create
 * script. CreateAll runs the Bsh set and then the BhLatest set; the BpEqIntf set runs only through
 * its own method. Within a set, calls run in the order written.
 */
namespace lanviNix
{
    public class PLManager : PLManagerBase
    {
        public void CreateAll()
        {
            CreateBsh();
            CreateBhLatest();
        }

        #region Bsh
        public void CreateBsh()
        {
            // 함수(Function)
            Create(PLType.Function, "usf_bsh_latestdata", 2, PLCreateFunctions.UsfBshLatestData);
            Create(PLType.Function, "usf_bsh_conv", 1, PLCreateFunctions.UsfBshConv);
            
        }
        #endregion

        #region BhLatest
        public void CreateBhLatest()
        {
            Create(PLType.Function, "usf_bh_get_auto", 1, BhLatestPLCreator.UsfBhGetAuto);
            Create(PLType.Procedure, "usp_bh_latest_ins_del", 1, BhLatestPLCreator.UspBhLatestInsDel);
            Create(PLType.Trigger, "tra_bh_del_to_bh_latest", 1, BhLatestPLCreator.TraBhDelToBhLatest);
            Create(PLType.Trigger, "tra_bh_ins_to_bh_latest", 1, BhLatestPLCreator.TraBhInsToBhLatest);
            // The number passed through to Create is 2 here and for usf_bsh_latestdata, and 1 for
            // every other object.
            Create(PLType.Trigger, "tra_bh_udt_to_bh_latest", 2, BhLatestPLCreator.TraBhUdtToBhLatest);
        }
        #endregion

        #region BpEqIntf
        public void CreateBpEqIntf()
        {
            Create(PLType.Procedure, "SP_INSERT_BP", 1, PLCreateProcedures.SP_INSERT_BP);
            Create(PLType.Procedure, "SP_INSERT_BSM", 1, PLCreateProcedures.SP_INSERT_BSM);
            // SP_SELECT_NAME is registered as a Function even though its creator lives in
            // PLCreateProcedures; the PLType argument, not the name, decides its kind.
            Create(PLType.Function, "SP_SELECT_NAME", 1, PLCreateProcedures.SP_SELECT_NAME);
        }
        #endregion
    }
}
