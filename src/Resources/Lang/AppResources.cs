/*
 * Each property returns its own name as a string, a key that LocalizeService looks up in the resx
 * files. The global using makes the namespace visible in every file of the project, so pages and
 * view models name these keys without a using directive of their own.
 */
global using ZalriVo.DeviceCheck.Resources.Lang;

using System.Globalization;
using System.Resources;

namespace ZalriVo.DeviceCheck.Resources.Lang
{
    /// <summary>
    /// The app's texts, in AppResources.resx (English) and AppResources.tr.resx (Turkish). Each
    /// property gives its own key, which LocalizeService translates; ResourceManager looks the
    /// keys up in the current UI culture.
    /// </summary>
    public static class AppResources
    {
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// The base name is the namespace plus file name under which the build embeds
        /// AppResources.resx; if the namespace or file moves, this string must change with it, or
        /// every lookup throws MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager { get; } = new ResourceManager("ZalriVo.DeviceCheck.Resources.Lang.AppResources", typeof(AppResources).Assembly);

        /// <summary>
        /// Reading AboutUs yields the text "AboutUs", never the English wording; nothing is looked
        /// up until LocalizeService is given the key, so these getters cost no resource access.
        /// </summary>
        public static string AboutUs => nameof(AboutUs);

        /// <summary>
        /// Error keys such as this one can be the message of an AMException, which the user then
        /// sees translated.
        /// </summary>
        public static string AnUnknownExceptionHappenedPleaseTryAgain => nameof(AnUnknownExceptionHappenedPleaseTryAgain);

        public static string CanNotReadChargingStatePleaseTryAgain => nameof(CanNotReadChargingStatePleaseTryAgain);

        public static string EMail => nameof(EMail);

        public static string Error => nameof(Error);

        public static string FeatureIsNotEnabledOnYourDeviceEnableAndTryAgain => nameof(FeatureIsNotEnabledOnYourDeviceEnableAndTryAgain);

        public static string FeatureIsNotSupportedOnYourDevice => nameof(FeatureIsNotSupportedOnYourDevice);

        public static string Help => nameof(Help);

        public static string JustCheckHelpAction => nameof(JustCheckHelpAction);

        public static string LoadingPleaseWait => nameof(LoadingPleaseWait);

        public static string MerchandiserHelpAction => nameof(MerchandiserHelpAction);

        public static string NoRootOrJailbreakSignatureIsFound => nameof(NoRootOrJailbreakSignatureIsFound);

        public static string NumbersDoNotMatchPleaseTryAgainOrSkipTheTest => nameof(NumbersDoNotMatchPleaseTryAgainOrSkipTheTest);

        public static string OutOf5 => nameof(OutOf5);

        public static string PermissionError => nameof(PermissionError);

        public static string PleaseApproveYourBiometricPassHere => nameof(PleaseApproveYourBiometricPassHere);

        public static string PleaseConnectToAWirelessDeviceToCompleteThisTest => nameof(PleaseConnectToAWirelessDeviceToCompleteThisTest);

        public static string PleaseEnterAllInformation => nameof(PleaseEnterAllInformation);

        public static string PleaseGiveProperPermissionFromSettingsAndReturnToApp => nameof(PleaseGiveProperPermissionFromSettingsAndReturnToApp);

        public static string PleaseGiveTelephonyPermissionToContinue => nameof(PleaseGiveTelephonyPermissionToContinue);

        public static string PleaseGiveXPermissionFromTheSettingsAndReturnToApp => nameof(PleaseGiveXPermissionFromTheSettingsAndReturnToApp);

        public static string PleaseMoveTheDeviceFromChargerAndRestartTheTest => nameof(PleaseMoveTheDeviceFromChargerAndRestartTheTest);

        public static string RegisterAndCheckHelpAction => nameof(RegisterAndCheckHelpAction);

        public static string ShakeDetectionSeemsToBeWorking => nameof(ShakeDetectionSeemsToBeWorking);

        public static string Success => nameof(Success);

        public static string TestIsTimedOutPleaseTryAgain => nameof(TestIsTimedOutPleaseTryAgain);

        public static string ThisAppNeedsActiveInternetConnection => nameof(ThisAppNeedsActiveInternetConnection);

        public static string Version => nameof(Version);

        public static string WeCanNotCatchTheWordsYouSaidPleaseTryAgain => nameof(WeCanNotCatchTheWordsYouSaidPleaseTryAgain);

        /// <summary>
        /// The key is the property's name as written, so renaming the property, even by one letter,
        /// changes the key and needs the same rename in AppResources.resx and AppResources.tr.resx.
        /// </summary>
        public static string WeHaveToDoThisToApproveIfYourBiometricSensorsAreWoking => nameof(WeHaveToDoThisToApproveIfYourBiometricSensorsAreWoking);

        public static string Welcome => nameof(Welcome);

        /// <summary>
        /// The numbered Welcome keys are separate entries; nothing here builds a key from a number,
        /// so adding a fourth needs its own property and resx entries.
        /// </summary>
        public static string WelcomeViewModel1 => nameof(WelcomeViewModel1);

        public static string WelcomeViewModel2 => nameof(WelcomeViewModel2);

        public static string WelcomeViewModel3 => nameof(WelcomeViewModel3);

        public static string WhatToCheck => nameof(WhatToCheck);

        public static string Why => nameof(Why);

        public static string WouldYouLikeToWriteToUs => nameof(WouldYouLikeToWriteToUs);

        /// <summary>
        /// The Your...SeemsToBeWorking keys sit in alphabetical order with the rest; their order in
        /// this class has no effect on lookup.
        /// </summary>
        public static string YourAccelerometerSeemsToBeWorking => nameof(YourAccelerometerSeemsToBeWorking);

        public static string YourAmbientSeemsToBeWorking => nameof(YourAmbientSeemsToBeWorking);

        public static string YourBarometerSeemsToBeWorking => nameof(YourBarometerSeemsToBeWorking);

        public static string YourBatterySeemsToBeOK => nameof(YourBatterySeemsToBeOK);

        public static string YourBiometricSensorsSeemsToBeWorking => nameof(YourBiometricSensorsSeemsToBeWorking);

        public static string YourBluetoothSeemsToBeWorking => nameof(YourBluetoothSeemsToBeWorking);

        public static string YourButtonsSeemsToBeWorking => nameof(YourButtonsSeemsToBeWorking);

        public static string YourChargerSeemsToBeOK => nameof(YourChargerSeemsToBeOK);

        public static string YourCompassSeemsToBeWorking => nameof(YourCompassSeemsToBeWorking);

        public static string YourDeviceSeemsToBeRootedOrJailbroken => nameof(YourDeviceSeemsToBeRootedOrJailbroken);

        public static string YourFlashLightSeemsToBeWorking => nameof(YourFlashLightSeemsToBeWorking);

        /// <summary>
        /// Long keys are kept whole: nameof gives the full identifier, so the resx entry name must
        /// be this exact string, however long.
        /// </summary>
        public static string YourGpsDataIsComingFromAFakeServicePlaseCancelThatServiceAndTryAgain => nameof(YourGpsDataIsComingFromAFakeServicePlaseCancelThatServiceAndTryAgain);

        public static string YourGpsDataIsVeryOldPleaseGoOutWhereGpsIsAvailableAndTyrAgain => nameof(YourGpsDataIsVeryOldPleaseGoOutWhereGpsIsAvailableAndTyrAgain);

        public static string YourGpsSeemsToBeWorking => nameof(YourGpsSeemsToBeWorking);

        public static string YourGyroscopeSeemsToBeWorking => nameof(YourGyroscopeSeemsToBeWorking);

        public static string YourHumiditySeemsToBeWorking => nameof(YourHumiditySeemsToBeWorking);

        public static string YourMagnetometerSeemsToBeWorking => nameof(YourMagnetometerSeemsToBeWorking);

        public static string YourMicrophoneSeemsToBeWorking => nameof(YourMicrophoneSeemsToBeWorking);

        public static string YourNFCSeemsToBeWorking => nameof(YourNFCSeemsToBeWorking);

        public static string YourOrientationSeemsToBeWorking => nameof(YourOrientationSeemsToBeWorking);

        public static string YourProximitySeemsToBeWorking => nameof(YourProximitySeemsToBeWorking);

        /// <summary>
        /// Like every key here it holds no value of its own; the property only returns its name.
        /// </summary>
        public static string YourScoreIs => nameof(YourScoreIs);

        public static string YourSpeakersSeemsToBeWorking => nameof(YourSpeakersSeemsToBeWorking);

        public static string YourTemperatureSeemsToBeWorking => nameof(YourTemperatureSeemsToBeWorking);

        public static string YourTouchSeemsToBeWorking => nameof(YourTouchSeemsToBeWorking);

        public static string YourVibrationSeemsToBeWorking => nameof(YourVibrationSeemsToBeWorking);

        /// <summary>
        /// A new text needs a property here returning nameof itself and an entry of that name in
        /// both resx files; a key missing from the Turkish file falls back to the English text
        /// under ResourceManager's culture fallback.
        /// </summary>
        public static string YourWirelessSeemsToBeWorking => nameof(YourWirelessSeemsToBeWorking);
    }
}
