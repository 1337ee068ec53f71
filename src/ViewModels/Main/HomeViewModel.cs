/*
 * Drives the home screen of the device tests. On construction it records the device's details
 * locally and posts them to the server, and TestCommand routes a test name to the page for that
 * test. On each arrival it either continues a run of all tests or rebuilds the test buttons from
 * stored results. TestHelper.AllRun is the shared flag tying these together: TestAction sets it
 * for the full run, and OnNavigatedTo clears it once no positive next test id arrives.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalriVo.DeviceCheck.Helpers;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Model.Device;
using ZalriVo.DeviceCheck.Model.General;
using ZalriVo.DeviceCheck.Model.Main;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.SqLite;
using static ZalriVo.DeviceCheck.SqLite.Database;
using ZalriVo.DeviceCheck.ViewModels.Check;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace ZalriVo.DeviceCheck.ViewModels.Main
{
    public class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Takes a test name as its parameter; see TestAction for the accepted names.
        /// </summary>
        private DelegateCommand<string> _testCommand;

        public DelegateCommand<string> TestCommand
        {
            get { return _testCommand; }
            set { SetProperty(ref _testCommand, value); }
        }


        /// <summary>
        /// Holds the icon per test id and the animation path; it is replaced as a whole each time
        /// the page is shown without continuing a run.
        /// </summary>
        private HomeDto _model;

        public HomeDto Model
        {
            get { return _model; }
            set { SetProperty(ref _model, value); }
        }

        public HomeViewModel(INavigationService navigationService, IDialogService dialogService, IAlertService alertService, IPermissionService permissionService
            ) : base(navigationService, dialogService, alertService, permissionService)
        {
            TestCommand = new DelegateCommand<string>(TestAction);

            // GetDeviceInfo is async void, so the constructor returns at once and the save and
            // upload run afterwards.
            GetDeviceInfo();
        }

        /// <summary>
        /// Reads seven device properties and saves each as a local record keyed by DeviceInfoTypeId
        /// 1 to 7. It then sends the same seven id/value pairs to the registration endpoint. The
        /// ids pair up as 1 model, 2 manufacturer, 3 name, 4 version, 5 platform, 6 idiom and 7
        /// device type, and the local records and the posted list must keep that same pairing.
        /// </summary>
        public async void GetDeviceInfo()
        {
            // Everything after this await runs only once the constructor has returned and 100 ms
            // have passed.
            await Task.Delay(100);

            var model = Xamarin.Essentials.DeviceInfo.Model;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 1,
                Value = model
            });

            var manufacturer = Xamarin.Essentials.DeviceInfo.Manufacturer;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 2,
                Value = manufacturer
            });

            var name = Xamarin.Essentials.DeviceInfo.Name;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 3,
                Value = name
            });

            var version = Xamarin.Essentials.DeviceInfo.VersionString;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 4,
                Value = version
            });

            // Platform, idiom and device type are not strings, so they are stored and sent through
            // ToString().
            var platform = Xamarin.Essentials.DeviceInfo.Platform;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 5,
                Value = platform.ToString()
            });

            var idiom = Xamarin.Essentials.DeviceInfo.Idiom;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 6,
                Value = idiom.ToString()
            });

            var type = Xamarin.Essentials.DeviceInfo.DeviceType;

            DeviceInfo.Save(new DeviceInfoDbEntity
            {
                DeviceInfoTypeId = 7,
                Value = type.ToString()
            });

            // Sent with no single entity and no success handler. Silence true leaves IsBusy
            // untouched, and validate false skips DTO validation. Because no error handler is
            // given, a failed upload shows the base class's error dialog.
            await Call<DeviceInfoDto, EmptyDto>("v1/registration/device-info",
                null,
                new List<DeviceInfoDto>
                {
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 1,
                        Value = model
                    },
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 2,
                        Value = manufacturer
                    },
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 3,
                        Value = name
                    },
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 4,
                        Value = version
                    },
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 5,
                        Value = platform.ToString()
                    },
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 6,
                        Value = idiom.ToString()
                    },
                    new DeviceInfoDto
                    {
                        DeviceInfoTypeId = 7,
                        Value = type.ToString()
                    }
                },
                null,
                null,
                false,
                true
                );
        }
        
        public async void TestAction(string test)
        {
            // An empty, whitespace or null name is treated as "all", so a parameterless command
            // starts the full run.
            if (string.IsNullOrWhiteSpace(test))
            {
                test = "all";
            }

            // Matching is exact and case-sensitive; a name not listed below matches no case and
            // the method does nothing. Each case passes a numeric string as the navigation target.
            switch (test)
            {
                case "all":
                    // Set before navigating so that later arrivals at this page carrying a
                    // positive next id are forwarded instead of rebuilding the buttons.
                    TestHelper.AllRun = true;
                    await NavigationService.NavigateAsync("1");
                    break;
                case "speaker":
                    await NavigationService.NavigateAsync("2");
                    break;
                case "speakerEar":
                    await NavigationService.NavigateAsync("3");
                    break;
                case "buttons":
                    await NavigationService.NavigateAsync("6");
                    break;
                case "wireless":
                    await NavigationService.NavigateAsync("9");
                    break;
                case "gps":
                    await NavigationService.NavigateAsync("11");
                    break;
                case "vibrate":
                    await NavigationService.NavigateAsync("12");
                    break;
                case "battery":
                    await NavigationService.NavigateAsync("13");
                    break;
                case "gyroscope":
                    await NavigationService.NavigateAsync("14");
                    break;
                case "accelerometer":
                    await NavigationService.NavigateAsync("17");
                    break;
                case "flashLight":
                    await NavigationService.NavigateAsync("19");
                    break;
                case "charger":
                    await NavigationService.NavigateAsync("20");
                    break;
                case "shake":
                    await NavigationService.NavigateAsync("24");
                    break;
                case "compass":
                    await NavigationService.NavigateAsync("21");
                    break;
                case "microphone":
                    await NavigationService.NavigateAsync("1");
                    break;
                case "root":
                    await NavigationService.NavigateAsync("29");
                    break;
                case "biometric":
                    await NavigationService.NavigateAsync("30");
                    break;
                case "bluetooth":
                    await NavigationService.NavigateAsync("10");
                    break;
                case "proximity":
                    await NavigationService.NavigateAsync("18");
                    break;
                case "barometer":
                    await NavigationService.NavigateAsync("23");
                    break;
                case "magnetometer":
                    await NavigationService.NavigateAsync("28");
                    break;
                case "temperature":
                    await NavigationService.NavigateAsync("31");
                    break;
                case "haptic":
                    await NavigationService.NavigateAsync("25");
                    break;
                case "orientation":
                    await NavigationService.NavigateAsync("27");
                    break;
                case "nfc":
                    await NavigationService.NavigateAsync("32");
                    break;
                case "humidity":
                    await NavigationService.NavigateAsync("33");
                    break;
                case "ambient":
                    await NavigationService.NavigateAsync("34");
                    break;
                case "touch":
                    await NavigationService.NavigateAsync("22");
                    break;
            }
        }


        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The next test id comes from the parameter key declared on TestViewModelBase.
            var next = parameters.GetValue<int>(TestViewModelBase<MicrophoneDto>.NavigationParameterTestTypeIdNext);
            // Continuing a full run: navigation goes straight to the next test page. The return
            // then skips the button rebuild and base.OnNavigatedTo, so status bar and screen
            // settings are not reapplied on this arrival.
            if (TestHelper.AllRun && next > 0)
            {
                NavigationService.NavigateAsync(next.ToString());
                return;
            }
            else
            {
                // Any arrival without a positive next id, or outside a full run, ends the run, so
                // a later return from a single test is not forwarded.
                TestHelper.AllRun = false;

                var buttons = new Dictionary<int, TestButtonDto>();
                // Test ids run from 1 to 34 and each id is added once, so Add never meets a
                // duplicate key; ids with no stored result still get a button.
                for (var i = 1; i <= 34; i++)
                {
                    var test = Test.Get(i);
                    // Tests 6, 7 and 8 share one combined status shown on all three buttons. It is
                    // 2 only when all three stored statuses are 2, 1 when none of them has a
                    // status, and 3 otherwise. For example, 6 = 2, 7 = 2 with 8 missing gives 3 on
                    // all three; 6 = 4 with the other two missing also gives 3; all three missing
                    // gives 1.
                    if (i == 6 ||
                        i == 7 ||
                        i == 8)
                    {
                        var firstStatus = Test.Get(6)?.TestStatus;
                        var secondStatus = Test.Get(7)?.TestStatus;
                        var thirdStatus = Test.Get(8)?.TestStatus;

                        if (firstStatus == 2 &&
                            secondStatus == 2 &&
                            thirdStatus == 2)
                        {
                            test = new TestDbEntity
                            {
                                TestType = i,
                                TestStatus = 2
                            };
                        }
                        else
                        {
                            if (!firstStatus.HasValue && !secondStatus.HasValue && !thirdStatus.HasValue)
                            {
                                test = new TestDbEntity
                                {
                                    TestType = i,
                                    TestStatus = 1
                                };
                            }
                            else
                            {
                                test = new TestDbEntity
                                {
                                    TestType = i,
                                    TestStatus = 3
                                };
                            }
                        }
                    }

                    // Tests 25 and 26 are combined the same way as a pair: 2 when both are 2, 1
                    // when neither has a status, and 3 for any other mix.
                    if (i == 25 || i == 26)
                    {
                        var litStatus = Test.Get(25)?.TestStatus;
                        var vibStatus = Test.Get(26)?.TestStatus;

                        if (litStatus == 2 &&
                            vibStatus == 2)
                        {
                            test = new TestDbEntity
                            {
                                TestType = i,
                                TestStatus = 2
                            };
                        }
                        else
                        {
                            if (!litStatus.HasValue && !vibStatus.HasValue)
                            {
                                test = new TestDbEntity
                                {
                                    TestType = i,
                                    TestStatus = 1
                                };
                            }
                            else
                            {
                                test = new TestDbEntity
                                {
                                    TestType = i,
                                    TestStatus = 3
                                };
                            }
                        }
                    }

                    // Status decides the icon: no record or 1 gives not-run, 2 gives OK and 4
                    // gives not-supported. Any other value, including 3 from the combined groups,
                    // gives the fail icon.
                    string image;
                    if (test == null || test.TestStatus == 1)
                        image = "resource://ZalriVo.DeviceCheck.Resources.Icons.testNotRun.png";
                    else if (test.TestStatus == 2)
                        image = "resource://ZalriVo.DeviceCheck.Resources.Icons.testOK.png";
                    else if (test.TestStatus == 4)
                        image = "resource://ZalriVo.DeviceCheck.Resources.Icons.testNotSupported.png";
                    else
                        image = "resource://ZalriVo.DeviceCheck.Resources.Icons.testFail.png";

                    buttons.Add(i, new TestButtonDto
                    {
                        Icon = image
                    });
                }

                // Assigning a new HomeDto raises one change notification for the whole model, so
                // the buttons and the animation update together.
                Model = new HomeDto()
                {
                    AnimationPath = "Resources.LottieAnims.control.json",
                    Buttons = buttons
                };
            }

            // Runs the base status bar and screen setup after the model is set; the forwarding
            // path never reaches this line.
            base.OnNavigatedTo(parameters);
        }
    }
}
