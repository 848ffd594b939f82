/*
 * Stand-in for the trial and licence component ThemeSI, which no package registry serves. Its
 * licence server always refuses, so the copy is always a trial. The trial has expired once more
 * than the given days have passed since the program's first start, whose date it keeps in the file
 * <product id>.trial beside the program; a date it cannot read, or one still to come, counts as
 * expired.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace FtpCopy
{
    public class ThemeSI
    {
        private int expDays;
        private DateTime firstStart;

        public ThemeSI(string prodId, int expDays)
        {
            this.expDays = expDays;
            string path = Path.Combine(Application.StartupPath, prodId + ".trial");
            if (!File.Exists(path))
                File.WriteAllText(path, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            if (!DateTime.TryParseExact(File.ReadAllText(path).Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out firstStart))
                firstStart = DateTime.MinValue;
        }

        public bool IsTrial
        {
            get { return true; }
        }

        public bool IsExpired
        {
            get
            {
                double days = (DateTime.Today - firstStart).TotalDays;
                return days > expDays || days < 0;
            }
        }
    }
}
