/*
 * Holds one MAPI proptag schema string, in the form that Outlook's PropertyAccessor takes.
 */
using System;

namespace SeldaNix.OutlookIntegrator.Utilities {
    public static class OutlookMapiConstants {
        public const String PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
    }
}
