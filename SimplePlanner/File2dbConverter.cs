/*
 * Turns four-digit time strings and weekday names into numbers, and appends a subject's index
 * periods to a text file, skipping indexes already listed. The public convert method passes its
 * input and output paths to Logic.PlannerService.ProcessSchduleWebpageFile.
 */
using System;
using System.IO;

namespace SimplePlanner
{
    class File2dbConverter
    {
        Entity.DayTime str2time(string str)
        {
            // The first two characters are the hour and the rest are minutes, so "0930" gives
            // 9:30.
            int hour = Convert.ToInt32(str.Substring(0, 2));
            int min = Convert.ToInt32(str.Substring(2));
            return new Entity.DayTime(hour, min);
        }

        /// <summary>
        /// Only uppercase letters match; "TU" gives 2, any other T gives 4, "SA" gives 6, and other
        /// S words or unknown letters give 0.
        /// </summary>
        int day2int(string str)
        {
            if (str[0] == 'M') return 1;
            if (str[0] == 'T')
            {
                if (str[1] == 'U') return 2;
                return 4;
            }
            if (str[0] == 'W') return 3;
            if (str[0] == 'F') return 5;
            if (str[0] == 'S')
            {
                if (str[1] == 'A') return 6;
                return 0;
            }
            return 0;
        }

        void outputSubject(Entity.Subject sub, string outputPath)
        {
            StreamReader reader;
            string str = "";
            StreamWriter writer;
            //read
            if (File.Exists(outputPath))
            {
                reader = new StreamReader(outputPath);
                str = reader.ReadToEnd();
                reader.Close();
            }

            writer = new StreamWriter(outputPath, true);
            foreach (Entity.Index index in sub.indexes)
            {
                // Any substring match in the file's earlier text skips the index, even inside
                // another code.
                if (str.IndexOf(index.code) != -1) continue;
                // Each record is a header with the code and period count, then one line per
                // period.
                writer.WriteLine(index.code + " " + index.periods.Count);
                foreach (var period in index.periods)
                {
                    writer.WriteLine(period.week + " " + period.day + " " + period.startTime.hour + " " + period.startTime.minute + " " + period.endTime.hour + " " + period.endTime.minute);
                }
            }
            writer.Close();
        }

        public void convert(string input, string output)
        {
            Logic.PlannerService.ProcessSchduleWebpageFile(input, output);
        }
    }
}
