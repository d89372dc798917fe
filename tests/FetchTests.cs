using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SimplePlanner.Logic;
using Xunit;

namespace SimplePlanner.Tests
{
    public class FetchTests
    {
        [Fact]
        public void FetchSavesEachProgrammePageAndProcessWritesTheSharedCourseOnce()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener server = ScheduleServer.Program.Start(port);
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                PlannerService.GetPlannerWebpages(folder);
                PlannerService.ProcessScheduleWebpages(folder);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Stop();
            }

            // Directory.GetFiles gives no set order, so names are sorted before comparing.
            Assert.Equal(new[] { "Computer Engineering Year 1.html", "Computer Science Year 1.html", "Mechanical Engineering Year 2.html" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(new[] { "31011 2", "0 1 8 30 10 20", "2 3 10 30 11 20", "31012 1", "1 4 14 30 16 20" },
                File.ReadAllLines(Path.Combine(folder, "db", "SC2003.subject")));
        }
    }
}
