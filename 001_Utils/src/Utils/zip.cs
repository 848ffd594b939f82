/*
 * Creates a one-file zip or extracts a zip through SharpZipLib's FastZip, passing the whole-number
 * percent progress to the caller's delegate once a second. The delegate sits in a field that each
 * call overwrites, so events_Progress always reports to the most recent caller.
 */
using System;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Text.RegularExpressions;

namespace Utils
{
    public class Zip
    {
        private Various.ProgressChange prgDelegate;
        public void ZipFile(string srcPth, string dstPth, Various.ProgressChange prgDelegate)
        {
            this.prgDelegate = prgDelegate;

            FastZipEvents events = new FastZipEvents();
            events.ProgressInterval = TimeSpan.FromMilliseconds(1000);
            events.Progress = events_Progress;

            FastZip fastZip = new FastZip(events);

            FileInfo f = new FileInfo(srcPth);
            // Zips only the source file: its folder is the base, subfolders are not searched, and
            // the filter, a regular expression on each file's path, matches its file name exactly.
            fastZip.CreateZip(dstPth, f.Directory.FullName, false, Regex.Escape(Path.DirectorySeparatorChar + f.Name) + "$");

            f = new FileInfo(dstPth);
            if (f.Length == 22) //len  nejake hlavicka, chyba, zip v skutocnosti neobsahuje nic
            {
                File.Delete(dstPth);
                LogClass.Log.AddLog("Zip súbor so zálohou sa nevytvoril (" + dstPth + ")", true);
            }
            else
            {
                // The source file is removed only once the archive holds something.
                File.Delete(srcPth);
            }
        }

        /// <summary>
        /// zip (v F10_gen suboroc sa nepracovalo dostatocne dobre)
        /// </summary>
        /// <param name="srcPth"></param>
        /// <param name="dstPth"></param>
        /// <param name="prgDelegate"></param>
        private void ZipFile64(string srcPth, string dstPth, Various.ProgressChange prgDelegate)
        {
            this.prgDelegate = prgDelegate;
            byte[] buffer = new byte[4096];

            // Progress is started with a total of 100 and closed with PrgDone, while the reports
            // during copying go to the delegate.
            LogClass.Log.PrgInit(100);
            using (ZipOutputStream s = new ZipOutputStream(File.Create(dstPth)))
            {
                s.SetLevel(5);

                // The entry name is the full source path exactly as given.
                ZipEntry entry = new ZipEntry(srcPth);
                s.PutNextEntry(entry);

                using (FileStream fs = File.OpenRead(srcPth)) 
                {
                    StreamUtils.Copy(fs, s, buffer, events_Progress, TimeSpan.FromMilliseconds(1000), null, "Zip");
                }
            }
            LogClass.Log.PrgDone();
        }

        private void events_Progress(object sender, ProgressEventArgs e)
        {
            // PercentComplete is truncated to a whole number, e.g. 42.9 becomes 42.
            prgDelegate((int)e.PercentComplete);
        }

        /// <summary>
        /// unzip
        /// </summary>
        /// <param name="zipfile"></param>
        /// <param name="dir"></param>
        /// <param name="prgDelegate"></param>
        public void Unzip(string zipfile, string dir, Various.ProgressChange prgDelegate)
        {
            this.prgDelegate = prgDelegate;

            FastZipEvents events = new FastZipEvents();
            events.ProgressInterval = TimeSpan.FromMilliseconds(1000);
            events.Progress = events_Progress;

            FastZip fastZip = new FastZip(events);

            // Extracted files keep the timestamps and attributes stored in the archive; the null
            // filter extracts every entry.
            fastZip.RestoreDateTimeOnExtract = true;
            fastZip.RestoreAttributesOnExtract = true;
            fastZip.ExtractZip(zipfile, dir, null);
        }
    }
}
