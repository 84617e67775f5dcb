// Stand-in for the vendor's own web services that Nominal calls. Start:
//   dotnet run --project stubs/VendorServices [-- --urls http://127.0.0.1:8089]
//     [--version 2.0.0.0 --notes "what is new" --file path/to/Nominal-Installer.msi|nominal.patch]
namespace VendorServices
{
  public static class Program
  {
    public static void Main(string[] args)
    {
      VendorServicesHost.Build(args).Run();
    }
  }
}
