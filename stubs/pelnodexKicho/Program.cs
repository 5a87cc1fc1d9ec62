// Stand-in for the pelnodexKicho program, loaded by file name (modCommon.KiChoSeek creates its exported types by index); its screens are the clsKicho methods.
namespace pelnodexKicho
{
    internal static class Program
    {
        static void Main(string[] args) => System.Console.WriteLine("pelnodexKicho (stand-in): " + string.Join(" ", args));
    }
}
