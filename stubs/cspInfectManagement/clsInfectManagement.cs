// Stand-in for the cspInfectManagement module, loaded by file name: the infection-list conversion (CreateTableUtils.InfectListConv), reported as a line naming the module.
using System;
using System.Reflection;

namespace cspInfectManagement
{
    public class clsInfectManagement
    {
        public void UpdateErrorToDc() => Console.WriteLine(StandIn.Describe(MethodBase.GetCurrentMethod(), new object[0]) + " (stand-in: nothing converted)");
    }
}
