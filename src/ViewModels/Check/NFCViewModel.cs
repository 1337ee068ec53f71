/*
 * Checks NFC by requesting access through Shiny's NFC manager and treating the reported access
 * state as the result; no tag is read. The first state received is mapped to success, not
 * supported, not enabled, denied or a general error, and the subscription is then disposed. Errors
 * and leaving the page also dispose it.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Shiny;
using Shiny.Nfc;
using ZalriVo.DeviceCheck.Model.Check;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Services.Permissions;

namespace ZalriVo.DeviceCheck.ViewModels.Check
{
    public class NFCViewModel : TestViewModelBase<NFCDto>, IObserver<AccessState>
    {
        private IDisposable _disposeNfc;
        private INfcManager _nfcManager;

        public NFCViewModel(INavigationService navigationService,
            IDialogService dialogService,
            IAlertService alertService,
            IPermissionService permissionService) : base(navigationService, dialogService, alertService, permissionService, 32, 33)
        {
        }

        public override void Do()
        {
            _nfcManager = ShinyHost.Resolve<INfcManager>();
            _disposeNfc = _nfcManager.RequestAccess().Subscribe(this);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            _disposeNfc?.Dispose();
            base.OnNavigatedFrom(parameters);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
            ExceptionOccured();
            _disposeNfc?.Dispose();
        }

        public void OnNext(AccessState value)
        {
            if (value == AccessState.Available)
            {
                Success(LocalizeService.Localize(AppResources.YourNFCSeemsToBeWorking));
            }
            else if (value == AccessState.NotSupported)
            {
                NotSupported();
            }
            else if (value == AccessState.NotSetup || value == AccessState.Disabled || value == AccessState.Restricted)
            {
                FeatureNotEnabled();
            }
            else if (value == AccessState.Denied)
            {
                Denied();
            }
            else
            {
                ExceptionOccured();
            }
            // Disposing after whichever branch ran means one state is handled per Do.
            _disposeNfc?.Dispose();
        }
    }
}
