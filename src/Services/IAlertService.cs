/*
 * Declares dialog, menu and model-output operations, and SetService for handing in a Prism dialog
 * service.
 */
using System;
using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.Model.General.Dialog;
using Prism.Services.Dialogs;

namespace ZalriVo.DeviceCheck.Services
{
    public interface IAlertService
    {
        void SetService(IDialogService dialogService);
        /// <summary>
        /// Both arguments default to null, so callers may omit either.
        /// </summary>
        void ShowDialog(DialogDto options = null, Action<string> resultAction = null);
        void ShowMenu();
        void WriteLine(BaseDto model);
    }
}
