using System.Collections.Generic;

namespace Evlefen.Helpers
{
    public static class Constants
    {
        public const string RecommendedProductsText = "Recommended Products";

        /// <summary>
        /// Assessment answer ids that end the assessment in the app (e.g. under 18).
        /// </summary>
        public static readonly IEnumerable<string> ForbiddenAnswerOptions = new[] { "9001" };

        /// <summary>
        /// Assessment answer ids of a pregnant or nursing customer.
        /// </summary>
        public static readonly IEnumerable<string> PregnantAnswerOptions = new[] { "9002", "9003" };

        public static class Screens
        {
            public const string ScreenMedicinesAssessment = "Medications";
        }
    }
}
