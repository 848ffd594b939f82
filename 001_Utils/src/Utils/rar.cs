/*
 * Extracts a rar archive into a folder through UnrarInternal, deleting the target folder first and
 * handing each extraction progress event to LogClass.Log.DoEvents.
 */
using System.IO;

namespace Utils
{
    public class Rar
    {
        public void UnRAR(string fullpth, string dir)
        {
            // The destination folder and all its contents are deleted first, so afterwards it
            // holds only this archive's files.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);

            UnrarInternal unrar = new UnrarInternal(fullpth);
            AttachHandlers(unrar);
            unrar.DestinationPath = dir;

            unrar.Open(UnrarInternal.OpenMode.Extract);

            // Each ReadHeader moves to the next entry and Extract writes it; the loop stops when
            // no header is left. The archive is closed even when reading or extracting fails.
            try
            {
                while (unrar.ReadHeader())
                {
                    unrar.Extract();
                }
            }
            finally
            {
                unrar.Close();
            }
        }

        private void AttachHandlers(UnrarInternal unrar)
        {
            unrar.ExtractionProgress += new ExtractionProgressHandler(unrar_ExtractionProgress);
        }

        private void unrar_ExtractionProgress(object sender, ExtractionProgressEventArgs e)
        {
            LogClass.Log.DoEvents();
        }
    }
}
