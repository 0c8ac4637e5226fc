/*
 * Models one selectable answer to a questionnaire question and supplies the image paths a list row
 * binds to. The service fills the answer's id, value, label, icons, help text and checked state;
 * AnswerInfoImage, CheckBoxImage and RadioImage are worked out from those values on every read,
 * choosing between embedded SVG resources. Setting CheckBoxImage or RadioImage raises
 * PropertyChanged, which makes bound views read the getter again and pick up the current
 * AnswerChecked state.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class AnswerOption : BaseModel,INotifyPropertyChanged
    {
        [JsonProperty(PropertyName = "answer_id")]
        public string AnswerId { get; set; }

        [JsonProperty(PropertyName = "answer_value")]
        public string AnswerValue { get; set; }

        /// <summary>
        /// Plain auto-property: changing it alone raises no notification, so views see the new
        /// state only once one of the image properties is set.
        /// </summary>
        [JsonProperty(PropertyName = "answer_checked")]
        public bool AnswerChecked { get; set; }

        [JsonProperty(PropertyName = "answer_label")]
        public string AnswerLabel { get; set; }

        [JsonProperty(PropertyName = "answer_icon")]
        public string AnswerIcon { get; set; }

        [JsonProperty(PropertyName = "answer_icon_animation")]
        public string AnswerIconAnimation { get; set; }

        [JsonProperty(PropertyName = "answer_information")]
        public string AnswerInformation { get; set; }

        /// <summary>
        /// Embedded resource path shown beside an answer that carries extra help text.
        /// </summary>
        private string _AnswerInfoIcon = "resource://Evlefen.Images.assessment-info.svg";

        public string AnswerInfoImage
        {
            get
            {
                // Null, empty or whitespace help text gives an empty string, so for
                // AnswerInformation of " " no info icon is shown; any visible text gives the info
                // icon path.
                if (!string.IsNullOrWhiteSpace(AnswerInformation))
                {
                    return _AnswerInfoIcon;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Holds the unchecked image, or whatever a caller last assigned through the setter.
        /// </summary>
        private string _CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";
        public string CheckBoxImage
        {
            get
            {
                // While the answer is checked the getter always returns the checked icon and
                // ignores the stored field, so a value set through the setter shows only when
                // AnswerChecked is false.
                if (AnswerChecked)
                {
                    return "resource://Evlefen.Images.assessment-checkbox-checked.svg";
                }
                return _CheckBoxImage;
            }
            set
            {
                _CheckBoxImage = value;
                // Assigning any value, even the same one, fires the notification, which prompts
                // bound views to re-read the getter.
                OnPropertyChanged(nameof(CheckBoxImage));
            }
        }

        /// <summary>
        /// Same scheme as CheckBoxImage, for single-choice questions drawn as radio buttons.
        /// </summary>
        private string _RadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
        public string RadioImage
        {
            get
            {
                if (AnswerChecked)
                {
                    return "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
                }
                return _RadioImage;
            }
            set
            {
                _RadioImage = value;
                OnPropertyChanged(nameof(RadioImage));
            }
        }
        /// <summary>
        /// Handlers attached through an AnswerOption reference receive the notifications raised by
        /// OnPropertyChanged below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
