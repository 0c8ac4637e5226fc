using System;
using System.Globalization;

namespace Evlefen
{
    /// <summary>
    /// App-wide state shared between pages: the screen size given by the host at start and the
    /// assessment flow's flags.
    /// </summary>
    public static class Config
    {
        public static double ScreenHeight { get; set; }
        public static double ScreenWidth { get; set; }
        public static int StartingQuestionId { get; set; }
        public static bool CanNavigateBack { get; set; }
        public static bool ShouldRefresh { get; set; }

        /// <summary>
        /// Formats a date text in the "dd/MM/yyyy hh:mm tt" pattern that the date dialog parses.
        /// </summary>
        public static string FormatDate(string date) =>
            DateTime.Parse(date, CultureInfo.InvariantCulture).ToString("dd/MM/yyyy hh:mm tt", CultureInfo.InvariantCulture);
    }
}
