/*
 * Static read-only properties keep the alert, error and button texts for sync, login, surveys and
 * the terms screen in one place.
 */
namespace Evlefen
{
    /// <summary>
    /// The app's user-facing strings.
    /// </summary>
    public static class strings
    {
        /// <summary>
        /// Each property is expression-bodied with no setter, so it returns its literal on every
        /// read and cannot be reassigned at run time.
        /// </summary>
        public static string OK => "OK";
        public static string Yes => "Yes";
        public static string No => "No";
        public static string LostInternet => "You appear to be offline. Please check your internet connection and try again.";
        public static string ProblemInSync => "There was a problem syncing your data. Please try again.";
        public static string NoPacksAvailable => "No packs available";
        public static string CheckEmailPassword => "Please check your email and password.";
        public static string ThankYouSubmitSurvey => "Thank you for submitting the survey.";
        public static string strTermsIHaveRead => "I have read and agree to the Terms and Conditions";
        public static string strAcceptContinue => "ACCEPT AND CONTINUE";
    }
}
