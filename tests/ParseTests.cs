/*
 * Feeds a saved schedule page to File2dbConverter and to PlannerService.ProcessScheduleWebpages,
 * and compares the subject files they write with fixed expected lines.
 */
using System;
using System.IO;
using System.Linq;
using SimplePlanner.Logic;
using Xunit;

namespace SimplePlanner.Tests
{
    public class ParseTests
    {
        static readonly string page = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "page.html");

        /// <summary>
        /// Each index line holds its code and period count, followed by that many period lines.
        /// </summary>
        static readonly string[] SC2003 = { "31011 2", "0 1 8 30 10 20", "2 3 10 30 11 20", "31012 1", "1 4 14 30 16 20" };
        static readonly string[] SC2005 = { "32001 2", "0 2 9 30 10 20", "1 6 13 30 15 20" };

        /// <summary>
        /// A random folder name per test keeps runs from seeing each other's files.
        /// </summary>
        static string newFolder()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ConvertWritesOneSubjectFilePerCourse()
        {
            string folder = newFolder();

            new File2dbConverter().convert(page, folder + "/");

            Assert.Equal(SC2003, File.ReadAllLines(Path.Combine(folder, "SC2003.subject")));
            Assert.Equal(SC2005, File.ReadAllLines(Path.Combine(folder, "SC2005.subject")));
        }

        [Fact]
        public void ProcessWritesEachIndexOnceAcrossPagesAndRuns()
        {
            string folder = newFolder();
            Directory.CreateDirectory(folder);
            // The same page under two programme names, processed twice, must still list each index
            // once, so neither a repeated page nor a second run may append duplicates.
            File.Copy(page, Path.Combine(folder, "Computer Science Year 1.html"));
            File.Copy(page, Path.Combine(folder, "Computer Engineering Year 1.html"));

            PlannerService.ProcessScheduleWebpages(folder);
            PlannerService.ProcessScheduleWebpages(folder);

            Assert.Equal(SC2003, File.ReadAllLines(Path.Combine(folder, "db", "SC2003.subject")));
            Assert.Equal(SC2005, File.ReadAllLines(Path.Combine(folder, "db", "SC2005.subject")));
        }

        [Fact]
        public void SubjectNamedOutsideTheFolderIsSkipped()
        {
            string folder = newFolder(), escaping = Path.Combine(folder, "escaping.html");
            Directory.CreateDirectory(folder);
            // Joined to the output path folder/out/, the subject ../SC9999 would land at
            // folder/SC9999.subject, the file checked below; only SC2003 may be written.
            File.WriteAllText(escaping, File.ReadAllText(page).Replace("Title: SC2005", "Title: ../SC9999"));

            new File2dbConverter().convert(escaping, Path.Combine(folder, "out") + "/");

            Assert.False(File.Exists(Path.Combine(folder, "SC9999.subject")));
            Assert.Equal(new[] { "SC2003.subject" }, Directory.GetFiles(Path.Combine(folder, "out")).Select(Path.GetFileName));
        }
    }
}
