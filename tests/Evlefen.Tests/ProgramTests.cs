using System.Linq;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.AddToPack;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// The My Program tab: the standing order, its protocols and supplements, adding to the pack.
    /// Each test starts its own backend, so the seeded pack is the same in every test: Jane's Essentials
    /// $15, Energy $10, Joint Support $21 and Supplements Added (Omega-3 $12), subtotal $58, discount $5.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Signs in and accepts the terms, so the phone lands on the tabbed home with the Order tab
        /// selected and the program page on screen.
        /// </summary>
        static Phone Jane(BackendFixture backend) => Phone.SignedIn(backend, "jane@example.com", "Vitamins#1");

        // Opens a protocol of the pack as its "See n supplements" link does.
        static void SeeSupplements(Phone phone, string protocolName)
        {
            // The "See n supplements" link is reached through the view model rather than a tap, so
            // the protocol is picked by name instead of by its position among several identical
            // links.
            var program = (MyProgramViewModel)phone.Screen.BindingContext;
            program.SeeSupplementsTapped.Execute(program.ListStandingOrder.First(p => p.ProtocolName == protocolName));
            // Lets the navigation the command starts finish, so the next Show prints the protocol
            // page and not the program page.
            phone.Host.Settle();
        }

        [Fact]
        public void TheStandingOrderShowsItsProtocolsAndAmounts()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            var screen = phone.Show();
            Assert.Contains("== MyProgramPage \"Order\" ==", screen);
            Assert.Contains("Hi Jane, here is your next pack", screen);
            // The subtotal is the sum of the four seeded protocols, 15 + 10 + 21 + 12 = 58; the
            // total is that less the $5 discount.
            Assert.Contains("Subtotal $58.00", screen);
            Assert.Contains("Discount -$5.00", screen);
            Assert.Contains("Total $53.00", screen);
            Assert.Contains("Label: Joint Support", screen);
            Assert.Contains("Label: Supplements Added", screen);
            Assert.True(phone.Settings.GetValueOrDefault("HasStandingOrderData", false));
            Assert.False(phone.Settings.GetValueOrDefault("ShouldGrayOutPages", true)); // on autoship
        }

        [Fact]
        public void WithoutAnOrderTheRecommendationsOrTheAssessmentShow()
        {
            using var backend = new BackendFixture();
            // The inner block disposes this phone, stopping its host, before the second customer's
            // phone starts on the same backend.
            using (var assessed = Phone.SignedIn(backend, "lena@example.com", "Fresh-Start9"))
            {
                var screen = assessed.Show();
                Assert.Contains("Label: Healthy Aging", screen);
                // No subtotal means no standing order was shown, only the assessed customer's
                // recommendations.
                Assert.DoesNotContain("Subtotal", screen);
                // A recommendation is not in a pack: removing it fails.
                Assert.Contains(strings.ProblemInSync, assessed.Do("tap REMOVE"));
            }
            using var fresh = Phone.SignedIn(backend, "omar@example.com", "Pack-2024");
            Assert.Contains("Looks like you haven't taken an assessment", fresh.Show());
            // Do returns what the host printed after the tap, so the name of the pushed page can
            // be checked straight from it.
            Assert.Contains("KycPage", fresh.Do("tap TAKE ASSESSMENT"));
        }

        [Fact]
        public void RemovingAProtocolReloadsThePackWithoutIt()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            // A plain "tap REMOVE" hits the first matching button, which belongs to the first
            // protocol listed.
            phone.Do("tap REMOVE"); // the first protocol, Essentials
            var screen = phone.Show();
            Assert.DoesNotContain("Essentials", screen);
            // Essentials costs $15: 58 − 15 = 43, and 43 − 5 discount = 38.
            Assert.Contains("Subtotal $43.00", screen);
            Assert.Contains("Total $38.00", screen);
        }

        [Fact]
        public void AnAddedSupplementIsRemovedOnItsProtocolPage()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            SeeSupplements(phone, "Supplements Added");
            Assert.Contains("KCDetailsPage", phone.Show());
            // The removal confirmation is an alert, so the host waits until it is answered before
            // returning to the program page.
            Assert.Contains("Omega-3 Fish Oil was removed from your pack.", phone.Do("tap REMOVE"));
            phone.Do("answer OK");
            var screen = phone.Show();
            Assert.Contains("MyProgramPage", screen);
            Assert.DoesNotContain("Supplements Added", screen); // its last pill went
            // Omega-3 costs $12: 58 − 12 = 46.
            Assert.Contains("Subtotal $46.00", screen);
        }

        [Fact]
        public void APillOfARecommendationIsAddedOnItsProtocolPage()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            phone.Do("tap ADD PROTOCOLS");
            Assert.Contains("KCDetailsPage", phone.Do("tap Immunity"));
            // The first ADD on the protocol page adds its first pill; the popup then shows the new
            // subtotal, 58 + 5 = 63.
            phone.Do("tap ADD"); // its first pill, Vitamin C $5
            var popup = phone.Show();
            Assert.Contains("Vitamin C 500 mg has been added to your order.", popup);
            Assert.Contains("Label: $63", popup);
            Assert.Contains("AddToPackPage", phone.Do("tap Add More"));
            Assert.Contains("KCDetailsPage", phone.Do("tap Immunity"));
            // "@2" picks the second button labelled ADD, the protocol's second pill; 63 + 4 = 67
            // is checked after View Order.
            phone.Do("tap ADD @2"); // Zinc $4
            Assert.Contains("MyProgramPage", phone.Do("tap View Order"));
            Assert.Contains("Subtotal $67.00", phone.Show());
        }

        [Fact]
        public void APillIsAddedFromTheShopAndRemovedFromItsDetails()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            phone.Do("tap SHOP SUPPLEMENTS");
            Assert.Contains("PillDetailPage", phone.Do("tap Melatonin"));
            var details = phone.Show();
            Assert.Contains("Helps you fall asleep.", details);
            Assert.Contains("Melatonin 3 mg Cellulose, rice flour", details);
            Assert.Contains("Button: [Add to pack]", details);

            phone.Do("tap Add to pack");
            var popup = phone.Show();
            Assert.Contains("Melatonin has been added to your order.", popup);
            Assert.Contains("Label: $62", popup);
            Assert.Contains("MyProgramPage", phone.Do("tap View Order"));
            Assert.Contains("Subtotal $62.00", phone.Show());

            SeeSupplements(phone, "Supplements Added");
            // Two "QTY 28" rows on the Supplements Added page prove Melatonin joined the protocol
            // that already held Omega-3.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(phone.Show(), "QTY 28").Count); // Omega-3 and Melatonin
            phone.Do("tap Melatonin");
            Assert.Contains("Button: [Remove]", phone.Show());
            Assert.Contains("Melatonin was removed from your pack.", phone.Do("tap Remove"));
            Assert.Contains("MyProgramPage", phone.Do("answer OK"));
            // Removing the pill brings the subtotal back to the seeded 58.
            Assert.Contains("Subtotal $58.00", phone.Show());
        }

        [Fact]
        public void AddingAPillWhoseDetailsDidNotLoadShowsASyncProblem()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            phone.Do("tap SHOP SUPPLEMENTS");
            // Blocks until the backend has stopped, so the pill details opened next never load.
            Task.Run(() => backend.Server.StopAsync()).Wait(); // the service goes away
            Assert.Contains("PillDetailPage", phone.Do("tap Melatonin"));
            Assert.Contains(strings.ProblemInSync, phone.Do("tap Add to pack"));
            // After the failed add the host is no longer busy, so the failure did not leave the
            // page waiting.
            Assert.False(phone.Host.Busy);
        }

        [Fact]
        public void AddToPackAddsARecommendationAndAFilteredSupplement()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            phone.Do("tap ADD PROTOCOLS");
            // Immunity is the only recommendation not already in the pack; adding it at $9 brings
            // the popup to 58 + 9 = 67.
            Assert.Contains("Label: Immunity", phone.Show()); // the one recommendation not in the pack
            phone.Do("tap AddProtocol");
            var popup = phone.Show();
            Assert.Contains("Immunity has been added to your order.", popup);
            Assert.Contains("Label: $67", popup);
            phone.Do("tap Add More");
            // With that recommendation added, the recommendations list has no rows left.
            Assert.DoesNotContain("row 0:", phone.Show());

            phone.Do("tap All Supplements");
            phone.Do("tap Filter by");
            Assert.Contains("CategoriesPopup", phone.Show());
            // Categories are drawn as frames, so tapping the first frame picks the first category.
            phone.Do("tap Frame"); // the first category, Immunity
            var filtered = phone.Show();
            Assert.Contains("Filter by Immunity", filtered);
            Assert.Contains("Label: Zinc", filtered);
            Assert.DoesNotContain("Melatonin", filtered);
            // The search is applied on top of the category filter, leaving Zinc as the row
            // AddSupplement acts on; 67 + 4 = 71.
            phone.Do("type Search zin");
            phone.Do("tap AddSupplement");
            Assert.Contains("Zinc has been added to your order.", phone.Show());
            Assert.Contains("Label: $71", phone.Show());
            // Clearing the filter brings back supplements of other categories, such as Melatonin.
            phone.Do("tap Clear Filter");
            Assert.Contains("Melatonin", phone.Show());

            phone.Do("tap View Order");
            var pack = phone.Show();
            Assert.Contains("Label: Immunity", pack);
            Assert.Contains("Subtotal $71.00", pack);
        }

        [Fact]
        public void ABestSellerIsAddedFromTheProgram()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            Assert.Contains("Label: Vitamin D3", phone.Show());
            // The first ADD on the program page belongs to the first best seller; 58 + 6 = 64.
            phone.Do("tap ADD"); // the first best seller, Vitamin D3 $6
            var screen = phone.Show();
            Assert.Contains("Subtotal $64.00", screen);
            // Searching only after "Supplements Added" ties the count to that protocol, now
            // Omega-3 plus Vitamin D3.
            Assert.Contains("See 2 supplements", screen.Substring(screen.IndexOf("Supplements Added")));
        }

        [Fact]
        public void TheProgramsActionsOpenTheirPagesAndReachTheDevice()
        {
            using var backend = new BackendFixture();
            using var phone = Jane(backend);
            Assert.Contains("KycPage", phone.Do("tap RETAKE ASSESSMENT"));
            phone.Do("back");
            Assert.Contains("MedicationsAssessmentPage", phone.Do("tap UPDATE MEDICATIONS"));
            Assert.Contains("MyProgramPage", phone.Do("back"));
            // The host prints the device actions it is asked for instead of performing them, so
            // mail, dial and browser requests can be matched as text.
            Assert.Contains("compose mail to info@vitapack.example", phone.Do("tap EMAIL US"));
            Assert.Contains("dial +15550100100", phone.Do("tap CALL US"));
            Assert.Contains("opened https://www.vitapack.example/refer/", phone.Do("tap REFER A FRIEND"));
        }

        // The service's answers the pages branch on: failures carry a message and no new subtotal.
        [Fact]
        public async Task PackChangesThatCannotApplyAreRefused()
        {
            // Disposed only when the method ends, so the backend outlives every await below.
            using var backend = new BackendFixture();
            IServiceModule service = new ServiceModule();
            // An unknown customer id still returns a model: Success false and the reason in
            // Data.ResponseMessage.
            var unknown = await service.GetStandingOrder("1");
            Assert.False(unknown.Success);
            Assert.Equal("Customer not found", unknown.Data.ResponseMessage);
            Assert.False((await service.GetKCDetails("nope")).Success);

            // Protocol 302 is already in the customer's pack, so adding it again is refused with a
            // message naming it.
            var twice = await service.AddRecommendedProtocol(new AddRemoveProtocolSuppRequest { Cid = "100234", ProtocolId = "302" });
            Assert.False(twice.Success);
            Assert.Equal("Energy is already in your pack.", twice.Message);
            // Customer 100871 has no standing order for a supplement to go into.
            var noOrder = await service.AddSupplement(new AddRemoveProtocolSuppRequest { Cid = "100871", NdcCode = "21008" });
            Assert.False(noOrder.Success);
            // This pill is not in protocol 302, so removing it from there fails.
            var elsewhere = await service.RemoveSupplement(new AddRemoveProtocolSuppRequest { Cid = "100234", NdcCode = "21002", ProtocolId = "302" });
            Assert.False(elsewhere.Success);

            // A protocol's price follows its pills.
            var removed = await service.RemoveSupplement(new AddRemoveProtocolSuppRequest { Cid = "100234", NdcCode = "21004", ProtocolId = "302" });
            Assert.True(removed.Success);
            // The pill removed costs $5: 58 − 5 = 53, and protocol 302 drops from $10 to $5.
            Assert.Equal(53, removed.SubTotal);
            var order = await service.GetStandingOrder("100234");
            Assert.Equal("5.00", order.Data.Protocols.First(p => p.ProtocolId == "302").Price);
            // The total is the new subtotal less the $5 discount: 53 − 5 = 48.
            Assert.Equal("48.00", order.Data.TotalAmount);
        }
    }
}
