/*
 * Holds compile-time string constants that name embedded SVG images, plus one GIF, by resource
 * URI, grouped into regions by screen. Each value is the PathPrefix text followed by a file name.
 * Each value is written out in full rather than built from PathPrefix, so editing the prefix
 * changes none of them. Because these are const, any referencing assembly copies the values in at
 * build time and must be rebuilt after an edit.
 */
namespace Evlefen.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// The shared start of every URI below. The text after it must match the image's file name
        /// exactly, and a mismatch is not caught at compile time because these are plain strings.
        /// </summary>
        public const string PathPrefix = "resource://Evlefen.Images.";

        #region Navigation
        /// <summary>
        /// There are two colourings per glyph, and the colour word in each constant name matches
        /// the colour word in its file name.
        /// </summary>
        public const string HomeNavyIcon = "resource://Evlefen.Images.home-navy.svg";
        public const string HomeWhiteIcon = "resource://Evlefen.Images.home-white.svg";
        public const string MenuNavyIcon = "resource://Evlefen.Images.menu-navy.svg";
        public const string MenuWhiteIcon = "resource://Evlefen.Images.menu-white.svg";

        /// <summary>
        /// The file name for NavigationCheckInIcon uses the plural check-ins, and
        /// NavigationReminders has no Icon suffix, so search by file name as well as by constant
        /// name.
        /// </summary>
        public const string NavigationAccountIcon = "resource://Evlefen.Images.navigation-account.svg";
        public const string NavigationCheckInIcon = "resource://Evlefen.Images.navigation-check-ins.svg";
        public const string NavigationOrdersIcon = "resource://Evlefen.Images.navigation-orders.svg";
        public const string NavigationReminders = "resource://Evlefen.Images.navigation-reminders.svg";
        public const string NavigationBrochure = "resource://Evlefen.Images.navigation-brochure.svg";
        /// <summary>
        /// Selected and UnSelected pairs for orders, nutritionist and account. Each state has its
        /// own file, so changing the state means using the other constant.
        /// </summary>
        public const string OrderSelected = "resource://Evlefen.Images.order-selected.svg";
        public const string OrderUnSelected = "resource://Evlefen.Images.order-unselected.svg";
        public const string NutritionistSelected = "resource://Evlefen.Images.nutritionist-selected.svg";
        public const string NutritionistUnSelected = "resource://Evlefen.Images.nutritionist-unselected.svg";
        public const string AccountSelected = "resource://Evlefen.Images.account-selected.svg";
        public const string AccountUnSelected = "resource://Evlefen.Images.account-unselected.svg";

        #endregion

        #region Home
        /// <summary>
        /// These Landing constants point at files with a home- prefix, not landing-, and
        /// LandingCheckInIcon again uses check-ins.
        /// </summary>
        public const string LandingAccountIcon = "resource://Evlefen.Images.home-account.svg";
        public const string LandingCheckInIcon = "resource://Evlefen.Images.home-check-ins.svg";
        public const string LandingContactUsIcon = "resource://Evlefen.Images.home-contact-us.svg";
        public const string LandingOrdersIcon = "resource://Evlefen.Images.home-orders.svg";

        #endregion

        #region Login
        /// <summary>
        /// Logo variants: full, full in colour, and head-only.
        /// </summary>
        public const string EvlefenFullLogo = "resource://Evlefen.Images.evlefen-logo.svg";
        public const string EvlefenFullLogoColor = "resource://Evlefen.Images.evlefen-logo-color.svg";
        public const string EvlefenHeadLogo = "resource://Evlefen.Images.evlefen-logo-headonly.svg";
        /// <summary>
        /// Unlike its siblings, this one resolves to logo-thumbprint.svg, not to an evlefen-logo
        /// file.
        /// </summary>
        public const string EvlefenHeadLogoColor = "resource://Evlefen.Images.logo-thumbprint.svg";

        #endregion

        #region Navigation Arrows
        public const string ArrowBack = "resource://Evlefen.Images.arrow-light-blue-back.svg";
        public const string ArrowBackWhite = "resource://Evlefen.Images.arrow-white-back.svg";

        /// <summary>
        /// A white down arrow, and navy arrows for down, up and right. There is no navy left arrow
        /// among these constants.
        /// </summary>
        public const string ArrowWhiteDown = "resource://Evlefen.Images.arrow-white-down.svg";
        public const string ArrowNavyDown = "resource://Evlefen.Images.arrow-navy-down.svg";
        public const string ArrowNavyUp = "resource://Evlefen.Images.arrow-navy-up.svg";
        public const string ArrowNavyRight = "resource://Evlefen.Images.arrow-navy-right.svg";

        /// <summary>
        /// A left and right pair used for paging.
        /// </summary>
        public const string ArrowPaginationRight = "resource://Evlefen.Images.arrow-pagination-right.svg";
        public const string ArrowPaginationLeft = "resource://Evlefen.Images.arrow-pagination-left.svg";

        public const string ArrowUpdateMedications = "resource://Evlefen.Images.arrow-update-medications-light-blue.svg";

        #endregion

        #region Background
        public const string BackgroundLight = "resource://Evlefen.Images.background-light.svg";
        public const string BackgroundDark = "resource://Evlefen.Images.background-dark.svg";

        #endregion

        #region Contact
        /// <summary>
        /// All three contact icons share the light-blue-reversed file suffix.
        /// </summary>
        public const string ContactCall = "resource://Evlefen.Images.contact-call-light-blue-reversed.svg";
        public const string ContactChat = "resource://Evlefen.Images.contact-chat-light-blue-reversed.svg";
        public const string ContactEmail = "resource://Evlefen.Images.contact-email-light-blue-reversed.svg";

        #endregion

        #region Reminders
        /// <summary>
        /// Reminder times in teal only: bedtime, evening and morning.
        /// </summary>
        public const string RemindersBedTimeTeal = "resource://Evlefen.Images.reminders-bedtime-teal.svg";
        public const string RemindersEveningTeal = "resource://Evlefen.Images.reminders-evening-teal.svg";
        public const string RemindersMorningTeal = "resource://Evlefen.Images.reminders-morning-teal.svg";

        #endregion

        #region Modify

        /// <summary>
        /// Card brand logos. The constant names drop the payment- prefix that the file names carry.
        /// </summary>
        public const string AmericanExpress = "resource://Evlefen.Images.payment-american-express.svg";
        public const string Discover = "resource://Evlefen.Images.payment-discover.svg";
        public const string MasterCard = "resource://Evlefen.Images.payment-mastercard.svg";
        public const string Visa = "resource://Evlefen.Images.payment-visa.svg";

        #endregion

        #region Check-ins

        /// <summary>
        /// Each check-in category has a teal file and a navy file, matching the Teal and Navy
        /// suffixes in the names.
        /// </summary>
        public const string CheckinSleepTeal = "resource://Evlefen.Images.check-ins-sleep-teal.svg";
        public const string CheckinSleepNavy = "resource://Evlefen.Images.check-ins-sleep-navy.svg";

        public const string CheckinEnergyTeal = "resource://Evlefen.Images.check-ins-energy-teal.svg";
        public const string CheckinEnergyNavy = "resource://Evlefen.Images.check-ins-energy-navy.svg";

        public const string CheckinDigestionTeal = "resource://Evlefen.Images.check-ins-digestion-teal.svg";
        public const string CheckinDigestionNavy = "resource://Evlefen.Images.check-ins-digestion-navy.svg";

        /// <summary>
        /// The rating files use the singular check-in-rating- prefix, unlike the category files
        /// above.
        /// </summary>
        public const string CheckinHappyRating = "resource://Evlefen.Images.check-in-rating-happy.svg";
        public const string CheckinSadRating = "resource://Evlefen.Images.check-in-rating-sad.svg";

        #endregion

        /// <summary>
        /// These sit outside any region. CheckNavy maps to checked-navy but UncheckedNavy maps to
        /// uncheck-navy, so their file names don't follow one pattern.
        /// </summary>
        public const string CheckNavy = "resource://Evlefen.Images.checked-navy.svg";
        public const string UncheckedNavy = "resource://Evlefen.Images.uncheck-navy.svg";
        public const string BluePlusIcon = "resource://Evlefen.Images.add-light-blue.svg";
        public const string CloseIcon = "resource://Evlefen.Images.close.svg";
        public const string SuccessIcon = "resource://Evlefen.Images.success-circle.svg";

        public const string SearchIcon = "resource://Evlefen.Images.search-magnifying-glass.svg";

        #region Home

        /// <summary>
        /// A second Home region. Regions only fold code in the editor, so repeating the name has no
        /// effect on compilation.
        /// </summary>
        public const string PackImage = "resource://Evlefen.Images.pack.svg";
        public const string MedicationsImage = "resource://Evlefen.Images.medications.svg";
        public const string PillPackImage = "resource://Evlefen.Images.pillpack.svg";
        public const string TrackOrderVan = "resource://Evlefen.Images.track-order-van.svg";

        public const string BackedByExpertsIcon = "resource://Evlefen.Images.backed-by-experts.svg";
        public const string DeliveredToYouIcon = "resource://Evlefen.Images.delivered-to-you.svg";
        public const string MakeItYoursIcon = "resource://Evlefen.Images.make-it-yours.svg";
        public const string EvlefenlizedVitaminsIcon = "resource://Evlefen.Images.evlefenlized-vitamins.svg";

        #endregion

        #region Assessment

        /// <summary>
        /// The Checbox spelling appears only in the constant names, while the file names spell
        /// checkbox in full.
        /// </summary>
        public const string AssmChecboxChecked = "resource://Evlefen.Images.assessment-checkbox-checked.svg";
        public const string AssmChecboxUnChecked = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";

        public const string AssmRadioChecked = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
        public const string AssmRadioUnChecked = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
        public const string AssmInfoIcon = "resource://Evlefen.Images.assessment-info.svg";

        #endregion

        /// <summary>
        /// The only non-SVG entry, so whatever displays it has to handle a GIF.
        /// </summary>
        public const string AnimationGif = "resource://Evlefen.Images.DoctorAnimation.gif";
        /// <summary>
        /// The parentheses around the literal change nothing, and it remains a compile-time
        /// constant.
        /// </summary>
        public const string AddPlusIconShop = ("resource://Evlefen.Images.add-plus-shop.svg");


        /// <summary>
        /// The minus counterpart to AddPlusIconShop, also in parentheses, which behaves the same as
        /// a bare literal.
        /// </summary>
        public const string ShopRemoveIcon = ("resource://Evlefen.Images.shop-remove-minus.svg");


    }
}
