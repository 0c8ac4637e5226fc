/*
 * Reply to the all-products request; only the envelope is read.
 */
namespace Evlefen.BusinessObjects.Model.AddToPack
{
    public class AllProductsResponse : BaseModel
    {
    }
}
