// Stand-in for the university's class-schedule server, which cannot be reached from here.
// It answers the two pages the planner asks for, rendered from schedule.txt:
//   GET  .../aus_schedule.main            the programme selection page
//   POST .../AUS_SCHEDULE.main_display1   the schedule page of the posted r_course_yr
// Start it with its port, then point the program at it through the web proxy setting:
// http_proxy=http://127.0.0.1:PORT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace ScheduleServer
{
    public static class Program
    {
        class Course
        {
            public string code, au, title;
            public string[] programmes;
            public List<KeyValuePair<string, List<string[]>>> indexes = new List<KeyValuePair<string, List<string[]>>>();
        }

        static List<KeyValuePair<string, string>> programmes = new List<KeyValuePair<string, string>>();
        static List<Course> courses = new List<Course>();

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Schedule server stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Loads schedule.txt and answers requests on a background thread until the listener is
        /// stopped. Mono answers proxied requests only under a wildcard host prefix.
        /// </summary>
        public static HttpListener Start(int port)
        {
            load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schedule.txt"));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();

            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { answer(listener.GetContext()); }
                    catch (Exception) when (!listener.IsListening) { }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void load(string path)
        {
            programmes.Clear();
            courses.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split(' ');
                if (f[0] == "programme")
                    programmes.Add(new KeyValuePair<string, string>(f[1], string.Join(" ", f.Skip(2))));
                else if (f[0] == "course")
                    courses.Add(new Course() { code = f[1], au = f[2], programmes = f[3].Split(','), title = string.Join(" ", f.Skip(4)) });
                else if (f[0] == "index")
                    courses.Last().indexes.Add(new KeyValuePair<string, List<string[]>>(f[1], new List<string[]>()));
                else if (f[0] == "period")
                    courses.Last().indexes.Last().Value.Add(f.Skip(1).Concat(new[] { "" }).Take(6).ToArray());
            }
        }

        static void answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string html = null;
            int status = 200;

            if (request.HttpMethod == "GET" && path.EndsWith("/aus_schedule.main", StringComparison.OrdinalIgnoreCase))
                html = selectionPage();
            else if (request.HttpMethod == "POST" && path.EndsWith("/AUS_SCHEDULE.main_display1", StringComparison.OrdinalIgnoreCase))
            {
                string type = (request.ContentType ?? "").Split(';')[0].Trim();
                if (type.Equals("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                {
                    string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    html = schedulePage(HttpUtility.ParseQueryString(body)["r_course_yr"]);
                }
                else
                    status = 400;
            }
            else
                status = 404;

            byte[] data = Encoding.UTF8.GetBytes(html ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        static string selectionPage()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<HTML><BODY>\n<FORM METHOD=\"POST\" ACTION=\"AUS_SCHEDULE.main_display1\">\n");
            sb.Append("<SELECT NAME=\"r_course_yr\">\n<OPTION VALUE=none>---Select an Option---\n");
            foreach (KeyValuePair<string, string> programme in programmes)
                sb.Append("<OPTION VALUE=" + programme.Key + ">" + programme.Value + "\n");
            sb.Append("</SELECT>\n</FORM>\n</BODY></HTML>\n");
            return sb.ToString();
        }

        /// <summary>
        /// One table per course: its title line, then each index on one line, a row per period
        /// (type, group, day, time, venue, remark), the index code in the first row only.
        /// </summary>
        static string schedulePage(string programme)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<HTML><BODY>\n");
            foreach (Course course in courses.Where(c => c.programmes.Contains(programme)))
            {
                sb.Append("<TABLE>\n<TR><TD>Title: " + course.code + " - " + course.title + " (" + course.au + " AU)");
                sb.Append("<br><A CLASS=\"normaltextblackbold\" HREF=\"#top\">Top</A></TD></TR>\n");
                foreach (KeyValuePair<string, List<string[]>> index in course.indexes)
                {
                    string first = "<A HREF=\"#_" + index.Key + "\" > " + index.Key + " </A>";
                    foreach (string[] period in index.Value)
                    {
                        sb.Append("<TR><TD>" + first + "</TD><TD>" + string.Join("</TD><TD>", period) + "</TD></TR>");
                        first = "";
                    }
                    sb.Append("\n");
                }
                sb.Append("</TABLE>\n");
            }
            sb.Append("</BODY></HTML>\n");
            return sb.ToString();
        }
    }
}
