/*
 * Reply with one supplement's knowledge center details: names, images, HTML sections on how it
 * works and what research says, ingredients, benefits and its NDC number.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    /// <summary>
    /// Its envelope members come from BaseModel. When ServiceModule.Send fails, it fills this type
    /// from a JObject whose data holds only StatusCode, success, message and responseCode. None of
    /// those keys match Details, so Data arrives as a Details object whose properties are all null.
    /// </summary>
    public class KCDetailsModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public Details Data { get; set; }
    }

    public class Details
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "supplement_image")]
        public string SupplementImage { get; set; }

        [JsonProperty(PropertyName = "supplement_desc")]
        public string SupplementDesc { get; set; }

        [JsonProperty(PropertyName = "how_it_works")]
        public string HowItWorks { get; set; }

        [JsonProperty(PropertyName = "research_says")]
        public string ResearchSays { get; set; }

        [JsonProperty(PropertyName = "supplement_facts_image")]
        public string SupplementFactsImage { get; set; }

        [JsonProperty(PropertyName = "pill_graph_img")]
        public string PillGraphImg { get; set; }

        /// <summary>
        /// Null when the reply lacks pill_benefits and on a failure reply, so check it before
        /// iterating; an empty JSON array gives an empty list.
        /// </summary>
        [JsonProperty(PropertyName = "pill_benefits")]
        public List<string> PillBenefits { get; set; }

        [JsonProperty(PropertyName = "ingredients")]
        public string Ingredients { get; set; }

        [JsonProperty(PropertyName = "other_ingredients")]
        public string OtherIngredients { get; set; }

        [JsonProperty(PropertyName = "ndc_no")]
        public string NDCno { get; set; }
    }
}
