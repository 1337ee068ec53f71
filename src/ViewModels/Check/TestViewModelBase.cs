/*
 * Shared base for the device test screens: a subclass fixes its test id and the id of the test
 * that follows, and implements Do with the actual check. StartCommand runs StartAction, which
 * marks the model started, records status 3, waits two seconds for most tests and then calls Do.
 * Do reports through the outcome helpers, each of which shows an error or success dialog and
 * records a status. Closing the dialog calls EndTest, which navigates back carrying the next test
 * id. Save writes the status locally and passes it on through Call.
 */
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Model.General;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Model.Test;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.SqLite;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public abstract class TestViewModelBase<T> : ViewModelBase where T : TestBaseDto, new()
    {
        private DelegateCommand _startCommand;

        public DelegateCommand StartCommand { get => _startCommand; set => SetProperty(ref _startCommand, value); }

        /// <summary>
        /// Navigation parameter key for the id of the test to run after this one; its value may be
        /// null when no next test is set.
        /// </summary>
        public static string NavigationParameterTestTypeIdNext = "TestTypeIdNext";

        private T _model;
        public readonly int TestTypeId;
        public readonly int? TestTypeIdNext;
        
        public T Model { get => _model; set => SetProperty(ref _model, value); }

        public TestViewModelBase(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService,
            int testTypeId,
            int? testTypeIdNext = null)
            : base(navigationService, dialogService, alertService, permissionService)
        {
            TestTypeId = testTypeId;
            TestTypeIdNext = testTypeIdNext;
            StartCommand = new DelegateCommand(StartAction);
            // The new() constraint lets each screen start with an empty model of its own type.
            Model = new T { };
        }

        public abstract void Do();

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Adds the next test id when leaving the page unless a caller already supplied one, so
            // an explicit value wins.
            parameters ??= new NavigationParameters();
            if (!parameters.ContainsKey(NavigationParameterTestTypeIdNext))
                parameters.Add(NavigationParameterTestTypeIdNext, TestTypeIdNext);

            base.OnNavigatedFrom(parameters);
        }

        public async void StartAction()
        {
            Model.TestStarted = true;

            Save(3);

            // Test ids 1, 2, 3, 6, 13, 14, 17, 20, 21, 22, 24 and 27 call Do at once. Any other
            // id, such as 12 or 9, waits 2000 ms after recording status 3.
            if (TestTypeId != 3 && TestTypeId != 2 && TestTypeId != 1 &&
                TestTypeId != 6 && TestTypeId != 14 && TestTypeId != 17 &&
                TestTypeId != 21 && TestTypeId != 24 && TestTypeId != 22 && TestTypeId != 20
                && TestTypeId != 13 && TestTypeId != 27)
                await Task.Delay(2000);

            Do();
        }

        /// <summary>
        /// Each outcome helper shows its dialog and records a status code at once, without waiting
        /// for the button: NotSupported 4, FeatureNotEnabled and Denied 5, ExceptionOccured 6,
        /// TimedOut 1, Fail 3, Success 2.
        /// </summary>
        public void NotSupported()
        {
            AlertService.ShowDialog(new DialogDto
            {
                DialogIconTypeId = "5",
                Title = AppResources.Error.Localize(),
                Message = AppResources.FeatureIsNotSupportedOnYourDevice.Localize(),
            }, button =>
            {
                EndTest();
            });

            Save(4);
        }

        public void FeatureNotEnabled()
        {
            AlertService.ShowDialog(new DialogDto
            {
                DialogIconTypeId = "5",
                Title = AppResources.Error.Localize(),
                Message = AppResources.FeatureIsNotEnabledOnYourDeviceEnableAndTryAgain.Localize(),
            }, button =>
            {
                EndTest();
            });

            Save(5);
        }

        public void Denied()
        {
            AlertService.ShowDialog(new DialogDto
            {
                DialogIconTypeId = "5",
                Title = AppResources.Error.Localize(),
                Message = AppResources.PleaseGiveProperPermissionFromSettingsAndReturnToApp.Localize(),
            }, button =>
            {
                EndTest();
            });

            Save(5);
        }

        public void ExceptionOccured()
        {
            AlertService.ShowDialog(new DialogDto
            {
                DialogIconTypeId = "5",
                Title = AppResources.Error.Localize(),
                Message = AppResources.AnUnknownExceptionHappenedPleaseTryAgain.Localize(),
            }, button =>
            {
                EndTest();
            });

            Save(6);
        }
        public void TimedOut()
        {
            AlertService.ShowDialog(new DialogDto
            {
                DialogIconTypeId = "5",
                Title = AppResources.Error.Localize(),
                Message = AppResources.TestIsTimedOutPleaseTryAgain.Localize(),
            }, button =>
            {
                EndTest();
            });

            Save(1);
        }

        public void Success(string message, object result = null)
        {
            // With an empty or whitespace message no dialog opens, so EndTest is not called and
            // nothing here navigates back. Status 2 is still saved with the result.
            if (!string.IsNullOrWhiteSpace(message))
            {
                AlertService.ShowDialog(new DialogDto
                {
                    DialogIconTypeId = "1",
                    Title = AppResources.Success.Localize(),
                    Message = message,
                }, button =>
                {
                    EndTest();
                });
            }

            Save(2, result);
        }

        public void Fail(string message)
        {
            AlertService.ShowDialog(new DialogDto
            {
                DialogIconTypeId = "5",
                Title = AppResources.Error.Localize(),
                Message = message
            }, button =>
            {
                EndTest();
            });

            Save(3);
        }

        public async void EndTest()
        {
            var parameters = new NavigationParameters();
            // Passes the next test id, possibly null, to the page navigated back to.
            parameters.Add(NavigationParameterTestTypeIdNext, TestTypeIdNext);

            await NavigationService.GoBackAsync(parameters);
        }

        public async void Save(int testStatusTypeId, object result = null)
        {
            // The row for this test is replaced, so only its latest status is kept.
            Database.Test.Save(new TestDbEntity
            {
                TestType = TestTypeId,
                TestStatus = testStatusTypeId
            });

            // Test 25 also records its status under 26, and test 6 under 7 and 8, so one run fills
            // these rows together.
            if (TestTypeId == 25)
            {
                Database.Test.Save(new TestDbEntity
                {
                    TestType = 26,
                    TestStatus = testStatusTypeId
                });
            }

            if (TestTypeId == 6)
            {
                Database.Test.Save(new TestDbEntity
                {
                    TestType = 7,
                    TestStatus = testStatusTypeId
                });

                Database.Test.Save(new TestDbEntity
                {
                    TestType = 8,
                    TestStatus = testStatusTypeId
                });
            }

            // Only test 13 sends its result text; for every other test ResultString is null. The
            // callback ignores the answer.
            await Call<TestResultDto, EmptyDto>("v1/test/save", new TestResultDto
            {
                TestTypeId = TestTypeId,
                TestStatusTypeId = testStatusTypeId,
                ResultString = TestTypeId == 13 ? result?.ToString() : null
            }, null, (answer, pageResult) => { }, null, false, true);
        }
    }
}
