// Stand-in for the shop's POS server: the service on the shop's network that the waiter tablets
// call (PosPadApi, POST /PadApi/{action}) and that answers their search for the shop database.
// It is not a POS: it keeps just enough state for the app's jobs to be checked end to end.
// Usage: dotnet run --project stubs/PosServer -- [port] [shop database connection string]
namespace PosServer;

public static class Program
{
    /// <summary>The port that the demo shop's WebAPIPortKey names (stubs/PosServer/seed.sql).</summary>
    public const int DefaultPort = 17560;

    /// <summary>The shop database that scripts/db.sh makes.</summary>
    public const string DefaultDatabase = "Server=localhost;Port=3306;Database=dallalin;Uid=dallalin;Pwd=dallalin";

    public static async Task Main(string[] args)
    {
        using var server = Server.Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort, args.Length > 1 ? args[1] : DefaultDatabase);
        Console.WriteLine($"POS stand-in for shop {server.Shop.ShopCode} on {server.BaseUrl}; Ctrl+C stops it");
        await server.App.WaitForShutdownAsync();
    }
}
