using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// The Account tab and its screens on the stand-in host: the shipping summary and its items, logout, the
    /// profile and deleting the account, shipping and billing addresses, cards and the password change.
    /// </summary>
    public class AccountTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// The fixture is shared by every test in the class, and its Url is also used for direct
        /// calls to the service.
        /// </summary>
        readonly BackendFixture backend;

        public AccountTests(BackendFixture backend) => this.backend = backend;

        // Signs in on the login page; accepting the terms leads to the tabbed home, whose Account tab is shown.
        Phone OnAccountTab(string email, string password) => Phone.OnAccountTab(backend, email, password);

        // A customer signed in before: the app starts on the home page; the side menu's My Account section opens the item.
        Phone FromMenu(string customerId, string item, out string said)
        {
            var phone = Phone.Returning(backend, customerId);
            phone.Dismiss();
            phone.Do("menu");
            phone.Do("tap My Account");
            // said keeps the reply to the last tap, so a dialog raised when the item opens reaches
            // the caller.
            said = phone.Do("tap " + item);
            return phone;
        }

        /// <summary>
        /// Group 1 is the text in the first brackets after "action sheet: ", that is, the first
        /// choice offered. If nothing matches, the result is an empty string.
        /// </summary>
        static string FirstChoice(string actionSheet) => Regex.Match(actionSheet, @"action sheet: [^\[]*\[([^\]]+)\]").Groups[1].Value;

        [Fact]
        public void AccountTabShowsTheShippingSummaryAndEachItemOpensItsPage()
        {
            using var phone = OnAccountTab("jane@example.com", "Vitamins#1");
            var account = phone.Show();
            Assert.Contains("Label: Jane Doe", account);
            Assert.Contains("Deliver to - 1200 Congress Ave", account);
            Assert.DoesNotContain("REACTIVATE MY SUBSCRIPTION", account);

            // Each item must open its own page, and after Dismiss and back the account page must
            // be on top again. Checking this inside the loop makes a stray page fail at the item
            // that caused it.
            foreach (var (item, page) in new[]
            {
                ("Personal info", "EvlefenlInfoPage"), ("Payment & shipping", "PaymentShippingPage"), ("Change order date", "SchedulePage"),
                ("Track my order", "TrackingPage"), ("Reminders", "NotificationPage"), ("Delay or cancel subscription", "DelayCancelSubscriptionPage"),
                ("About Evlefen", "AboutPage"), ("Retake the assessment", "KycPage"), ("Edit", "BillingShippingPage")
            })
            {
                phone.Do("tap " + item);
                Assert.Equal(page, phone.Screen.GetType().Name);
                phone.Dismiss();
                phone.Do("back");
                Assert.Equal("MyAccountPage", phone.Screen.GetType().Name);
            }
            // Outside links are not followed; the host's OpenUriAction prints them as "opened"
            // followed by the address.
            Assert.Contains("opened https://www.vitaminstore.example/refer/", phone.Do("tap Refer a friend"));
            Assert.Contains("opened https://booking.appointy.com/supportdesk", phone.Do("tap Get help"));
            Assert.Contains("opened https://www.vitaminstore.example/TermsAndConditions.cfm", phone.Do("tap Terms and conditions"));
        }

        [Fact]
        public void WithoutAutoshipTheAccountIsGreyedAndOffersReactivation()
        {
            using var phone = OnAccountTab("omar@example.com", "Pack-2024");
            var account = phone.Show();
            // This customer has no autoship, so the account offers reactivation.
            Assert.Contains("REACTIVATE MY SUBSCRIPTION", account);
            // Omar has no shipping address yet: the summary stays empty.
            Assert.DoesNotContain("Deliver to", account);
        }

        [Fact]
        public void ReactivationWelcomesBackAndLeadsToTheOrderTab()
        {
            // Jane's subscription was cancelled (the cancel flow is the orders area's).
            using (var http = new HttpClient())
                Assert.True(http.PostAsync(backend.Url.TrimEnd('/') + "/orders/cancel", new StringContent("{\"c_id\":\"100234\",\"autoship\":false}")).Result.IsSuccessStatusCode);
            using var phone = OnAccountTab("jane@example.com", "Vitamins#1");
            phone.Do("tap REACTIVATE MY SUBSCRIPTION");
            var account = phone.Show();
            Assert.Contains("Welcome back, Jane!", account);
            Assert.DoesNotContain("REACTIVATE MY SUBSCRIPTION", account);
            phone.Do("tap SEE MY ORDER");
            // SEE MY ORDER selects the Order tab of the tabbed home.
            Assert.Contains("tabs: [Order] Nutritionist Account", phone.Show());
        }

        [Fact]
        public void LogoutAsksThenLeavesWelcomeAloneAndForgetsTheCustomer()
        {
            using var phone = OnAccountTab("jane@example.com", "Vitamins#1");
            Assert.Contains("Are you sure you want to logout?", phone.Do("tap Logout"));
            phone.Do("answer No");
            // Answering No leaves the account page in place.
            Assert.Equal("MyAccountPage", phone.Screen.GetType().Name);

            phone.Do("tap Logout");
            phone.Do("answer Yes");
            Assert.Equal("WelcomePage", phone.Screen.GetType().Name);
            // The logout leaves a single page on the navigation stack, so back has nowhere to
            // return to.
            Assert.Single(phone.Host.App.MainPage.Navigation.NavigationStack);
            Assert.Equal("", phone.Settings.GetValueOrDefault("CustomerID", ""));
            Assert.False(phone.Settings.GetValueOrDefault("IsTermsAndConditionAccepted", false));
            // The customer id is cleared and the terms flag reset, while the id is kept as
            // OldCustomerID.
            Assert.Equal("100234", phone.Settings.GetValueOrDefault("OldCustomerID", ""));
        }

        [Fact]
        public void ProfileOffersContactAndDeletingTheAccountTakesTheEmailedCode()
        {
            using var phone = OnAccountTab("paula@example.com", "Omega-3x");
            phone.Do("tap Personal info");
            var profile = phone.Show();
            Assert.Contains("Label: Paula", profile);
            Assert.Contains("Label: paula@example.com", profile);
            // The contact labels hand off to mail or the dialer, and the host prints either one.
            Assert.Contains("compose mail to", phone.Do("tap info@company.example"));
            Assert.Contains("dial ", phone.Do("tap +1 800-555-0100"));

            phone.Do("tap Delete account");
            phone.Do("tap Keep account");
            // Keep account returns to the profile page.
            Assert.Equal("EvlefenlInfoPage", phone.Screen.GetType().Name);

            phone.Do("tap Delete account");
            var mail = new StringWriter();
            var console = Console.Out;
            // The backend prints each code it sends to the console, so the console output is
            // captured here; finally restores it even if an assertion throws.
            Console.SetOut(mail);
            try
            {
                phone.Do("tap DELETE ACCOUNT");
                Assert.Contains("A code has been sent to paula@example.com.", phone.Do("tap Resend code."));
                phone.Do("answer OK");
            }
            finally
            {
                Console.SetOut(console);
            }
            var codes = Regex.Matches(mail.ToString(), @"code (\d+) sent to paula@example.com");
            // One code was sent on DELETE ACCOUNT and one on Resend.
            Assert.Equal(2, codes.Count);

            phone.Do("type Entry " + codes[0].Groups[1].Value);
            // The first code is refused once another has been sent, so only the newest code
            // deletes the account.
            Assert.Contains("The code is not correct", phone.Do("tap DELETE ACCOUNT"));
            phone.Do("answer OK");

            phone.Do("type Entry " + codes[1].Groups[1].Value);
            Assert.Contains("Your account has been deleted.", phone.Do("tap DELETE ACCOUNT"));
            phone.Do("answer OK");
            Assert.Equal("WelcomePage", phone.Screen.GetType().Name);
            Assert.Equal("", phone.Settings.GetValueOrDefault("CustomerID", ""));

            phone.Do("tap SIGN IN");
            phone.Do("type Enter your email address paula@example.com");
            phone.Do("type PassEntry Omega-3x");
            // The deleted account's email and password no longer sign in.
            Assert.Contains(strings.CheckEmailPassword, phone.Do("tap SIGN IN"));
        }

        [Fact]
        public void EditedShippingAddressShowsOnPaymentAndShipping()
        {
            using var phone = OnAccountTab("jane@example.com", "Vitamins#1");
            phone.Do("tap Payment & shipping");
            var summary = phone.Show();
            Assert.Contains("1200 Congress Ave\nApt 4B\nAustin, TX 78701\nUnited States", summary);
            // The address lines are joined by line breaks, and the card shows only its last four
            // digits after twelve Xs.
            Assert.Contains("XXXXXXXXXXXX1111", summary);

            phone.Do("tap Edit");
            Assert.Contains("Entry: 1200 Congress Ave (Address line 1)", phone.Show());
            Assert.Contains("dial +1 555 0100", phone.Do("tap BtnCall"));
            Assert.Contains("compose mail to care@evlefen.example", phone.Do("tap BtnEmail"));
            Assert.Contains("opened https://support.evlefen.example/chat", phone.Do("tap BtnChat"));
            phone.Do("type Address line 1 9 Lake St");
            phone.Do("type City Reno");
            // The first state offered is picked, and the label then reads back its name, so the
            // test does not depend on how the state list is ordered.
            phone.Do("answer " + FirstChoice(phone.Do("tap StatePicker")));
            var state = ((Label)phone.Screen.FindByName("StatePicker")).Text;
            phone.Do("type Zip code 89501");
            Assert.Contains("Your shipping address has been updated.", phone.Do("tap SAVE"));
            phone.Do("answer OK");

            Assert.Equal("PaymentShippingPage", phone.Screen.GetType().Name);
            // The edited line and city show; the state follows the comma.
            Assert.Contains("9 Lake St\nApt 4B\nReno, ", phone.Show());
            phone.Do("tap Edit");
            // Reopening the form shows the state that was saved.
            Assert.Equal(state, ((Label)phone.Screen.FindByName("StatePicker")).Text);
        }

        [Fact]
        public void AddressFormChecksCountryStateAndZip()
        {
            using var phone = OnAccountTab("jane@example.com", "Vitamins#1");
            phone.Do("tap Payment & shipping");
            // With @2 the tap goes to the Edit that opens the billing form.
            phone.Do("tap Edit @2");
            Assert.Contains("Billing address", phone.Show());
            // The state picker refuses to open before a country is chosen.
            Assert.Contains("Please select your country first", phone.Do("tap BillingStatePicker"));
            phone.Do("answer OK");

            phone.Do("pick Country United States");
            // Choosing the United States switches the zip entry to a numeric keyboard.
            Assert.Equal(Keyboard.Numeric, ((Entry)phone.Screen.FindByName("BillingZipCodeEntry")).Keyboard);
            phone.Do("type First name Jane");
            phone.Do("type Last name Doe");
            phone.Do("type Address line 1 7 Oak Ave");
            phone.Do("type City Denver");
            phone.Do("type Zip code 802");
            // With the zip short (802) and no state chosen, the state is reported first; the zip
            // is only refused once a state is picked.
            Assert.Contains("Please select your state", phone.Do("tap SAVE"));
            phone.Do("answer OK");
            phone.Do("answer " + FirstChoice(phone.Do("tap BillingStatePicker")));
            Assert.Contains("Please enter a valid zip code.", phone.Do("tap SAVE"));
            phone.Do("answer OK");
            // A failed save keeps the form open.
            Assert.Equal("BillingShippingPage", phone.Screen.GetType().Name);

            phone.Do("type Zip code 80205");
            Assert.Contains("Your billing address has been updated.", phone.Do("tap SAVE"));
            phone.Do("answer OK");
            Assert.Equal("PaymentShippingPage", phone.Screen.GetType().Name);
        }

        [Fact]
        public void PaymentsPageSavesACardAndTheBillingAddress()
        {
            using var phone = FromMenu("100640", "Payment", out _);
            var payments = phone.Show();
            Assert.Contains("Card ending in 1881", payments);
            Assert.Contains("Ravi Menon\n5 Elm Ct\nDenver, CO 80202\nUnited States", payments);

            phone.Do("tap Add a new card");
            phone.Do("type Card number 4242424242424242");
            phone.Do("type Name on card Ravi Menon");
            phone.Do("pick Month March");
            // A year two ahead keeps the card from being expired.
            phone.Do("pick Year " + (DateTime.Today.Year + 2));
            phone.Do("type Security code (CVV) 123");
            Assert.Contains("Is this your billing address?", phone.Do("tap SAVE CARD"));
            // Answering Yes keeps the billing address on file and saves the card.
            Assert.Contains("Your card ending in 4242 has been saved.", phone.Do("answer Yes"));
            phone.Do("answer OK");

            phone.Do("tap Edit");
            phone.Do("type First name Ravi");
            phone.Do("type Last name Menon");
            phone.Do("type Address line 1 40 Pine St");
            phone.Do("type City Boulder");
            phone.Do("pick Country United States");
            var states = phone.Screen.FindByName<Picker>("StatePicker");
            // Items[0] picks whatever state comes first once the country is set.
            phone.Do("pick StatePicker " + states.Items[0]);
            phone.Do("type Zip code 80301");
            Assert.Contains("Your billing address has been updated.", phone.Do("tap SAVE ADDRESS"));
            phone.Do("answer OK");
            var saved = phone.Show();
            Assert.Contains("Ravi Menon\n40 Pine St\nBoulder, ", saved);
            Assert.Contains("Card ending in 4242", saved);
        }

        // A card left when its billing address editor was closed is not sent with a later address.
        [Fact]
        public void CardLeftInAClosedAddressEditorIsNotSavedWithALaterAddress()
        {
            using var phone = FromMenu("100512", "Payment", out _);
            phone.Do("tap Add a new card");
            phone.Do("type Card number 4242424242424242");
            phone.Do("type Name on card Paula Reyes");
            phone.Do("pick Month March");
            phone.Do("pick Year " + (DateTime.Today.Year + 2));
            phone.Do("type Security code (CVV) 123");
            phone.Do("tap SAVE CARD");
            phone.Do("answer No, Edit my billing address");
            // This tap closes the billing editor while the typed card is still pending.
            phone.Do("tap SvgCachedImage @3");

            phone.Do("tap Edit");
            phone.Do("type First name Paula");
            phone.Do("type Last name Reyes");
            phone.Do("type Address line 1 9 Bay St");
            phone.Do("type City Salem");
            phone.Do("pick Country United States");
            phone.Do("pick StatePicker " + phone.Screen.FindByName<Picker>("StatePicker").Items[0]);
            phone.Do("type Zip code 97301");
            Assert.Contains("Your billing address has been updated.", phone.Do("tap SAVE ADDRESS"));
            phone.Do("answer OK");
            // The card on file still ends in 4444, so the pending card ending in 4242 was not sent
            // with the new address.
            Assert.Contains("Card ending in 4444", phone.Show());
        }

        [Fact]
        public void CardChecksOfTheAppAndTheService()
        {
            using var phone = FromMenu("100234", "Payment", out _);
            phone.Do("tap Add a new card");
            phone.Do("type Name on card Jane Doe");
            phone.Do("pick Month January");
            phone.Do("pick Year " + DateTime.Today.Year);
            phone.Do("type Security code (CVV) 123");

            // Expect types a number and saves. If the app asks about the billing address, it
            // answers Yes so the service's checks run too, then checks the message and closes the
            // dialog.
            void Expect(string number, string message)
            {
                phone.Do("type Card number " + number);
                var said = phone.Do("tap SAVE CARD");
                if (said.Contains("Is this your billing address?"))
                    said = phone.Do("answer Yes");
                Assert.Contains(message, said);
                phone.Do("answer OK");
            }
            // A number with dashes and an eight-digit number are refused before anything is asked.
            Expect("4111-1111-1111", "It should only contain numbers");
            Expect("41111111", "Please enter a valid card number");
            // This 16-digit number passes the format checks but is refused as not valid.
            Expect("4111111111111112", "The card number is not valid.");
            // January of this year is only in the past from February on, so in January the check
            // is skipped.
            if (DateTime.Today.Month > 1)
                Expect("4111111111111111", "The card has expired");
            // The year picker now shows the year picked.
            phone.Do($"pick {DateTime.Today.Year} {DateTime.Today.Year + 1}");
            phone.Do("type Security code (CVV) 12");
            // Once the date is valid, a two-digit CVV is refused.
            Expect("4111111111111111", "The card's security code (CVV) is not valid.");
            // The card on file is still the one ending in 1111, so no rejected card replaced it.
            Assert.Contains("Card ending in 1111", phone.Show());
        }

        [Fact]
        public void PaymentsWithoutAnOrderOffersToPlaceOne()
        {
            using var phone = FromMenu("100871", "Payment", out string said);
            // This customer has no order, so opening Payment asks at once whether to place one.
            Assert.Contains("Looks like you haven't placed an order with us.", said);
            // Yes opens an outside page.
            Assert.Contains("opened ", phone.Do("answer Yes"));
        }

        [Fact]
        public void ChangedPasswordIsTheOnlyOneLoginTakes()
        {
            using (var phone = FromMenu("100640", "Password", out _))
            {
                phone.Do("type Current password Zinc&Iron7");
                phone.Do("type New password Copper-99");
                phone.Do("type Confirm new password Copper-98");
                // With the correct current password, differing new passwords are refused.
                Assert.Contains("New passwords don't match", phone.Do("tap Change password"));
                phone.Do("answer OK");

                phone.Do("type Current password Zinc&Iron8");
                phone.Do("type Confirm new password Copper-99");
                // With the new passwords matching, a wrong current password is refused.
                Assert.Contains("Your current password is incorrect.", phone.Do("tap Change password"));
                phone.Do("answer OK");

                phone.Do("type Current password Zinc&Iron7");
                phone.Do("type New password Copper-99");
                phone.Do("type Confirm new password Copper-99");
                Assert.Contains("Your password has been changed.", phone.Do("tap Change password"));
            }
            // Each sign-in starts on its own fresh phone; reaching the terms page means the
            // password worked, so the old password must fail and the new one succeed.
            foreach (var (password, works) in new[] { ("Zinc&Iron7", false), ("Copper-99", true) })
            {
                using var phone = new Phone(backend);
                phone.Do("tap SIGN IN");
                phone.Do("type Enter your email address ravi@example.com");
                phone.Do("type PassEntry " + password);
                Assert.Equal(works, phone.Do("tap SIGN IN").Contains("TermsConditionsPage"));
            }
        }
    }
}
