/*
 * Best-seller reply whose data wraps a list of products, each with its code, name, price, dosage,
 * daily limit, cycle, type and image. Every field stays a string, so prices and limits must be
 * parsed before use.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Upsell
{
    public class BestSellingProductsModel : BaseModel
    {
        /// <summary>
        /// Data stays null when the reply has no data key, so check it before reading the list.
        /// </summary>
        [JsonProperty("data")]
        public BestSellingProductsData BestSellingProductsData { get; set; }
    }

    public class BestSellingProductsData
    {
        [JsonProperty("products")]
        public List<BestSellingProduct> BestSellingProducts { get; set; }
    }

    /// <summary>
    /// Shares most fields and JSON keys with Recommendations.Product but has no best_seller flag
    /// and no added-quantity count.
    /// </summary>
    public class BestSellingProduct
    {
        [JsonProperty("ndc_code")]
        public string NdcCode { get; set; }

        [JsonProperty("productname")]
        public string ProductName { get; set; }

        [JsonProperty("unitprice")]
        public string Unitprice { get; set; }

        [JsonProperty("sum_of_dosage")]
        public string SumOfDosage { get; set; }

        [JsonProperty("title_desc_1")]
        public string TitleDesc1 { get; set; }

        [JsonProperty("title_desc_2")]
        public string TitleDesc2 { get; set; }

        [JsonProperty("title_desc_3")]
        public string TitleDesc3 { get; set; }

        [JsonProperty("limit_per_day")]
        public string LimitPerDay { get; set; }

        [JsonProperty("best_seller_id")]
        public string BestSellerId { get; set; }

        [JsonProperty("base_cycle")]
        public string BaseCycle { get; set; }

        [JsonProperty("product_type")]
        public string ProductType { get; set; }

        [JsonProperty("prod_price_unit")]
        public string ProdPriceUnit { get; set; }

        [JsonProperty("imagepath")]
        public string Imagepath { get; set; }
    }
}
