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
            Assert.DoesNotContain("Asks for the phoneState permission", phone.Output.ToString());
        }

        [Fact]
        public void Skip_with_the_phone_permission_denied_asks_for_it_and_opens_the_phone_page()
        {
            using var server = new Server();
            using var phone = new Handset(server.Backend);
            phone.Do("set permission.phoneState denied");

            phone.Tap("Skip");

            phone.WaitFor("== Phone");
            Assert.Contains("Asks for the phoneState permission: denied", phone.Output.ToString());
        }
    }
}
