using System;
using Drarivan.ULF.LicenseManager.Dialogs;

namespace Drarivan.ULF.LicenseManager
{
    /// <summary>
    /// Writes each exception's report to the log and shows its message and report to the user.
    /// </summary>
    public class ExceptionLogger
    {
        private LoggerImplementation logger;

        public ExceptionLogger(LoggerImplementation logger)
        {
            this.logger = logger;
        }

        public void LogException(Exception exception)
        {
            string report = String.Format("{0:u} {1}{2}", DateTime.Now, exception, Environment.NewLine);
            this.logger.LogError(report);

            using (CustomExceptionForm form = new CustomExceptionForm())
            {
                form.m_strMessage = exception.Message;
                form.m_strReport = report;
                form.ShowDialog();
            }
        }
    }
}
