/*
 * Wraps the shop's product list, reusing the Recommendations Product type.
 */
using System.Collections.Generic;
using Evlefen.BusinessObjects.Model.Recommendations;

namespace Evlefen.BusinessObjects.Model.Shop
{
    public class ShoppingSupplementsData
    {
        public List<Product> Products { get; set; }
    }
}
