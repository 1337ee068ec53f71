/*
 * Checks the ear speaker by playing four random digits through it and asking the user to type them
 * back. Do builds the expected digit string while playing each sound in turn. CheckCommand runs
 * CheckAction, which compares the entered Model text with that string and reports success or
 * failure. An empty entry shows an error dialog without failing the check.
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
    public class SpeakerEarViewModel : TestViewModelBase<SpeakerEarDto>
    {
        DelegateCommand _checkCommand;

        public DelegateCommand CheckCommand
        {
            get { return _checkCommand; }
            set { SetProperty(ref _checkCommand, value); }
        }

        Random _random;
        string _createdNumbers;

        public SpeakerEarViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 3, 6)
        {
            CheckCommand = new DelegateCommand(CheckAction);
            _random = new Random();
        }

        public override async void Do()
        {
            _createdNumbers = string.Empty;

            for (int i = 0; i < 4; i++)
            {
                // Random.Next(1, 6) excludes 6, so each digit is 1 to 5. For draws 3, 1, 5, 2 the
                // expected string is "3152".
                int number = _random.Next(1, 6);
                _createdNumbers += number.ToString();
                // The value returned by the play call is awaited as milliseconds plus 300. The
                // loop below then polls every 500 ms until playback ends, so a digit does not
                // start while the previous one is still playing.
                await Task.Delay((int)DependencyService.Get<ISoundService>().PlayUsingEarSpeaker($"number{number}" + SettingService.SoundExtensionViaLanguage()) + 300);

                while (DependencyService.Get<ISoundService>().IsPlaying())
                {
                    await Task.Delay(500);
                }
            }
        }

        void CheckAction()
        {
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

            Success(LocalizeService.Localize(AppResources.YourSpeakersSeemsToBeWorking));
        }
    }
}
