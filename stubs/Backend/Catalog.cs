// The stand-in service's product catalogue (the protocols with their pills and the single
// supplements), each customer's cart and assessment answers, and what they add up to: the
// recommendations worked out from the answers and the cart's subtotal and discount. Seeded from
// seed.assessment.json; the assessment and recommendation routes (AssessmentRoutes.cs) change the
// answers and carts, checkout and My Program read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Recommendations;
using Newtonsoft.Json;

public partial class Store
{
    [JsonProperty("protocols")]
    public List<CatalogProtocol> Protocols { get; set; } = new List<CatalogProtocol>();

    [JsonProperty("supplements")]
    public List<CatalogSupplement> Supplements { get; set; } = new List<CatalogSupplement>();

    /// <summary>
    /// Each customer's cart by customer id.
    /// </summary>
    [JsonProperty("carts")]
    public Dictionary<string, Cart> Carts { get; set; } = new Dictionary<string, Cart>();

    /// <summary>
    /// Each customer's assessment answers by customer id, then by question id (the signup's
    /// fixed rows 1020 gender and 1030 birth year, the questions from 1077, the medications 4800).
    /// </summary>
    [JsonProperty("assessment_answers")]
    public Dictionary<string, Dictionary<string, List<Answer>>> AssessmentAnswers { get; set; } = new Dictionary<string, Dictionary<string, List<Answer>>>();

    public CatalogProtocol FindProtocol(string id) => Protocols.FirstOrDefault(p => p.ProtocolId == id);

    /// <summary>
    /// A supplement by its NDC code, which is also its unique id.
    /// </summary>
    public CatalogSupplement FindSupplement(string ndc) =>
        Supplements.FirstOrDefault(s => s.NdcCode == ndc?.Trim() || s.UniqueId == ndc?.Trim());

    public Cart CartOf(string cid)
    {
        if (!Carts.TryGetValue(cid, out var cart))
            Carts[cid] = cart = new Cart();
        return cart;
    }

    public Dictionary<string, List<Answer>> AnswersOf(string cid)
    {
        if (!AssessmentAnswers.TryGetValue(cid, out var answers))
            AssessmentAnswers[cid] = answers = new Dictionary<string, List<Answer>>();
        return answers;
    }

    /// <summary>
    /// The protocols the customer's answers call for: each one some answer chose and no
    /// medication taken rules out, in catalogue order.
    /// </summary>
    public List<CatalogProtocol> Recommend(string cid)
    {
        var chosen = AnswersOf(cid).Values.SelectMany(a => a).Select(a => a.QuestionAnswerId).ToHashSet();
        return Protocols.Where(p => p.ForAnswers.Any(chosen.Contains) && !p.NotWith.Any(chosen.Contains)).ToList();
    }

    /// <summary>
    /// The prices of the protocols in the cart plus each supplement's unit price times its quantity.
    /// </summary>
    public decimal Subtotal(Cart cart) =>
        cart.Protocols.Select(FindProtocol).Where(p => p != null).Sum(p => Money(p.Price))
        + cart.Supplements.Sum(s => Money(FindSupplement(s.Key)?.UnitPrice) * s.Value);

    public PromoCode PromoOf(Cart cart) =>
        PromoCodes.FirstOrDefault(p => string.Equals(p.Code, cart.Promocode, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The cart's promo code takes its rate (percent) and its coupon amount off the subtotal, never
    /// more than the subtotal.
    /// </summary>
    public decimal Discount(Cart cart, decimal subtotal)
    {
        var promo = PromoOf(cart);
        return promo == null ? 0 : Math.Min(subtotal, Math.Round(subtotal * Money(promo.DiscountRate) / 100, 2) + Money(promo.CouponAmount));
    }

    public static decimal Money(string value) =>
        decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) ? amount : 0;

    public static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}

/// <summary>
/// A protocol on sale, with its pills, and the answers that bring it into a customer's
/// recommendations.
/// </summary>
public class CatalogProtocol : Protocol
{
    /// <summary>
    /// Answer ids, any of which recommends this protocol.
    /// </summary>
    [JsonProperty("for_answers")]
    public List<string> ForAnswers { get; set; } = new List<string>();

    /// <summary>
    /// Medication ids (answers to 4800), any of which keeps this protocol out.
    /// </summary>
    [JsonProperty("not_with")]
    public List<string> NotWith { get; set; } = new List<string>();
}

/// <summary>
/// A single supplement on sale (the shop's product), with the categories it belongs to.
/// </summary>
public class CatalogSupplement : Product
{
    [JsonProperty("categories")]
    public List<string> Categories { get; set; } = new List<string>();
}

public class Cart
{
    /// <summary>
    /// The ids of the protocols in the cart (the recommendations shown active).
    /// </summary>
    [JsonProperty("protocols")]
    public List<string> Protocols { get; set; } = new List<string>();

    /// <summary>
    /// The single supplements in the cart: NDC code to quantity.
    /// </summary>
    [JsonProperty("supplements")]
    public Dictionary<string, int> Supplements { get; set; } = new Dictionary<string, int>();

    /// <summary>
    /// The promo code the cart's discount comes from; signup gives the app's promo code.
    /// </summary>
    [JsonProperty("promocode")]
    public string Promocode { get; set; }
}
