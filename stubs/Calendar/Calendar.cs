// Stand-in for Xamarin.Plugin.Calendar: a month grid of day buttons; tapping a day runs
// DayTappedCommand with that date, unless it lies before MinimumDate.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.Plugin.Calendar.Controls
{
    public class Calendar : ContentView
    {
        /// <summary>
        /// Draw never reads the values stored here, so the footer, today's outline and the other
        /// looks the plugin shows never appear.
        /// </summary>
        public static readonly BindableProperty FooterSectionVisibleProperty = BindableProperty.Create("FooterSectionVisible", typeof(bool), typeof(Calendar), true);
        public static readonly BindableProperty ShowYearPickerProperty = BindableProperty.Create("ShowYearPicker", typeof(bool), typeof(Calendar), true);
        public static readonly BindableProperty DayTappedCommandProperty = BindableProperty.Create(nameof(DayTappedCommand), typeof(ICommand), typeof(Calendar));
        public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(nameof(MinimumDate), typeof(DateTime), typeof(Calendar), DateTime.MinValue, propertyChanged: Redraw);
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay, propertyChanged: Redraw);
        public static readonly BindableProperty TodayOutlineColorProperty = BindableProperty.Create("TodayOutlineColor", typeof(Color), typeof(Calendar), Color.Default);
        public static readonly BindableProperty DisabledDayColorProperty = BindableProperty.Create("DisabledDayColor", typeof(Color), typeof(Calendar), Color.Default);
        public static readonly BindableProperty OtherMonthDayColorProperty = BindableProperty.Create("OtherMonthDayColor", typeof(Color), typeof(Calendar), Color.Default);
        public static readonly BindableProperty DayViewCornerRadiusProperty = BindableProperty.Create("DayViewCornerRadius", typeof(float), typeof(Calendar), 0f);

        public Calendar() => Draw();

        /// <summary>
        /// Draw never reads these either, so the month label, arrows and day colours keep their
        /// defaults, unlike the plugin.
        /// </summary>
        public string MonthLabelFontFamily { get; set; }
        public Color MonthLabelColor { get; set; }
        public ImageSource ArrowSource { get; set; }
        public Color SelectedDayBackgroundColor { get; set; }
        public Color DeselectedDayTextColor { get; set; }
        public Color DaysTitleColor { get; set; }
        public ICommand DayTappedCommand { get => (ICommand)GetValue(DayTappedCommandProperty); set => SetValue(DayTappedCommandProperty, value); }
        public DateTime MinimumDate { get => (DateTime)GetValue(MinimumDateProperty); set => SetValue(MinimumDateProperty, value); }
        public DateTime? SelectedDate { get => (DateTime?)GetValue(SelectedDateProperty); set => SetValue(SelectedDateProperty, value); }

        // The month shown when no date is selected: today's unless Month and Year set another.
        DateTime shown = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        public int Month { get => shown.Month; set { shown = new DateTime(shown.Year, value, 1); Draw(); } }
        public int Year { get => shown.Year; set { shown = new DateTime(value, shown.Month, 1); Draw(); } }

        // The month shown: that of the selected date, else the one set above.
        public DateTime ShownMonth => SelectedDate is DateTime date ? new DateTime(date.Year, date.Month, 1) : shown;

        public void TapDay(DateTime day)
        {
            if (day.Date < MinimumDate.Date)
                return;
            SelectedDate = day.Date;
            if (DayTappedCommand?.CanExecute(day.Date) == true)
                DayTappedCommand.Execute(day.Date);
        }

        static void Redraw(BindableObject bindable, object oldValue, object newValue) => ((Calendar)bindable).Draw();

        void Draw()
        {
            var month = ShownMonth;
            var grid = new Grid();
            // Only the month label and the day buttons are drawn: there are no weekday titles and
            // no arrows to change month, which the plugin shows.
            grid.Children.Add(new Label { Text = month.ToString("MMMM yyyy"), StyleId = "MonthLabel" }, 0, 7, 0, 1);
            for (int day = 1; day <= DateTime.DaysInMonth(month.Year, month.Month); day++)
            {
                var date = month.AddDays(day - 1);
                var cell = (day - 1) + (int)month.DayOfWeek;
                var button = new Button { Text = day.ToString(), IsEnabled = date >= MinimumDate.Date, StyleId = date.ToString("yyyy-MM-dd") };
                button.Clicked += (s, e) => TapDay(date);
                grid.Children.Add(button, cell % 7, cell / 7 + 1);
            }
            Content = grid;
        }
    }
}
