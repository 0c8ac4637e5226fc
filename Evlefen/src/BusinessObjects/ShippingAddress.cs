/*
 * Reply to a shipping address request; only the envelope is read.
 */
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class ShippingAddress : BaseModel
    {
    }
}
