using System;

namespace SeldaNix.OutlookIntegrator.Exceptions
{
    /// <summary>
    /// Outlook could not be reached or used.
    /// </summary>
    public class OutlookException : Exception
    {
        public OutlookException()
        {
        }

        public OutlookException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Outlook is not installed on this machine.
    /// </summary>
    public class OutlookNotInstalledException : OutlookException
    {
        public OutlookNotInstalledException()
            : base("Outlook is not installed")
        {
        }
    }

    /// <summary>
    /// Outlook denied access to its calendar.
    /// </summary>
    public class OutlookCalendarAccessException : OutlookException
    {
        public OutlookCalendarAccessException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Outlook has no calendar configured.
    /// </summary>
    public class OutlookCalendarNotConfigureException : OutlookException
    {
        public OutlookCalendarNotConfigureException(string message)
            : base(message)
        {
        }
    }
}
