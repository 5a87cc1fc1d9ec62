// Stand-in for the cspHistoryConv program, loaded by file name: the order-history update after orders are deleted (Jinryo OrderDelete), reported as a line naming what it was given.
using System;
using System.Reflection;

namespace cspHistoryConv
{
    public class clsHistoryConv
    {
        // Called with every argument by name; Yuhyung comes back as given.
        public void HistoryAdd(string Saup, string Weibgu, string Symd, string Eymd, string Chart, ref string Yuhyung, string Jinchal, bool Hanbang)
            => Console.WriteLine(StandIn.Describe(MethodBase.GetCurrentMethod(), new object[] { Saup, Weibgu, Symd, Eymd, Chart, Yuhyung, Jinchal, Hanbang }) + Environment.NewLine + "(stand-in: no history written)");
    }

    internal static class Program
    {
        static void Main(string[] args) => Console.WriteLine("cspHistoryConv (stand-in): " + string.Join(" ", args));
    }
}
