/*
 * Downloads course schedule pages and turns them into plain-text timetable files, one per subject.
 * GetPlannerWebpages fetches the selection page and reads the major options from its r_course_yr
 * select. It posts the schedule form once per major and saves each reply as an .html file in a
 * Webpages folder. ProcessScheduleWebpages later reads each file in that folder and uses regexes
 * from Resources to split it into subjects, indexes and periods. It builds Subject, Index and
 * Period entities from these pieces and appends them to db\<subject name>.subject. Processing
 * finds nothing to read until pages have been collected; both steps default to Webpages under the
 * current directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using System.Web;
using SimplePlanner.Entity;

namespace SimplePlanner.Logic
{
    using SimplePlanner.Properties;
    public class PlannerService
    {
        /// <summary>
        /// Read from resources once, when the type is first used.
        /// </summary>
        static string USER_AGENT = Resources.USER_AGENT;
        static string TEXT_HTML_UTF8 = Resources.TEXT_HTML_UTF8;
        static string URL_ENCODED = Resources.URL_ENCODED;
        static string scheduleSelectUriString = Resources.scheduleSelectUriString;
        static string scheduleUriString = Resources.scheduleUriString;

        /// <summary>
        /// Built during type initialization, so a malformed URI string in resources makes the first
        /// use of the class throw.
        /// </summary>
        static Uri scheduleSelectUri = new Uri(scheduleSelectUriString);
        static Uri scheduleUri = new Uri(scheduleUriString);

        /// <summary>
        /// Singleline lets '.' match newlines, so one match can span several HTML lines; IgnoreCase
        /// tolerates upper- or lower-case tags.
        /// </summary>
        static RegexOptions regexOptions = RegexOptions.Singleline | RegexOptions.IgnoreCase;

        /// <summary>
        /// Only parses pages already on disk; it does not download them first.
        /// </summary>
        public static void FetchNTUData()
        {
            ProcessScheduleWebpages();
        }

        #region Schedule Webpage Processing - NTU

        public static void ProcessScheduleWebpages(string path = "")
        {
            if (path.Equals(""))
                path = Directory.GetCurrentDirectory() + @"\Webpages";

            // Creates the folder if it is missing, so GetFiles does not throw on a first run with
            // no Webpages folder.
            Directory.CreateDirectory(path);
            // Trailing backslash so that appending "db\" gives a subfolder rather than a sibling
            // name.
            path += @"\";

            // Top-level files only, so .subject files written under db\ are not read back as
            // pages.
            string[] files = Directory.GetFiles(path);

            String savepath = path + @"db\";

            // Every page writes into the same db folder, so subjects with the same name from
            // different pages end up in one file.
            foreach (string file in files)
                ProcessSchduleWebpageFile( file, savepath );
        }

        public static void ProcessSchduleWebpageFile(string filepath, string savepath)
        {
            Directory.CreateDirectory(savepath);
            string majorcode = getFileName(filepath);
            string schoolmajor = File.ReadAllText(filepath);
            string[] subjects = getSubjectsHtmlFromHtml(schoolmajor);

            foreach ( string subject in subjects )
            {
                Subject subjectEntity = createSubjectFromHtml( subject );
                // The subject name taken from the HTML becomes the file name.
                string outputPath = savepath + subjectEntity.name + ".subject";

                // Resolves the full path and skips any subject whose name would place the file
                // outside savepath, for example a name containing "..".
                if (!isPathInsideFolder(outputPath, savepath))
                    continue;

                outputSubject(subjectEntity, outputPath);
            }
        }

        static Subject createSubjectFromHtml(string subjectHtml)
        {
            Subject subject = new Subject();
            subject.name = getSubjectNameFromHtml( subjectHtml );

            string[] indexes = GetIndexesHtmlFromSubjectHtml(subjectHtml);

            foreach (string index in indexes)
            {
                Index indexobj = createIndexFromHtml( index );
                subject.addIndex(indexobj);
            }

            return subject;
        }

        /// <summary>
        /// Builds one Index from its code and every period fragment found inside its HTML.
        /// </summary>
        static Index createIndexFromHtml(string indexHtml)
        {
            Index index = new Index();
            index.code = getIndexCodeFromHtml(indexHtml);

            string[] periods = GetPeriodsHtmlFromIndexHtml(indexHtml);

            foreach (string period in periods)
            {
                Period p = createPeriodFromHtml( period );
                index.addPeriod(p);
            }

            return index;
        }

        /// <summary>
        /// On no match every group is empty, and the parsing below then throws: day2int indexes
        /// into an empty string and str2time calls Substring on it.
        /// </summary>
        static Period createPeriodFromHtml(string periodHtml)
        {
            Regex regex = new Regex(Resources.RegexGetPeriodFromHtml, regexOptions);
            Match match = regex.Match(periodHtml);

            Period p = new Period() {
                day = day2int(match.Groups["day"].Value),
                startTime = str2time(match.Groups["start"].Value),
                endTime = str2time(match.Groups["end"].Value),
                week = str2week(match.Groups["week"].Value),
            };

            return p;
        }

        /// <summary>
        /// Expects "HHMM": "0830" gives hour 8, minute 30. Non-digits throw FormatException and
        /// strings shorter than two characters throw.
        /// </summary>
        static DayTime str2time(string str)
        {
            int hour = Convert.ToInt32(str.Substring(0, 2));
            int minute = Convert.ToInt32(str.Substring(2));

            return new DayTime(hour, minute);
        }

        /// <summary>
        /// Case-sensitive day lookup by leading letters: M=1, TU=2, any other T=4, W=3, F=5, SA=6.
        /// Anything else gives 0, including S followed by another letter. A one-character "T" or
        /// "S" throws on str[1].
        /// </summary>
        static int day2int(string str)
        {
            if (str[0] == 'M') return 1;

            if (str[0] == 'T')
                if (str[1] == 'U') return 2;
                else return 4;

            if (str[0] == 'W') return 3;
            if (str[0] == 'F') return 5;
            if (str[0] == 'S')
                if (str[1] == 'A') return 6;

            return 0;
        }

        /// <summary>
        /// Only the exact prefixes "Wk1," and "Wk2," are recognised; any other text, including an
        /// empty string, gives 0.
        /// </summary>
        static int str2week(string str)
        {
            if (str.StartsWith("Wk1,"))
                return 1;

            if (str.StartsWith("Wk2,"))
                return 2;

            return 0;
        }

        //  <A HREF="#_31011" > 31011 </A>
        static string getIndexCodeFromHtml(string indexHtml)
        {
            // Returns an empty string when the pattern does not match.
            Regex regex = new Regex(Resources.RegexGetIndexCodeFromHtml, regexOptions);
            return regex.Match(indexHtml).Groups["index"].Value;
        }

        //Title: <space>SC2003 - FUNDAMENTALS OF DATA STRUCTURES AND ALGORITHMS (5.0 AU)<br><A CLASS="normaltextblackbold"
        static string getSubjectNameFromHtml(string subjectHtml)
        {
            Regex regex = new Regex(Resources.RegexGetSubjectNameFromHtml, regexOptions);
            Match match = regex.Match(subjectHtml);

            return match.Groups["name"].Value;
        }

        /// <summary>
        /// Each whole match is one period fragment, kept in document order.
        /// </summary>
        static string[] GetPeriodsHtmlFromIndexHtml(string indexHtml)
        {
            List<string> list = new List<string>();

            Regex regex = new Regex(Resources.RegexGetPeriodsHtmlFromIndexHtml, regexOptions); 
            MatchCollection matches = regex.Matches(indexHtml);

            foreach (Match match in matches)
                list.Add(match.Value);

            return list.ToArray();
        }

        static string[] GetIndexesHtmlFromSubjectHtml(string subjectHtml)
        {
            List<string> list = new List<string>();

            // Uses Multiline, not Singleline, unlike the other patterns: here '.' stops at line
            // ends and ^ and $ anchor at each line.
            Regex regex = new Regex(Resources.RegexGetIndexesHtmlFromSubjectHtml,
                RegexOptions.IgnoreCase | RegexOptions.Multiline);

            MatchCollection matches = regex.Matches(subjectHtml);

            foreach (Match match in matches)
                list.Add(match.Value);

            return list.ToArray();
        }

        static string[] getSubjectsHtmlFromHtml(string html)
        {  
            List<string> list = new List<string>();

            Regex regex = new Regex(Resources.RegexGetSubjectsHtmlFromHtml, regexOptions);
            MatchCollection matches = regex.Matches(html);

            foreach (Match match in matches)
                list.Add(match.Value);

            return list.ToArray();
        }

        /// <summary>
        /// Drops the last extension: "ABC 1.html" gives "ABC 1". A name with no dot makes
        /// LastIndexOf return -1, and Substring then throws.
        /// </summary>
        static string getFileName(string path)
        {
            FileInfo f = new FileInfo( path );

            return f.Name.Substring(0, f.Name.LastIndexOf('.'));
        }

        /// <summary>
        /// Appends to any existing file and first reads its whole text so that index codes already
        /// written are not written again.
        /// </summary>
        static void outputSubject( Subject sub, string outputPath )
        {
            string str = "";
            if (File.Exists(outputPath))
            {
                StreamReader reader = new StreamReader(outputPath);
                str = reader.ReadToEnd();
                reader.Close();
            }
            StreamWriter f = new StreamWriter(outputPath, true);
            foreach (Index index in sub.indexes)
            {
                // Plain substring test over the whole file text, so a code that appears anywhere
                // in it, even inside a period line or a longer code, counts as present. Codes
                // written during this call are not in str, so a repeated code within one subject
                // is written twice.
                if (str.IndexOf(index.code) != -1)
                {
                    continue;
                }
                // Record layout: "code periodCount", then one line per period as "week day
                // startHour startMinute endHour endMinute", e.g. "1 3 9 30 11 20".
                f.WriteLine(index.code + " " + index.periods.Count);
                foreach (Period period in index.periods)
                {
                    f.WriteLine(period.week + " " + period.day + " " + period.startTime.hour
                        + " " + period.startTime.minute + " " + period.endTime.hour + " " + period.endTime.minute);
                }
            }
            f.Close();
        }
        #endregion

        #region Schedule Webpage Collecting - NTU
        /// <summary>
        /// Downloads one schedule page per major and overwrites any earlier copy.
        /// </summary>
        public static void GetPlannerWebpages(string savepath = "")
        {
            if ( savepath.Equals("") )
                savepath = Directory.GetCurrentDirectory() + @"\Webpages";

            Directory.CreateDirectory(savepath);
            savepath += @"\";

            // Load Schedule Page
            string loadSchedulePage = getHtmlFromUri(scheduleSelectUri);

            // Key is the option's display text and Value its form code.
            List<KeyValuePair<string, string>> kvList = getMajorsFromWebpage(loadSchedulePage);

            foreach (KeyValuePair<string, string> kvPair in kvList)
            {
                string filepath = savepath + kvPair.Key + ".html";

                // The display text is used as the file name, so a name that resolves outside
                // savepath is skipped.
                if (!isPathInsideFolder(filepath, savepath))
                    continue;

                // One blocking POST per major, sent in sequence.
                string schedulelist = gethtmlFromSchedule(kvPair);

                saveStringToFile(schedulelist, filepath);
            }
        }

        /// <summary>
        /// Appending the separator stops "C:\Web" from prefix-matching "C:\Webpages\x". The
        /// comparison ignores case.
        /// </summary>
        private static bool isPathInsideFolder(string filepath, string folder)
        {
            string basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            return Path.GetFullPath(filepath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sends the fields as a URL-encoded POST to scheduleUri and returns the response body.
        /// </summary>
        static string getPostHtmlFromUri(string uri, List<KeyValuePair<string, string>> postData)
        {
            HttpWebRequest postRequest = (HttpWebRequest)WebRequest.Create(scheduleUri);
            postRequest.Method = "POST";
            postRequest.ContentType = URL_ENCODED;
            // The body has to be written before GetResponse is called, because ContentLength is
            // fixed at this point.
            AttachPostData(postRequest, postData);

            string webpageContent = getHtmlFromHttpWebRequest(postRequest);
            return webpageContent;
        }

        /// <summary>
        /// Form fields for the schedule query; r_course_yr carries the major's code and acadsem
        /// comes from resources.
        /// </summary>
        static string gethtmlFromSchedule(KeyValuePair<string, string> majorKV)
        {
            List<KeyValuePair<string, string>> PostData = new List<KeyValuePair<string, string>>();
            PostData.Add(new KeyValuePair<string, string>("acadsem",Resources.acadsem));
            PostData.Add(new KeyValuePair<string, string>("boption", "CLoad"));
            PostData.Add(new KeyValuePair<string, string>("r_course_yr", majorKV.Value));
            PostData.Add(new KeyValuePair<string, string>("r_search_type", "F"));
            PostData.Add(new KeyValuePair<string, string>("r_subj_code", "Enter Keywords or Course Code"));
            PostData.Add(new KeyValuePair<string, string>("staff_access", "false"));

            string schedulelist = getPostHtmlFromUri(scheduleUriString, PostData);
            return schedulelist;
        }

        static void AttachPostData(HttpWebRequest request, List<KeyValuePair<string, string>> fields)
        {
            StringBuilder sb = new StringBuilder();

            // The flag is true after the first field, so "&" goes between fields but not before
            // the first.
            bool afterFirst = false;
            foreach (var item in fields)
            {
                if (afterFirst)
                    sb.Append("&");
                else
                    afterFirst = true;

                sb.Append(UrlEncode(item.Key))
                    .Append("=")
                    .Append(UrlEncode(item.Value));
            }

            // ContentLength must be the byte count of this encoded body, not its character count.
            var data = Encoding.UTF8.GetBytes(sb.ToString());

            request.ContentLength = data.Length;

            // Disposing the stream completes the body before the response is requested.
            using (var requestStream = request.GetRequestStream())
            {
                requestStream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// HttpUtility.UrlEncode turns spaces into '+': "Enter Keywords or Course Code" becomes
        /// "Enter+Keywords+or+Course+Code".
        /// </summary>
        static string UrlEncode(string p)
        {
            return HttpUtility.UrlEncode(p);
        }

        /// <summary>
        /// The reader defaults to UTF-8 unless the body starts with a byte order mark. GetResponse
        /// throws WebException on error status codes.
        /// </summary>
        static string getHtmlFromHttpWebRequest(HttpWebRequest request)
        {
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream, true))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Overwrites any existing file at filepath.
        /// </summary>
        static void saveStringToFile(string webpageContent, string filepath)
        {
            StreamWriter sw = new StreamWriter(filepath);
            sw.Write(webpageContent);
            sw.Close();
        }

        /// <summary>
        /// Plain GET with default request settings.
        /// </summary>
        static string getHtmlFromUri(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

            return getHtmlFromHttpWebRequest(request);
        }

        /// <summary>
        /// Works in two steps: first isolate the r_course_yr select block, then read each option
        /// from it. In an option, the code runs up to the first '&gt;' and the name runs to the end
        /// of the line. For "&lt;option value=AB1&gt;Name\n" this gives code "AB1" and name "Name".
        /// Quotes around the value stay in the code.
        /// </summary>
        static List<KeyValuePair<string, string>> getMajorsFromWebpage(String loadSchedulePage)
        {
            Regex regex = new Regex( @"<SELECT NAME=""r_course_yr"".*?</select>" ,
                RegexOptions.Singleline | RegexOptions.IgnoreCase);

            string html = singleRegexMatch(loadSchedulePage, regex);

            regex = new Regex( @"<OPTION\b.*?\bvalue=(?<code>.*?)>(?<name>.*?)\n",
                RegexOptions.Singleline | RegexOptions.IgnoreCase);

            string key = "name", value = "code";

            List<KeyValuePair<string, string>> kvList = GetKVPairsFromHtmlUsingRegex(html, regex, key, value);

            return kvList;
        }

        static List<KeyValuePair<string, string>> GetKVPairsFromHtmlUsingRegex(string majorHtml, Regex regex, string key, string value)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();

            MatchCollection matches = regex.Matches(majorHtml);

            foreach (Match match in matches)
            {
                string name = match.Groups["name"].Value;
                string code = match.Groups["code"].Value;

                // Drops options with a blank name or code, and placeholder names starting with
                // "---".
                if (name.Trim() != "" && code.Trim() != "" && !name.StartsWith("---"))
                    list.Add(new KeyValuePair<string, string>(name, code));
            }

            return list;
        }

        /// <summary>
        /// This pattern has no capture groups, so Groups.Count is 1 and the whole match is
        /// returned; when nothing matches that value is an empty string.
        /// </summary>
        static string singleRegexMatch(string webpageContent, Regex regex)
        {
            Match match = regex.Match(webpageContent);

            if (match.Groups.Count == 1)
                return match.Groups[0].Value;

            else return String.Empty;
        }

        #endregion
    }
}
