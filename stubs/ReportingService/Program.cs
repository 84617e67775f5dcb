// Stand-in for the reporting service that Dradatix.Core's List, Lodge, PreFill and PreLodge clients
// call. Start: dotnet run --project stubs/ReportingService [-- --urls http://127.0.0.1:8088]
namespace ReportingService
{
  public static class Program
  {
    public static void Main(string[] args)
    {
      ReportingServiceHost.Build(args).Run();
    }
  }
}
