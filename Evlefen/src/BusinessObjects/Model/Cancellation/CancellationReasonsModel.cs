/*
 * Holds the list of cancellation reasons the service offers and lets each reason act as a
 * selectable row in the app. The service's reply is read into CancellationReasonsModel, its data
 * object carries a response code and the reasons, and each Reason raises a change notification
 * when its selection image is swapped, so a bound view redraws that row.
 */
using System.Net;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;
using System.ComponentModel;

namespace Evlefen.BusinessObjects.Model.Cancellation
{
    public class CancellationReasonsModel
    {
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }
        [JsonProperty(PropertyName = "data")]
        public Data Data { get; set; }
        /// <summary>
        /// With no JsonProperty attribute, Json.NET maps this by its own name, matched
        /// case-insensitively when reading.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }
    }

    public class Data
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }
        /// <summary>
        /// HeaderText and BodyText also have no attribute, so Json.NET matches them by property
        /// name.
        /// </summary>
        public string HeaderText { get; set; }
        public string BodyText { get; set; }

        [JsonProperty(PropertyName = "reasons")]
        public List<Reason> Reasons { get; set; }
    }

    public class Reason : INotifyPropertyChanged
    {
        [JsonProperty(PropertyName = "r_id")]
        public string ReasonId { get; set; }

        [JsonProperty(PropertyName = "r_name")]
        public string ReasonText { get; set; }
        /// <summary>
        /// The string is turned into a FileImageSource by Xamarin.Forms' implicit conversion, so
        /// every reason starts out showing the unchecked image.
        /// </summary>
        FileImageSource _SingleChoiceImg = "UnCheck.png";
        public FileImageSource SingleChoiceImg
        {
            get => _SingleChoiceImg;
            set
            {
                _SingleChoiceImg = value;
                // Raising the notification after storing the value lets a bound Image refresh as
                // soon as the app marks this reason chosen or cleared.
                OnPropertyChanged(nameof(SingleChoiceImg));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
