/*
 * Shop reply whose Data holds the product list from ShoppingSupplementsData.
 */
namespace Evlefen.BusinessObjects.Model.Shop
{
    public class ShoppingSupplementsResponse : BaseModel
    {
        public ShoppingSupplementsData Data { get; set; }
    }
}
