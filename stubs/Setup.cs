// Stand-in for the installer the program downloads: says that it started.
class Setup
{
    static void Main()
    {
        System.Console.WriteLine("Setup.exe started");
    }
}
