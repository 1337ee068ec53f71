/*
 * Checks the loudspeaker by playing four random digits and asking the user to enter them. Do
 * resets and rebuilds the expected digit string while each sound plays in turn. CheckCommand runs
 * CheckAction, which compares the Model text with that string. An empty entry brings up an error
 * dialog and leaves the check open. A mismatch reports failure, and an exact match reports
 * success.
 */
using System;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class SpeakerViewModel : TestViewModelBase<SpeakerDto>
    {
        DelegateCommand _checkCommand;

        public DelegateCommand CheckCommand
        {
            get { return _checkCommand; }
            set { SetProperty(ref _checkCommand, value); }
        }

        Random _random;
        string _createdNumbers;

        public SpeakerViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 2, 3)
        {
            CheckCommand = new DelegateCommand(CheckAction);
            _random = new Random();
        }

        public override async void Do()
        {
            // Resetting the string on each Do makes a retry expect only the new digits.
            _createdNumbers = string.Empty;

            for (int i = 0; i < 4; i++)
            {
                // The upper bound 6 is exclusive, so digits run from 1 to 5. Draws 2, 5, 1, 4 give
                // "2514" and play number2, number5, number1 and number4.
                int number = _random.Next(1, 6);
                _createdNumbers += number.ToString();
                await Task.Delay((int)DependencyService.Get<ISoundService>().PlayUsingSpeaker($"number{number}" + SettingService.SoundExtensionViaLanguage()) + 300);

                while (DependencyService.Get<ISoundService>().IsPlaying())
                {
                    await Task.Delay(500);
                }
            }
        }

        void CheckAction()
        {
            // The comparison is exact string equality, so "2514" matches only "2514". An entry
            // with spaces or other separators fails.
            string selectedNumbers = Model.ToString();
            if (string.IsNullOrEmpty(selectedNumbers))
            {
                AlertService.ShowDialog(new DialogDto() { DialogIconTypeId = "5", Title = LocalizeService.Localize(AppResources.Error), Message = LocalizeService.Localize(AppResources.PleaseEnterAllInformation) });
                return;
            }
            else if (selectedNumbers != _createdNumbers)
            {
                Fail(LocalizeService.Localize(AppResources.NumbersDoNotMatchPleaseTryAgainOrSkipTheTest));
                return;
            }

            Success(AppResources.YourSpeakersSeemsToBeWorking.Localize());
        }
    }
}
