using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;
using AccountingProject;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using VendorServices;
using Xunit;

// The tests share the program's one open company file (globalvars.connection).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nominal.Tests
{
    /// <summary>
    /// Nominal online through Replicate, as WinLoginRegisterWeb and WinSynchronise call it, against
    /// the vendor services stand-in that the OnlineApiUrl setting points at.
    /// </summary>
    public class OnlineCopyTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "nominal-online-" + Guid.NewGuid().ToString("N") + ".cdf");
        readonly WebApplication service = VendorServicesHost.Build(new[] { "--urls", "http://127.0.0.1:0" });

        // Replicate names WPF's Dispatcher (WindowsBase), which Linux lacks: a Dispatcher whose Invoke
        // runs the work on the calling thread stands in for it here.
        static OnlineCopyTests()
        {
            PersistedAssemblyBuilder ab = new PersistedAssemblyBuilder(new AssemblyName("WindowsBase") { Version = new Version(10, 0, 0, 0) }, typeof(object).Assembly);
            TypeBuilder tb = ab.DefineDynamicModule("WindowsBase").DefineType("System.Windows.Threading.Dispatcher", TypeAttributes.Public);
            ILGenerator il = tb.DefineMethod("Invoke", MethodAttributes.Public, typeof(void), new[] { typeof(Action) }).GetILGenerator();
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Callvirt, typeof(Action).GetMethod("Invoke"));
            il.Emit(OpCodes.Ret);
            tb.CreateType();
            MemoryStream image = new MemoryStream();
            ab.Save(image);
            Assembly windowsBase = null;
            AssemblyLoadContext.Default.Resolving += (context, name) =>
                name.Name != "WindowsBase" ? null : windowsBase ??= new AssemblyLoadContext("WindowsBase").LoadFromStream(new MemoryStream(image.ToArray()));
        }

        // Made as the windows make it, with no dispatcher (the test compiles without WindowsBase).
        static Replicate online(string username, string password, string filename)
        {
            return (Replicate)Activator.CreateInstance(typeof(Replicate), username, password, filename, null);
        }

        public void Dispose()
        {
            service.StopAsync().GetAwaiter().GetResult();
            if (globalvars.connection != null) DbAccess.CloseDatabase();
            globalvars.connection = null;
            if (File.Exists(file)) File.Delete(file);
        }

        [Fact]
        public void SignUpUploadAndSynchronise()
        {
            service.StartAsync().GetAwaiter().GetResult();
            Main.Default.OnlineApiUrl = service.Urls.First() + "/api/";
            Assert.True(DbAccess.CreateDabasefile(file));
            DbAccess.CreateTablesAndData();
            string cdf = Path.GetFileName(file);

            dynamic signup = online("signup_user", "REGISTRATION_PASSWORD_PLACEHOLDER", "").ExecuteAPICall("GET", "registeration/?business=Shop&login=alice&password=secret1&abn=53004085616&", null);
            Assert.Contains("success", signup.ToString());

            Replicate rep = online("alice", "secret1", cdf);
            rep.ReplicateTerms();
            Assert.Equal("[[\"" + cdf + "\",3]]", rep.ExecuteAPICall("GET", "files/", null).ToString(Formatting.None));

            // A card logged as made here is sent on synchronising and the log emptied; nothing changed online.
            CommonFunctions.AddSyncRecord("card", "create", 1, "{\"CA_ID\":1,\"CA_NAME\":\"Walk-in\"}");
            rep.ProcessSynchronisation();
            Assert.Equal(0L, new FbCommand("select count(*) from as_synchronise", globalvars.connection).ExecuteScalar());
            Assert.Equal("[[\"" + cdf + "\",4]]", rep.ExecuteAPICall("GET", "files/", null).ToString(Formatting.None));
            Assert.Equal("Wrong credentials", online("alice", "wrong", cdf).ExecuteAPICall("GET", "files/", null));
        }
    }
}
