// Stand-in for the back-end services (category, commodity, CMS, gateway/log, picture) and the OSS storage:
// starts the StubServer on the prefix given and runs until stopped.
// Usage: BackendStub.exe [prefix] [clientId=secret ...]
using System;
using System.Linq;
using System.Threading;

namespace BackendStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            var secrets = args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
            if (secrets.Count == 0)
            {
                secrets["category-client"] = "category-secret";
                secrets["commodity-client"] = "commodity-secret";
                secrets["gateway-client"] = "gateway-secret";
            }
            using (var server = new StubServer(prefix, secrets))
            {
                server.Start();
                Console.WriteLine("BackendStub listening on " + prefix + " for " + string.Join(", ", secrets.Keys));
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
