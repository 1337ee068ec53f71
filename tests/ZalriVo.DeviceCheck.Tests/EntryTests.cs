/*
 * Tests the app's way in from a new phone. It covers the welcome slides, the phone-permission
 * request, and registering a Turkish number with an SMS code. It also covers automatic
 * registration elsewhere, a stored user going straight to Home, an unknown token and the offline
 * dialog. Each phone boots on a new temporary data folder unless the folder of an earlier boot is
 * passed in. Results are read from the screen, the phone's UserDbEntity row, the backend's Users
 * and the backend log.
 */
using Xunit;

namespace ZalriVo.DeviceCheck.Tests
{
    public class EntryTests
    {
        [Fact]
        public void The_app_starts_on_the_welcome_slides_in_English()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);

            // No tap is needed. The welcome slides are the first screen, and the test waits for
            // their Get started button.
            var screen = phone.WaitFor("Get started");

            Assert.Contains("== Welcome", screen);
            Assert.Contains("Check your phone's hardware in a few minutes", screen);
            Assert.Contains("What to check?", screen);
            Assert.Contains("Know the real condition of a phone", screen);
            Assert.Contains("] Skip", screen);
        }

        [Fact]
        public void Get_started_with_the_phone_permission_granted_opens_the_phone_page()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);

            phone.Tap("Get started");

            Assert.Contains("Your phone number", phone.WaitFor("== Phone"));
            // The permission is granted by default, and no request report is expected in the
            // output.
            Assert.DoesNotContain("Asks for the phoneState permission", phone.Printed);
        }

        [Fact]
        public void Skip_with_the_phone_permission_denied_asks_for_it_and_opens_the_phone_page()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            phone.Do("set permission.phoneState denied");

            phone.Tap("Skip");

            phone.WaitFor("== Phone");
            Assert.Contains("Asks for the phoneState permission: denied", phone.Printed);
        }

        /// <summary>
        /// From Welcome to the Phone page, with the number typed in.
        /// </summary>
        static void EnterNumber(Handset phone, string number)
        {
            phone.Tap("Get started");
            phone.WaitFor("== Phone");
            phone.Type(1, number);
        }

        /// <summary>
        /// Gives "number token", with "-" in place of a null token. When no user row exists the
        /// query yields null, as the empty-number test expects.
        /// </summary>
        static string StoredUser(Handset phone) =>
            phone.Query(db => db.ExecuteScalar<string>("select PhoneNumber || ' ' || ifnull(Token, '-') from UserDbEntity"));

        [Fact]
        public void A_number_in_Turkey_is_registered_and_the_code_page_opens()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            EnterNumber(phone, "5551234567");

            phone.Tap("Register");

            Assert.Contains("Enter the 4-digit code we sent you by SMS.", phone.WaitFor("== Code"));
            // The backend logs each SMS with its 4-digit code. SmsCode takes the last one sent to
            // the number.
            Assert.Matches(@"\d{4}", server.SmsCode("5551234567"));
            // After registering, the number is stored but there is no token until the code is
            // confirmed.
            Assert.Equal("5551234567 -", StoredUser(phone));
        }

        [Fact]
        public void An_empty_number_shows_the_validation_dialog_and_sends_nothing()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            EnterNumber(phone, "");

            phone.Tap("Register");

            Assert.Contains("Please enter all information.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");
            Assert.Contains("== Phone", phone.WaitFor("Register"));
            // A validation failure sends nothing, so the backend has no users and the phone stores
            // no row.
            Assert.Empty(server.Backend.Users);
            Assert.Null(StoredUser(phone));
        }

        /// <summary>
        /// Registered in Turkey, on the Code page with the SMS code at hand.
        /// </summary>
        static string OnCodePage(Server server, Handset phone)
        {
            EnterNumber(phone, "5551234567");
            phone.Tap("Register");
            phone.WaitFor("== Code");
            // The returned code is the one the backend logged for this number, so tests can type
            // it back.
            return server.SmsCode("5551234567");
        }

        static void TypeCode(Handset phone, string code)
        {
            // The Code page has four entries, one for each digit, so the code must be at least
            // four characters long.
            for (var i = 0; i < 4; i++)
                phone.Type(i + 1, code[i].ToString());
        }

        [Fact]
        public void The_code_from_the_SMS_stores_the_token_and_opens_Home()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            var code = OnCodePage(server, phone);

            TypeCode(phone, code);
            phone.Tap("Check");

            phone.WaitFor("== Home");
            // The token saved on the phone must be the one the backend gave the user for this
            // number.
            Assert.Equal("5551234567 " + server.Backend.Users["5551234567"].Token, StoredUser(phone));
        }

        [Fact]
        public void A_wrong_code_shows_the_servers_error_and_stays()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            var code = OnCodePage(server, phone);

            // Picks a code that surely differs from the one sent: 1111 when the SMS carried 0000,
            // and 0000 otherwise.
            TypeCode(phone, code == "0000" ? "1111" : "0000");
            phone.Tap("Check");

            Assert.Contains("The validation code is wrong.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");
            phone.WaitFor("] Check");
            Assert.Equal("5551234567 -", StoredUser(phone));
        }

        [Fact]
        public void Resend_sends_a_new_code_and_shows_success()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            OnCodePage(server, phone);

            phone.Tap("Resend");

            Assert.Contains("Success", phone.WaitFor("-- Dialog"));
            // Counts every SMS logged for the number: one for Register and one for Resend.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(server.Logged, "SMS to 5551234567").Count);
        }

        [Fact]
        public void A_phone_outside_Turkey_is_registered_automatically_and_Home_opens()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            phone.Do("set areaCode +44");
            // A +44 area code with country GB takes the automatic path, with no Phone or Code
            // page.
            phone.Do("set country GB");

            phone.Tap("Get started");

            phone.WaitFor("== Home");
            var key = Assert.Single(server.Backend.Users.Keys);
            // An automatic user is keyed by a 10-character alphanumeric id instead of a phone
            // number. That id is also what the phone stores as PhoneNumber.
            Assert.Matches("^[A-Za-z0-9]{10}$", key);
            Assert.Equal("GB", server.Backend.Users[key].Country);
            Assert.Equal(key + " " + server.Backend.Users[key].Token, StoredUser(phone));
        }

        [Fact]
        public void Without_an_area_code_the_telephony_dialog_opens_the_phone_page_again()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            phone.Do("set areaCode");

            phone.Tap("Get started");

            Assert.Contains("Please grant phone permission to continue.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");
            var screen = phone.WaitFor("Register");
            Assert.Contains("== Phone", screen);
            // After OK the Phone page is shown and no dialog remains open, and nothing has been
            // registered.
            Assert.DoesNotContain("-- Dialog", screen);
            Assert.Empty(server.Backend.Users);
        }

        /// <summary>
        /// Registers automatically and turns the phone off, leaving the user in its database.
        /// </summary>
        static string RegisteredFolder(Server server)
        {
            // Disposing the phone closes it and unloads its context. The temporary data folder
            // stays, with the registered user in its database.
            using var phone = Handset.OnHome(server);
            return phone.DataFolder;
        }

        [Fact]
        public void A_registered_user_goes_from_Welcome_to_Home_without_a_tap()
        {
            using var server = new Server();
            var folder = RegisteredFolder(server);

            using var phone = new Handset(server.Backend, folder);

            // Read at once, the screen still shows Welcome. The move to Home then happens with no
            // tap.
            Assert.Contains("== Welcome", phone.Screen);
            phone.WaitFor("== Home");
        }

        [Fact]
        public void A_token_the_server_does_not_know_stays_on_Welcome_and_Get_started_goes_to_Phone()
        {
            // The folder is registered with another backend, so this backend's Users don't know
            // its token and the registration check is refused.
            var folder = RegisteredFolder(new Server());
            using var server = new Server();
            using var phone = new Handset(server.Backend, folder);

            server.WaitFor("v1/registration/check: refused");
            // Half a second after the refusal, the output of the wait still shows Welcome.
            Assert.Contains("== Welcome", phone.Do("wait 0.5"));
            phone.Tap("Get started");

            phone.WaitFor("== Phone");
            Assert.Contains("v1/registration/check: refused", server.Logged);
        }

        [Fact]
        public void Offline_the_internet_dialog_closes_the_app()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            // With no network at boot, the app shows the internet dialog. Its OK closes the app,
            // and Dispose then skips closing it again.
            phone.Do("set network none");

            Assert.Contains("This app needs an active internet connection.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");

            Assert.Contains("The app has closed.", phone.Printed);
        }
    }
}
