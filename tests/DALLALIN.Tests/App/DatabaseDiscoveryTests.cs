using System.Diagnostics;
using DALLALIN.POS.EMenu.Client.Data;
using PosServer;

namespace DALLALIN.Tests.App;

// J2 connect to the shop database
public class DatabaseDiscoveryTests
{
    private const string InsideVariable = "DALLALIN_TEST_NETNS";

    /// <summary>The shop database through its unix socket, which reaches it from any network namespace.</summary>
    private const string SocketDatabase = "Server=/run/mysqld/mysqld.sock;Protocol=Unix;Database=dallalin;Uid=dallalin;Pwd=dallalin";

    [Fact]
    public async Task J2_SavedConnectionOrDiscoveredAndSaved()
    {
        if (Environment.GetEnvironmentVariable(InsideVariable) != "1")
        {
            // The discovery broadcast must stay on this machine: the test runs again in a network
            // namespace of its own, on a 10.77.0.0/24 link, with the stand-in's answer beside it.
            var start = new ProcessStartInfo("unshare", ["--net", "sh", "-c",
                "ip link add v0 type veth peer name v1 && ip addr add 10.77.0.2/24 brd + dev v0 && ip link set lo up && ip link set v1 up && ip link set v0 up && " +
                $"exec dotnet test \"$0\" --filter FullyQualifiedName~{nameof(J2_SavedConnectionOrDiscoveredAndSaved)}", typeof(DatabaseDiscoveryTests).Assembly.Location])
            { RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment[InsideVariable] = "1";
            using var run = Process.Start(start)!;
            var output = run.StandardOutput.ReadToEndAsync();
            var errors = await run.StandardError.ReadToEndAsync();
            await run.WaitForExitAsync();
            Assert.True(run.ExitCode == 0, await output + errors);
            return;
        }
        TestPlatform.Init();
        using var server = Server.Start(Program.DefaultPort, SocketDatabase);
        await DbConnectHelper.SaveSettingConnectionString(SocketDatabase);
        Assert.True(await DbConnectHelper.CheckDBConnection());

        await DbConnectHelper.SaveSettingConnectionString(Program.DefaultDatabase);
        Assert.True(await DbConnectHelper.CheckDBConnection());
        Assert.Equal(SocketDatabase, await DbConnectHelper.GetSettingConnectionString());
    }
}
