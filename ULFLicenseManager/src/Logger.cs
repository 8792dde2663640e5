/*
 * Logs error text to a file, by default in the executable's folder, and keeps that file short by
 * rewriting it on every call. LogError reads all existing lines, keeps only the newest 500, writes
 * them back and then appends the new text. The lock serializes calls made on the same logger
 * instance only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager
{
    public abstract class LoggerImplementation
    {
        public abstract void LogError(String error);
    }

    public class TextFileLogger : LoggerImplementation
    {
        public TextFileLogger()
        {
            fileName = Path.GetDirectoryName(Application.ExecutablePath);
            fileName += "\\DrarivanLicenseManagerExceptions.log";
        }

        public TextFileLogger(String fileName)
        {
            this.fileName = fileName;
        }

        string fileName = String.Empty;

        public override void LogError(String error)
        {
             lock (this)
            {
                List<String> lines = new List<String>();

                // Read the existing lines.
                if (File.Exists(fileName) == true)
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        String line = null;

                        do
                        {
                            line = sr.ReadLine();

                            if (line != null)
                            {
                                lines.Add(line);
                            }
                        }
                        while (line != null);
                    }
                }

                // Trim the file to 500 lines.
                int startLine = 0;

                if (lines.Count > 500)
                {
                    startLine = lines.Count - 500;
                }

                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    for (int i = startLine; i < lines.Count; i++)
                    {
                        sw.WriteLine(lines[i]);
                    }

                    // Write adds no newline, so the newest entry ends the file without one. The
                    // next call reads it back as the last line, and WriteLine then terminates it.
                    // A multi-line error counts as several lines toward the 500.
                    sw.Write(error);
                }
            }
        }
    }
}
