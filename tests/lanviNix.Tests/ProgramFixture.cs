using System;
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>
    /// Joins the program's classes as chsMain does: services and Dapper maps, then the database
    /// connection and setup records through pelnodexSetupRead.dll (db/ must be loaded).
    /// </summary>
    public class ProgramFixture
    {
        public ProgramFixture()
        {
            Bootstrapper.Initialize();
            if (!modCommon.DbConLoad2())
                throw new InvalidOperationException("DbConLoad failed: is MariaDB running with db/ loaded?");
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}
