/*
 * One supplement within a protocol, read from JSON: names, description, unique id, pill type,
 * image path and three title lines.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model
{
    public class Pill
    {
        [JsonProperty(PropertyName = "productname")]
        public string ProductName { set; get; }

        [JsonProperty(PropertyName = "pillname")]
        public string PillName { set; get; }

        [JsonProperty(PropertyName = "description")]
        public string PillDescription { set; get; }

        [JsonProperty(PropertyName = "uniqueid")]
        public string UniqueId { set; get; }

        /// <summary>
        /// Quantity and unit price arrive as strings, so any arithmetic on them must parse them
        /// first.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public string Quantity { set; get; }

        [JsonProperty(PropertyName = "unitprice")]
        public string UnitPrice { set; get; }

        [JsonProperty(PropertyName = "imagepath")]
        public string ImagePath { set; get; }

        [JsonProperty(PropertyName = "pilltype")]
        public string PillType { set; get; }

        /// <summary>
        /// The three title_desc fields are separate lines of text rather than a list, under the
        /// same keys that Product and BestSellingProduct use.
        /// </summary>
        [JsonProperty(PropertyName = "title_desc_1")]
        public string TitleDesc1 { set; get; }

        [JsonProperty(PropertyName = "title_desc_2")]
        public string TitleDesc2 { set; get; }

        [JsonProperty(PropertyName = "title_desc_3")]
        public string TitleDesc3 { set; get; }
    }
}
