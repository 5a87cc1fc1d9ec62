// Stand-in for the ClickSocketDaemon program: DapperMapper.Initialize loads it from the program's folder to scan its model types (it has none); run on its own it only says what it is.
namespace ClickSocketDaemon
{
    internal static class Program
    {
        static void Main(string[] args) => System.Console.WriteLine("ClickSocketDaemon (stand-in): no socket daemon here. " + string.Join(" ", args));
    }
}
