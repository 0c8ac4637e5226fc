using System;
using Xamarin.Forms;

namespace Evlefen
{
    /// <summary>
    /// The date and time picker of the reminder dialog. HasDate holds the chosen date and time;
    /// choosing a date raises DateSelectedAction with that value and ClassID. Show opens the
    /// platform's dialog; choosing closes it.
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

        /// <summary>
        /// The platform's dialog calls this with the chosen date and time: HasDate takes it, the
        /// dialog closes and DateSelectedAction is raised.
        /// </summary>
        public void SelectDate(DateTime value)
        {
            HasDate = value;
            Show = false;
            DateSelectedAction?.Invoke(HasDate.ToString(), ClassID);
        }

        public void Cancel() => CancelAction?.Invoke(ClassID, null);
    }
}
