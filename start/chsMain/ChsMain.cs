// IRef.ChsMain: this program's own jobs that the library reaches through modCommon.Ref.
using cspRefInterface;
using lanviNix;

namespace chsMain
{
    public class ChsMain : IChsMain
    {
        /// <summary>Creates the program's tables (CreateTableUtils.AddTableCreateGumjin comes here).</summary>
        public void CreateAllTables() => CreateTableUtils.AddTableCreateMain();
    }
}
