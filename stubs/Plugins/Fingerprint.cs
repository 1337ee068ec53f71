// Stand-in for Plugin.Fingerprint: the stand-in phone's fingerprint sensor answers with the
// finger on it (the hardware value "finger": match, nomatch, or none for no sensor).
using System.Threading.Tasks;
using Hardware;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new Fingerprint();

        class Fingerprint : IFingerprint
        {
            public Task<bool> IsAvailableAsync() => Task.FromResult(!Values.Is("finger", "none"));

            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration config)
            {
                Values.Report("Fingerprint prompt: " + config.Title);
                return Task.FromResult(new FingerprintAuthenticationResult(Values.Is("finger", "match")));
            }
        }
    }

    namespace Abstractions
    {
        public interface IFingerprint
        {
            Task<bool> IsAvailableAsync();

            Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration config);
        }

        public class AuthenticationRequestConfiguration
        {
            /// <summary>
            /// The reason is dropped, while the plugin's configuration keeps it for its prompt.
            /// </summary>
            public AuthenticationRequestConfiguration(string title, string reason) => Title = title;

            public string Title { get; }
        }

        public class FingerprintAuthenticationResult
        {
            public FingerprintAuthenticationResult(bool authenticated) => Authenticated = authenticated;

            public bool Authenticated { get; }
        }
    }
}
