/*
 * Reply listing the supplement categories, each with a name and an image, for the category filter.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.AddToPack
{
    public class SupplementCategoriesResponse : BaseModel
    {
        [JsonProperty(PropertyName = "categories")]
        public List<SupplementCategory> Categories { get; set; }
    }

    public class SupplementCategory
    {
        [JsonProperty(PropertyName = "category_name")]
        public string CategoryName { get; set; }

        [JsonProperty(PropertyName = "imagepath")]
        public string ImagePath { get; set; }
    }
}
