using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZalriVo.DeviceCheck.Tests
{
    public class FullRunTests
    {
        /// <summary>
        /// Waits for the success text, not for the dialog marker, then taps the first OK on the
        /// screen.
        /// </summary>
        static void Pass(Handset phone, string message)
        {
            phone.WaitFor(message);
            phone.Tap("OK");
        }

        [Fact]
        public void The_animation_runs_every_check_in_turn_and_Home_shows_their_statuses()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            Action<Handset> back = p => p.Do("back");
            // The entries must follow the order in which the app opens the pages, since each one
            // is awaited in turn. A page left out or moved would make the next wait time out.
            var chain = new (string Page, Action<Handset> Run)[]
            {
                ("Microphone", p => { p.Tap("Start"); p.WaitForReport("Microphone listening"); p.Do("say logo cinema taxi"); Pass(p, "Your microphone seems"); }),
                ("Speaker", back), ("SpeakerEar", back),
                ("Buttons", p => { p.Do("key volumeUp"); p.Do("key volumeDown"); p.Do("key power"); Pass(p, "Your buttons seem"); }),
                ("Wireless", back), ("Bluetooth", back), ("Gps", back),
                ("Vibrate", p => { p.Tap("Start"); Pass(p, "Your vibration motor seems"); }),
                ("Battery", back), ("Gyroscope", back), ("Accelerometer", back), ("Proximity", back), ("FlashLight", back),
                ("Charger", back), ("Compass", back), ("Touch", back), ("Barometer", back), ("Shake", back), ("Haptic", back),
                ("Orientation", back), ("Magnetometer", back),
                ("Root", p => { p.Tap("Start"); Pass(p, "No root or jailbreak"); }),
                ("Biometric", back), ("Temperature", back), ("NFC", back), ("Humidity", back),
                ("Ambient", p => { p.Tap("Start"); p.WaitForReport("The ambient sensor is on"); p.Do("sensor ambient 10"); p.Do("sensor ambient 500"); Pass(p, "Your ambient light sensor seems"); }),
            };

            // The animation tile is found by its text, "(animation control.json)".
            phone.Tap("(animation control.json)");
            foreach (var (page, run) in chain)
            {
                // The trailing space keeps "== Speaker " from matching the SpeakerEar page as
                // well.
                phone.WaitFor($"== {page} ");
                run(phone);
            }

            var home = phone.WaitFor("== Home");
            // Captures the name of each tile with the OK icon, in screen order. Tile names differ
            // from page names: Vibrate shows as Vibration, Root as Root / Jailbreak and Ambient as
            // Ambient light.
            var passed = Regex.Matches(home, @"\) ([^()]+) \(testOK\.png\)").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "Microphone", "Buttons", "Vibration", "Root / Jailbreak", "Ambient light" }, passed);
            Assert.Contains(") Compass (testNotRun.png)", home);
            phone.Do("wait 1");
            // After one more second the app must still show Home rather than opening another page.
            Assert.Contains("== Home", phone.Screen);
        }
    }
}
