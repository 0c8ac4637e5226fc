using System;
using Xamarin.Forms;

namespace Evlefen
{
    /// <summary>
    /// The date and time picker of the reminder dialog. HasDate holds the chosen date and time;
    /// choosing a date raises DateSelectedAction with that value and ClassID.
    /// </summary>
    public class CustomDateTimePicker : DatePicker
    {
        public string ClassID { get; set; }
        public DateTime HasDate { get; set; }
        public string Mode { get; set; }
        public bool MustSelectDate { get; set; }
        public bool Show { get; set; }

        public event Action<string, string> DateSelectedAction;
        public event Action<string, string> CancelAction;

        public CustomDateTimePicker()
        {
            DateSelected += (sender, e) =>
            {
                HasDate = e.NewDate.Date + HasDate.TimeOfDay;
                DateSelectedAction?.Invoke(HasDate.ToString(), ClassID);
            };
        }

        public void Cancel() => CancelAction?.Invoke(ClassID, null);
    }
}
