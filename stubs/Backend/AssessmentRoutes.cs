// The stand-in service's assessment and recommendation routes: signup and the advisor
// check, the questions (the app's start id 1076 answers with the first) and their answers, the
// medications (question 4800), the recommendations worked out from the stored answers, the cart's
// protocols and supplements, the shop and its best sellers. State: Catalog.cs, the questions and
// medications below.
using System;
using System.Collections.Generic;
using System.Linq;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Medications;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.BusinessObjects.Model.Shop;
using Evlefen.BusinessObjects.Model.Upsell;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

public partial class Store
{
    /// <summary>
    /// The assessment's questions in the order they are asked.
    /// </summary>
    [JsonProperty("assessment_questions")]
    public List<AssessmentQuestion> Questions { get; set; } = new List<AssessmentQuestion>();

    [JsonProperty("medications")]
    public List<Medication> Medications { get; set; } = new List<Medication>();
}

/// <summary>
/// A question, asked only of the gender it names, or of everyone.
/// </summary>
public class AssessmentQuestion : QuestionModel
{
    [JsonProperty("for_gender")]
    public string ForGender { get; set; }
}

public static partial class BackendServer
{
    const string MedicationsQuestionId = "4800";

    /// <summary>
    /// The id the app asks for first: it answers with the first question of the path.
    /// </summary>
    const string StartQuestionId = "1076";

    /// <summary>
    /// The signup's fixed rows (gender, birth year and two zeros) are not questions of the assessment.
    /// </summary>
    const string GenderRow = "1020";

    static partial void MapAssessment(WebApplication app, Store store)
    {
        // The questions a customer of this gender is asked, in order.
        List<AssessmentQuestion> PathFor(string gender) =>
            store.Questions.Where(q => q.ForGender == null || string.Equals(q.ForGender, gender?.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();

        app.MapPost("/signup", async (HttpRequest request) =>
        {
            var signup = await Read<SignupRequestModel>(request);
            if (string.IsNullOrWhiteSpace(signup?.FirstName) || string.IsNullOrWhiteSpace(signup.Email) || !signup.Email.Contains('@'))
            {
                return Reply(new SignupResponseModel { Status = "Invalid signup", Data = new SignupResponseData { Message = "A first name and a valid email are needed." } });
            }
            var customer = store.FindByEmail(signup.Email);
            if (customer == null)
            {
                customer = new Customer
                {
                    Cid = (store.Customers.Select(c => long.TryParse(c.Cid, out var id) ? id : 0).DefaultIfEmpty(100000).Max() + 1).ToString(),
                    Profile = new ProfileInformation { Email = signup.Email.Trim() }
                };
                store.Customers.Add(customer);
                store.CartOf(customer.Cid).Promocode = store.ContactInfo?.AppPromocode;
            }
            customer.Profile.FirstName = signup.FirstName.Trim();
            var answers = store.AnswersOf(customer.Cid);
            foreach (var row in signup.Dataset ?? new List<Dataset>())
            {
                answers[row.QuestionId.ToString()] = new List<Answer> { new Answer { QuestionAnswerId = row.QuestionAnswerId.ToString(), ActualAnswer = row.Answer } };
            }
            return Reply(new SignupResponseModel
            {
                Success = true,
                Status = "Success",
                Data = new SignupResponseData
                {
                    Message = "Signed up",
                    Cid = customer.Cid,
                    Promocode = store.CartOf(customer.Cid).Promocode,
                    AppPromocode = store.ContactInfo?.AppPromocode
                }
            });
        });

        // Whether this email took the assessment before: then where to go on from, or, when the
        // sex differs from the one it was taken for, the website.
        app.MapGet("/advisor-check", (string email, string gender) =>
        {
            var customer = store.FindByEmail(email);
            var answers = customer == null ? null : store.AnswersOf(customer.Cid);
            if (answers == null || !store.Questions.Any(q => answers.ContainsKey(q.QuestionId.ToString())))
            {
                return Reply(new AdvisorCheckResponseModel { Status = "New customer", AdvisorCheckData = new AdvisorCheckData { Message = "No assessment was taken with this email." } });
            }
            string takenGender = answers.TryGetValue(GenderRow, out var row) ? row.FirstOrDefault()?.ActualAnswer : gender;
            bool genderMatch = string.Equals(takenGender, gender, StringComparison.OrdinalIgnoreCase);
            var path = PathFor(takenGender);
            var next = path.FirstOrDefault(q => !answers.ContainsKey(q.QuestionId.ToString()));
            string name = customer.Profile.FirstName;
            return Reply(new AdvisorCheckResponseModel
            {
                Success = true,
                Status = "Success",
                AdvisorCheckData = new AdvisorCheckData
                {
                    TakenAdvisor = true,
                    Cid = customer.Cid,
                    FirstName = name,
                    Gender = takenGender,
                    GenderMatch = genderMatch,
                    RedirectWeb = !genderMatch,
                    Title = genderMatch ? $"Welcome back, {name}!" : "Please continue on our website",
                    Message = next == null
                        ? "You have already completed the assessment with this email. See your recommendations again or retake the assessment."
                        : "You started the assessment with this email before. Continue where you left off or start again.",
                    YesButton = next == null ? "See Recommendations" : "Continue Previous Assessment",
                    NoButton = "Retake Assessment",
                    MaxQuestionId = (next ?? path.Last()).QuestionId
                }
            });
        });

        // One question; with previous=true the one asked before question_id, its earlier answers checked.
        app.MapGet("/assessment/question", (string question_id, string gender, bool previous, string c_id) =>
        {
            var path = PathFor(gender);
            int index = question_id?.Trim() == StartQuestionId ? 0 : path.FindIndex(q => q.QuestionId.ToString() == question_id?.Trim());
            if (index < 0)
            {
                return Reply(new AssessmentModel { Status = $"Unknown question {question_id}" });
            }
            if (previous)
            {
                index = Math.Max(0, index - 1);
            }
            var question = Copy<QuestionModel>(path[index]);
            question.CurrentSequence = index + 1;
            question.TotalCount = path.Count;
            question.FirstQuestion = index == 0;
            question.LastQuestion = index == path.Count - 1;
            var customer = store.FindById(c_id);
            if (previous && customer != null && store.AnswersOf(customer.Cid).TryGetValue(question.QuestionId.ToString(), out var earlier))
            {
                foreach (var option in question.AnswerOptions)
                    option.AnswerChecked = earlier.Any(a => a.QuestionAnswerId == option.AnswerId);
            }
            return Reply(new AssessmentModel { Success = true, Status = "Success", QuestionModel = question });
        });

        // Keeps a question's answers (the medications' ids for 4800) and names the next question.
        app.MapPost("/assessment/answers", async (HttpRequest request) =>
        {
            var answer = await Read<AnswerRequestModel>(request);
            var customer = store.FindById(answer?.Cid);
            if (customer == null)
            {
                return Reply(new AnswerResponseModel { Status = "Customer not found", Data = new AnswerResponseData { ResponseCode = "Customer not found" } });
            }
            var answers = answer.Answers ?? new List<Answer>();
            var path = PathFor(answer.Gender);
            int index = path.FindIndex(q => q.QuestionId.ToString() == answer.QuestionId?.Trim());
            bool medications = answer.QuestionId?.Trim() == MedicationsQuestionId;
            var options = medications
                ? store.Medications.Select(m => m.MedicationId)
                : index < 0 ? Enumerable.Empty<string>() : path[index].AnswerOptions.Select(o => o.AnswerId);
            if ((!medications && (index < 0 || answers.Count == 0)) || answers.Any(a => !options.Contains(a.QuestionAnswerId)))
            {
                return Reply(new AnswerResponseModel { Status = "Invalid answer", Data = new AnswerResponseData { ResponseCode = $"Invalid answer to question {answer.QuestionId}" } });
            }
            store.AnswersOf(customer.Cid)[answer.QuestionId.Trim()] = answers;
            bool last = medications || index == path.Count - 1;
            return Reply(new AnswerResponseModel
            {
                Success = true,
                Status = "Success",
                Data = new AnswerResponseData
                {
                    ResponseCode = "Success",
                    Progress = new Progress
                    {
                        LastQuestion = last,
                        CurrentQuestion = last ? int.Parse(MedicationsQuestionId) : path[index + 1].QuestionId,
                        SectionName = last ? "medications" : "assessment",
                        State = "answered"
                    }
                }
            });
        });

        app.MapGet("/medications", () => Reply(new MedicationsResponseModel
        {
            Success = true,
            Status = "Success",
            Data = new MedicationsResponseData { Medications = store.Medications }
        }));

        // Works out the recommendations from the answers and fills the cart's protocols with them.
        app.MapPost("/recommended-products", async (HttpRequest request) =>
        {
            var customer = store.FindById((await Read<GetRecommendationRequest>(request))?.Cid);
            if (customer == null)
            {
                return Reply(new KnowledgeCenterModel { Status = "Customer not found" });
            }
            var recommended = store.Recommend(customer.Cid);
            store.CartOf(customer.Cid).Protocols = recommended.Select(p => p.ProtocolId).ToList();
            var protocols = recommended.Select(p => Copy<Protocol>(p)).ToList();
            protocols.ForEach(p => p.InCart = true);
            return Reply(new KnowledgeCenterModel { Success = true, Status = "Success", Data = new KnowledgeCenterData { Protocols = protocols } });
        });

        // The recommended protocols, active when in the cart, then the cart's own supplements, and the cart's totals.
        app.MapGet("/recommendations", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer == null)
            {
                return Reply(new GetRecommendationsResponse { Status = "Customer not found", Data = new RecommendationsData() });
            }
            var cart = store.CartOf(customer.Cid);
            var shown = store.Recommend(customer.Cid).Union(cart.Protocols.Select(store.FindProtocol).Where(p => p != null));
            var protocols = shown.Select(p => new RecommendedProtocols
            {
                ProtocolId = p.ProtocolId,
                Active = cart.Protocols.Contains(p.ProtocolId) ? "1" : "0",
                ProtocolName = p.ProtocolName,
                Description = p.Description,
                TheWhy = p.TheWhy,
                Price = p.Price,
                NoOfSupplements = p.Pills.Count.ToString(),
                Products = p.Pills.Select(pill => Copy<Product>(pill)).ToList()
            }).ToList();
            if (cart.Supplements.Count > 0)
            {
                var added = cart.Supplements.Select(s => (supplement: store.FindSupplement(s.Key), quantity: s.Value)).Where(s => s.supplement != null).ToList();
                protocols.Add(new RecommendedProtocols
                {
                    ProtocolId = AddedSupplementsId,
                    Active = "1",
                    ProtocolName = "Supplements Added",
                    Price = Store.Money(added.Sum(s => Store.Money(s.supplement.UnitPrice) * s.quantity)),
                    NoOfSupplements = added.Count.ToString(),
                    Products = added.Select(s => { var product = Copy<Product>(s.supplement); product.Quantity = s.quantity.ToString(); return product; }).ToList()
                });
            }
            decimal subtotal = store.Subtotal(cart), discount = store.Discount(cart, subtotal);
            var promo = store.PromoOf(cart);
            return Reply(new GetRecommendationsResponse
            {
                Success = true,
                Status = "Success",
                Data = new RecommendationsData
                {
                    Cid = customer.Cid,
                    FirstName = customer.Profile.FirstName,
                    ActiveCount = protocols.Count(p => p.Active == "1").ToString(),
                    Protocols = protocols,
                    SubTotal = Store.Money(subtotal),
                    DiscountAmount = Store.Money(discount),
                    DiscountRate = promo?.DiscountRate ?? "0",
                    DiscountCartMessage = discount > 0 ? promo.DiscountMessage : string.Empty,
                    TotalAmount = Store.Money(subtotal - discount)
                }
            });
        });

        // active is the protocol's state as shown: "1" takes it out of the cart, anything else puts it in.
        app.MapPost("/cart/protocols", async (HttpRequest request, string active) =>
        {
            var change = await Read<AddRemoveFromCartRequestModel>(request);
            var customer = store.FindById(change?.Cid);
            var protocol = store.FindProtocol(change?.ProtocolId);
            if (customer == null || protocol == null)
            {
                return Reply(new AddRemoveFromCartResponseModel
                {
                    Status = "Not found",
                    Data = new CartData { Message = customer == null ? "Customer not found" : "This protocol is not available." }
                });
            }
            var cart = store.CartOf(customer.Cid);
            bool remove = active == "1";
            cart.Protocols.Remove(protocol.ProtocolId);
            if (!remove)
                cart.Protocols.Add(protocol.ProtocolId);
            return Reply(new AddRemoveFromCartResponseModel
            {
                Success = true,
                Status = "Success",
                Data = new CartData
                {
                    Message = $"{protocol.ProtocolName} has been {(remove ? "removed from" : "added to")} your cart.",
                    Subtotal = (double)store.Subtotal(cart)
                }
            });
        });

        // choice is "Add" or "Remove"; quantity defaults to one.
        app.MapPost("/cart/supplements/{choice}", async (HttpRequest request, string choice) =>
        {
            var change = await Read<AddRemoveSupplementToCartRequestModel>(request);
            var customer = store.FindById(change?.Cid);
            var supplement = store.FindSupplement(change?.NdcCode);
            bool add = choice == "Add";
            string problem = customer == null ? "Customer not found"
                : supplement == null ? "This supplement is not available."
                : !add && choice != "Remove" ? $"Unknown choice {choice}."
                : !add && !store.CartOf(customer.Cid).Supplements.ContainsKey(supplement.NdcCode) ? $"{supplement.ProductName} is not in your cart."
                : null;
            if (problem != null)
            {
                return Reply(new AddRemoveSupplementToCartResponseModel { Status = problem, Data = new AddRemoveToCartResponseData { Message = problem } });
            }
            var items = store.CartOf(customer.Cid).Supplements;
            int quantity = int.TryParse(change.Quantity, out var q) && q > 0 ? q : 1;
            items[supplement.NdcCode] = items.GetValueOrDefault(supplement.NdcCode) + (add ? quantity : -quantity);
            if (items[supplement.NdcCode] <= 0)
                items.Remove(supplement.NdcCode);
            return Reply(new AddRemoveSupplementToCartResponseModel
            {
                Success = true,
                Status = "Success",
                Data = new AddRemoveToCartResponseData { Message = $"{supplement.ProductName} has been {(add ? "added to" : "removed from")} your cart." }
            });
        });

        app.MapGet("/standing-order/check", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            string message = customer == null ? "Customer not found" : customer.StandingOrder != null ? "User has standing order" : "User has no standing order";
            return Reply(new CheckCustomerStandingOrderResponse { Success = customer != null, Status = message, Data = new CheckCustomerStandingOrderResponseData { Message = message } });
        });

        // The cart (its protocols, and its supplements as "Supplements Added") becomes the
        // customer's next order and is emptied.
        app.MapPost("/next-order", async (HttpRequest request) =>
        {
            var customer = store.FindById((await Read<ChangeNextOrderRequestModel>(request))?.Cid);
            var order = customer?.StandingOrder;
            var cart = customer == null ? null : store.CartOf(customer.Cid);
            string problem = customer == null ? "Customer not found" : order == null ? "You have no standing order to update." : cart.Protocols.Count + cart.Supplements.Count == 0 ? "Your cart is empty." : null;
            if (problem != null)
            {
                return Reply(new CheckCustomerStandingOrderResponse { Status = problem, Data = new CheckCustomerStandingOrderResponseData { Message = problem } });
            }
            order.Protocols = OrderProtocols(store, customer);
            Reprice(order);
            store.Carts[customer.Cid] = new Cart { Promocode = cart.Promocode };
            return Reply(new CheckCustomerStandingOrderResponse
            {
                Success = true,
                Status = "Success",
                Data = new CheckCustomerStandingOrderResponseData { Message = $"Your next order has been updated: {order.Protocols.Count} protocols, ${order.TotalAmount}." }
            });
        });

        // Every supplement, each with how many of it the customer's cart holds.
        app.MapGet("/shop/supplements", (string c_id) =>
        {
            var cart = store.FindById(c_id) == null ? new Cart() : store.CartOf(c_id);
            var products = store.Supplements.Select(s =>
            {
                var product = Copy<Product>(s);
                product.AddedQuantityCount = cart.Supplements.GetValueOrDefault(s.NdcCode).ToString();
                return product;
            }).ToList();
            return Reply(new ShoppingSupplementsResponse { Success = true, Status = "Success", Data = new ShoppingSupplementsData { Products = products } });
        });

        // The best sellers not yet in the customer's cart.
        app.MapGet("/best-sellers", (string c_id) =>
        {
            var cart = store.FindById(c_id) == null ? new Cart() : store.CartOf(c_id);
            return Reply(new BestSellingProductsModel
            {
                Success = true,
                Status = "Success",
                BestSellingProductsData = new BestSellingProductsData
                {
                    BestSellingProducts = store.Supplements.Where(s => s.BestSeller && !cart.Supplements.ContainsKey(s.NdcCode))
                        .Select(s => Copy<BestSellingProduct>(s)).ToList()
                }
            });
        });
    }

    /// <summary>
    /// A model read from another's JSON (same keys), so replies never share the catalogue's objects.
    /// </summary>
    static T Copy<T>(object model) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(model));
}
