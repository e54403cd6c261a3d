// Stands in for the game's servers (ranking, coupons, purchase verification, ad list and ad images):
// an in-process ASP.NET host on 127.0.0.1 that the game reaches through the proxy setting.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class GameServerHost
    {
        static readonly object Gate = new object();
        static WebApplication app;
        static int port;

        /// <summary>False (every purchase answers unpaid) unless a test sets it.</summary>
        public static bool ApprovePurchases { get; set; }

        /// <summary>Starts the server once on a free loopback port and points the HTTP proxy setting at it.</summary>
        public static int Start()
        {
            lock (Gate)
            {
                if (app != null)
                    return port;

                WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
                builder.Logging.ClearProviders();
                builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, 0));
                app = builder.Build();
                app.Run(Routes.Handle);
                app.StartAsync().GetAwaiter().GetResult();
                port = new Uri(app.Urls.First()).Port;

                // The game's own URLs name other hosts; through the proxy their absolute-form requests arrive here.
                WebProxy proxy = new WebProxy("127.0.0.1", port);
                HttpClient.DefaultProxy = proxy;
                WebRequest.DefaultWebProxy = proxy;
                return port;
            }
        }

        /// <summary>Stops the server; the proxy setting still points at the closed port, so requests fail as with a server down.</summary>
        public static void Stop()
        {
            lock (Gate)
            {
                if (app == null)
                    return;
                app.StopAsync().GetAwaiter().GetResult();
                app.DisposeAsync().AsTask().GetAwaiter().GetResult();
                app = null;
            }
        }
    }
}
