/*
 * Checks the microphone by asking Shiny's speech recognizer for access and, if access is granted,
 * listening for phrases that must contain most of five target words. Each access state other than
 * Available maps to NotSupported, FeatureNotEnabled, Denied or a general error. The listening
 * subscription is kept in _listening, so a retry or leaving the page can end it.
 */
using System;
using System.Linq;
using System.Reactive;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Shiny;
using Shiny.SpeechRecognition;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class MicrophoneViewModel : TestViewModelBase<MicrophoneDto>
    {
        private IDisposable _listening;

        public MicrophoneViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 1, 2)
        {
        }

        public override async void Do()
        {
            var speech = ShinyHost.Resolve<ISpeechRecognizer>();
            var access = await speech.RequestAccess();
            if (access == AccessState.Available)
            {
                // Each recognised phrase is judged on its own; a phrase missing at least three of
                // the five target words fails the check. Trying again ends the earlier listening.
                _listening?.Dispose();
                _listening = speech.ListenUntilPause().Subscribe(phrase =>
                {
                    // Lower-casing and splitting on single spaces matches whole words only. For
                    // example, "Alarm cinema, logo" yields "alarm", "cinema," and "logo", so
                    // "cinema," with its comma does not match. A null phrase leaves splittedPhrase
                    // null, so every test below is false and the count stays 0.
                    var splittedPhrase = phrase?.ToLower().Split(' ');
                    var matchedWordCount = 0;

                    if (splittedPhrase?.FirstOrDefault(a => a == "alarm") != null || splittedPhrase?.FirstOrDefault(a => a == "alarm") != null)
                    {
                        matchedWordCount += 1;
                    }

                    // Each target word adds at most one, however often it is said. The second
                    // comparison accepts an alternate spelling where one is given, such as
                    // "sinema".
                    if (splittedPhrase?.FirstOrDefault(a => a == "cinema") != null || splittedPhrase?.FirstOrDefault(a => a == "sinema") != null)
                    {
                        matchedWordCount += 1;
                    }

                    if (splittedPhrase?.FirstOrDefault(a => a == "design") != null || splittedPhrase?.FirstOrDefault(a => a == "dizayn") != null)
                    {
                        matchedWordCount += 1;
                    }

                    if (splittedPhrase?.FirstOrDefault(a => a == "logo") != null || splittedPhrase?.FirstOrDefault(a => a == "logo") != null)
                    {
                        matchedWordCount += 1;
                    }

                    if (splittedPhrase?.FirstOrDefault(a => a == "taxi") != null || splittedPhrase?.FirstOrDefault(a => a == "taksi") != null)
                    {
                        matchedWordCount += 1;
                    }

                    // Example: "taxi logo design" gives 3 and reports success, while "taxi logo"
                    // gives 2 and reports Fail.
                    if (matchedWordCount >= 3)
                    {
                        Success(LocalizeService.Localize(AppResources.YourMicrophoneSeemsToBeWorking));
                    }
                    else
                    {
                        Fail(LocalizeService.Localize(AppResources.WeCanNotCatchTheWordsYouSaidPleaseTryAgain));
                    }
                },
                exception =>
                {
                    // Any error from the recognizer, whatever its kind, is reported as a time-out.
                    TimedOut();
                });
            }
            else if (access == AccessState.NotSupported)
            {
                NotSupported();
            }
            else if (access == AccessState.Disabled)
            {
                FeatureNotEnabled();
            }
            else if (access == AccessState.Denied)
            {
                Denied();
            }
            else
            {
                // Access states not matched above, such as Restricted or NotSetup, fall through to
                // the general error.
                ExceptionOccured();
            }
        }

        /// <summary>
        /// Stops listening when the user leaves the page, so no result arrives after it.
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _listening?.Dispose();

            base.OnNavigatedFrom(parameters);
        }
    }
}
