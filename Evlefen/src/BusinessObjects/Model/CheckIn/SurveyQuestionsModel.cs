/*
 * Reads the check-in survey: a header block of titles, descriptions and contact details, then
 * questions grouped into named sections. Each SectionQuestion is both a JSON target and a binding
 * source for a Xamarin.Forms page. Its computed properties pick which input to show from the input
 * type code and build rating-scale labels from the min and max values. It also holds the images
 * and dot colours that change as the user answers. Only the image and dot-colour setters raise
 * PropertyChanged, so changes to any other value do not reach a bound view on their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Evlefen.BusinessObjects.Model.CheckIn
{
    public class SurveyQuestionsModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public SurveyData Data { get; set; }
    }

    public class SurveyData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }
        [JsonProperty(PropertyName = "group_id")]
        public string GroupId { get; set; }
        [JsonProperty(PropertyName = "titleHeader1")]
        public string TitleHeader1 { get; set; }
        [JsonProperty(PropertyName = "titleHeader2")]
        public string TitleHeader2 { get; set; }
        [JsonProperty(PropertyName = "title1")]
        public string Title1 { get; set; }
        [JsonProperty(PropertyName = "title1_description")]
        public string Title1Description { get; set; }
        [JsonProperty(PropertyName = "title2")]
        public string Title2 { get; set; }
        [JsonProperty(PropertyName = "title2_description")]
        public string Title2Description { get; set; }
        [JsonProperty(PropertyName = "title3")]
        public string Title3 { get; set; }
        [JsonProperty(PropertyName = "title3_description")]
        public string Title3Description { get; set; }
        [JsonProperty(PropertyName = "signed_email")]
        public string SignedEmail { get; set; }
        [JsonProperty(PropertyName = "website_url")]
        public string WebsiteUrl { get; set; }
        [JsonProperty(PropertyName = "contact")]
        public string Contact { get; set; }
        [JsonProperty(PropertyName = "group_image")]
        public string GroupImage { get; set; }
        [JsonProperty(PropertyName = "instructions")]
        public string Instructions { get; set; }

        [JsonProperty(PropertyName = "questions")]
        public List<Question> Questions { get; set; }
        /// <summary>
        /// This property carries no attribute, so Newtonsoft.Json matches it only to a key named
        /// QuestionGroup. It is a plain list of Question and is distinct from the QuestionGroup
        /// class below.
        /// </summary>
        public List<Question> QuestionGroup { get; set; }
    }

    public class Question
    {
        [JsonProperty(PropertyName = "section_name")]
        public string SectionName { get; set; }
        /// <summary>
        /// Because this is an ObservableCollection, a view bound to a section sees questions being
        /// added or removed.
        /// </summary>
        [JsonProperty(PropertyName = "section_questions")]
        public ObservableCollection<SectionQuestion> SectionQuestions { get; set; }
    }
    public class SectionQuestion : INotifyPropertyChanged
    {
        /// <summary>
        /// Newtonsoft.Json writes "question_name" into this private field because the attribute
        /// opts it in; the QuestionName property wraps the field and raises no change notification.
        /// </summary>
        [JsonProperty(PropertyName = "question_name")]
        private string _QuestionName;

        [JsonProperty(PropertyName = "question_id")]
        public string QuestionId { get; set; }
        public string QuestionName
        {
            get => _QuestionName;
            set
            {
                _QuestionName = value;
            }
        }
        [JsonProperty(PropertyName = "question_input_type")]
        public string InputType { get; set; }
        [JsonProperty(PropertyName = "header_id")]
        public string HeaderId { get; set; }
        [JsonProperty(PropertyName = "required")]
        public bool Required { get; set; }
        /// <summary>
        /// Holds the user's reply; it has no attribute and raises no change notification.
        /// </summary>
        public string Answer { get; set; }
        [JsonProperty(PropertyName = "min_value")]
        public int MinValue { get; set; }
        /// <summary>
        /// Scale labels are built from MinValue and MaxValue. With MinValue 0 and MaxValue 10,
        /// RangeStart is "&lt;1", Val1 to Val3 are "1", "2" and "3", and RangeEnd is "&gt;9". Val1
        /// to Val3 always follow MinValue, whatever MaxValue is.
        /// </summary>
        public string RangeStart => "<" + (MinValue + 1);
        public string Val1 => (MinValue + 1).ToString();
        public string Val2 => (MinValue + 2).ToString();
        public string Val3 => (MinValue + 3).ToString();
        public string RangeEnd => ">" + (MaxValue - 1);
        [JsonProperty(PropertyName = "max_value")]
        public int MaxValue { get; set; }
        /// <summary>
        /// Both yes/no images and the single-choice image start unchecked; the last is a
        /// FileImageSource built from a file name by implicit conversion.
        /// </summary>
        private string _YesChoiceImg = "resource://Evlefen.Images.uncheck-navy.svg";
        private string _NoChoiceImg = "resource://Evlefen.Images.uncheck-navy.svg";
        private FileImageSource _SingleChoiceImg = "UnCheck.png";
        public string YesChoiceImg
        {
            get => _YesChoiceImg;
            set
            {
                _YesChoiceImg = value;
                OnPropertyChanged(nameof(YesChoiceImg));
            }
        }

        public string NoChoiceImg
        {
            get => _NoChoiceImg;
            set
            {
                _NoChoiceImg = value;
                OnPropertyChanged(nameof(NoChoiceImg));
            }
        }
        public FileImageSource SingleChoiceImg
        {
            get => _SingleChoiceImg;
            set
            {
                _SingleChoiceImg = value;
                OnPropertyChanged(nameof(SingleChoiceImg));
            }
        }
        /// <summary>
        /// Reading this property also sets ShowHappySadIcons and ShowRangeNumbers, which raise no
        /// notification, so both stay false until ShowEntry has been read. InputType must be set
        /// first, because a null value throws on Equals.
        /// </summary>
        public bool ShowEntry
        {
            get {
                if (InputType.Equals("1"))
                {
                    {
                        // A 1-to-5 scale shows icons; any other range, such as 0 to 10, shows the
                        // numeric labels.
                        if (MinValue == 1 && MaxValue == 5)
                        {
                            ShowRangeNumbers = false;
                            ShowHappySadIcons = true;
                        }
                        else
                        {
                            ShowHappySadIcons = false;
                            ShowRangeNumbers = true;
                        }
                    }
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Together with ShowEntry and ShowSingleCheckBox, at most one of the three is true; an
        /// InputType other than "1", "2" or "3" makes all of them false.
        /// </summary>
        public bool ShowYesNo
        {
            get {
                if (InputType.Equals("2"))
                    return true;
                return false;
            }
        }

        public bool ShowSingleCheckBox
        {
            get {
                if (InputType.Equals("3"))
                    return true;
                return false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shows the required marker in red and hides it otherwise; the colour is computed on each
        /// read and is not pushed to a view when Required changes.
        /// </summary>
        public Color StarColor
        {
            get
            {
                if (Required)
                    return Color.Red;
                return Color.Transparent;
            }
        }

        /// <summary>
        /// The five scale dots start transparent; each setter raises PropertyChanged, so a bound
        /// view recolours a dot as soon as it is set.
        /// </summary>
        private Color _RangeStartDotBgColor = Color.Transparent;
        private Color _RangeVal1DotBgColor = Color.Transparent;
        private Color _RangeVal2DotBgColor = Color.Transparent;
        private Color _RangeVal3DotBgColor = Color.Transparent;
        private Color _RangeEndDotBgColor = Color.Transparent;

        public Color RangeStartDotBgColor
        {
            get => _RangeStartDotBgColor;
            set
            {
                _RangeStartDotBgColor = value;
                OnPropertyChanged(nameof(RangeStartDotBgColor));
            }
        }
        public Color RangeVal1DotBgColor
        {
            get => _RangeVal1DotBgColor;
            set
            {
                _RangeVal1DotBgColor = value;
                OnPropertyChanged(nameof(RangeVal1DotBgColor));
            }
        }
        public Color RangeVal2DotBgColor
        {
            get => _RangeVal2DotBgColor;
            set
            {
                _RangeVal2DotBgColor = value;
                OnPropertyChanged(nameof(RangeVal2DotBgColor));
            }
        }
        public Color RangeVal3DotBgColor
        {
            get => _RangeVal3DotBgColor;
            set
            {
                _RangeVal3DotBgColor = value;
                OnPropertyChanged(nameof(RangeVal3DotBgColor));
            }
        }
        public Color RangeEndDotBgColor
        {
            get => _RangeEndDotBgColor;
            set
            {
                _RangeEndDotBgColor = value;
                OnPropertyChanged(nameof(RangeEndDotBgColor));
            }
        }
        public bool ShowHappySadIcons { get; set; }
        public bool ShowRangeNumbers { get; set; }
    }

    /// <summary>
    /// A titled observable list of questions whose title is set by the constructor, though its
    /// setter stays public.
    /// </summary>
    public class QuestionGroup : ObservableCollection<SectionQuestion>
    {
        public string Title { get; set; }
        public QuestionGroup(string title)
        {
            Title = title;
        }
    }
}
