/*
 * Product shown in recommendation and shop lists, read from JSON, with one bindable field,
 * AddedQuantityCount, that holds how many the user has added. Only that property raises
 * PropertyChanged, so a view bound to it redraws the count, while changes to the JSON fields reach
 * no binding.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Recommendations
{
    public class Product : INotifyPropertyChanged
    {
        [JsonProperty(PropertyName = "productname")]
        public string ProductName { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "imagepath")]
        public string ImagePath { get; set; }

        /// <summary>
        /// Same ndc_code key that AddRemoveSupplementToCartRequestModel and BestSellingProduct use.
        /// </summary>
        [JsonProperty(PropertyName = "ndc_code")]
        public string NdcCode { get; set; }

        [JsonProperty(PropertyName = "uniqueid")]
        public string UniqueId { get; set; }

        [JsonProperty(PropertyName = "base_cycle")]
        public string BaseCycle { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public string Quantity { get; set; }

        [JsonProperty(PropertyName = "unitprice")]
        public string UnitPrice { get; set; }

        [JsonProperty(PropertyName = "pilltype")]
        public string PillType { get; set; }

        [JsonProperty(PropertyName = "title_desc_1")]
        public string TitleDesc1 { get; set; }

        [JsonProperty(PropertyName = "title_desc_2")]
        public string TitleDesc2 { get; set; }

        [JsonProperty(PropertyName = "title_desc_3")]
        public string TitleDesc3 { get; set; }

        [JsonProperty(PropertyName = "sum_of_dosage")]
        public string SumOfDosage { get; set; }

        [JsonProperty(PropertyName = "limit_per_day")]
        public string LimitPerDay { get; set; }

        [JsonProperty(PropertyName = "best_seller_id")]
        public string BestSellerId { get; set; }

        [JsonProperty(PropertyName = "product_type")]
        public string ProductType { get; set; }

        [JsonProperty(PropertyName = "prod_price_unit")]
        public string ProdPriceUnit { get; set; }

        /// <summary>
        /// The only non-string JSON field; it is a bool, so a missing key leaves it false.
        /// </summary>
        [JsonProperty(PropertyName = "best_seller")]
        public bool BestSeller { get; set; }

        /// <summary>
        /// Starts as the string "0" until set; it has no JsonProperty, so it binds only to a JSON
        /// key with its own name.
        /// </summary>
        private string _AddedQuantityCount ="0";
        public string AddedQuantityCount
        {
            get
            {
                return _AddedQuantityCount;
            }
            // Raises PropertyChanged on every set, even when the value is unchanged, unlike the
            // equality-checked Expanded setters elsewhere.
            set
            {
                _AddedQuantityCount = value;
                OnPropertyChanged(nameof(AddedQuantityCount));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoked through the null-conditional operator, so setting the count with no subscriber
        /// does nothing more.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
