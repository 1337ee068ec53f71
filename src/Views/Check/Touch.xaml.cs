/*
 * Builds a touch-test screen: a grid of square cells fills the area under the navigation bar, and
 * the test passes once every cell has been touched. A delayed step builds the grid. Each cell gets
 * a capturing touch effect, and its view and status are stored in a dictionary keyed by row-major
 * index. The shared handler turns each press or move into a point, finds the cell under it and
 * marks that cell. When all cells are marked, it detaches every handler and reports success to the
 * bound view model.
 */
using ZalriVo.DeviceCheck.Helpers.TouchTracking;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.ViewModels.Check;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ZalriVo.DeviceCheck.Views.Check {
        [XamlCompilation (XamlCompilationOptions.Compile)]
        public partial class Touch : ContentPageBase {
                /// <summary>
                /// Keys run from 0 to cell count minus one in row-major order. The backward search
                /// in the touch handler depends on this order.
                /// </summary>
                readonly Dictionary<int, ViewWithStatus> _frames = new Dictionary<int, ViewWithStatus> ();

                public Touch () {
                        InitializeComponent ();
                        CreateFrames ();
                }

                async void CreateFrames () {
                        //Not Deleted Important
                        await Task.Delay (500);
                        // The grid is built on the main thread because the code runs after an
                        // awaited delay.
                        Device.BeginInvokeOnMainThread (() => {
                                var grid = new Xamarin.Forms.Grid () {
                                        ColumnSpacing = 0, RowSpacing = 0,
                                };

                                // The cell size is a sixth of the usable width, truncated. For a
                                // width of 360 and a height of 540, the size is 60, giving 6
                                // columns and 9 rows, which is 54 cells.
                                var frameSize = (int) (StyleService.Current.WholeAreaUnderNavBarWidth / 6.00);

                                var columnCount = (int) (StyleService.Current.WholeAreaUnderNavBarWidth / frameSize);
                                var rowCount = (int) (StyleService.Current.WholeAreaUnderNavBarHeight / frameSize);
                                // The extra unit is added after the counts are fixed, so it makes
                                // each cell larger but does not change how many cells fit. In the
                                // example, cells become 61 units while there are still 6 by 9 of
                                // them.
                                frameSize += 1;

                                //Create RowDefinition
                                for (var i = 0; i < rowCount; i++) {
                                        grid.RowDefinitions.Add (new RowDefinition { Height = frameSize });
                                }

                                //Create ColumnDefinition
                                for (var i = 0; i < columnCount; i++) {
                                        grid.ColumnDefinitions.Add (new ColumnDefinition { Width = frameSize });
                                }

                                var count = 0;
                                for (var i = 0; i < rowCount; i++) {
                                        for (var j = 0; j < columnCount; j++) {
                                                var frame = new PancakeView {
                                                        WidthRequest = frameSize,
                                                        HeightRequest = frameSize,
                                                        Border = new Border {
                                                                Thickness = 1,
                                                                Color = (Color) Application.Current.Resources["BackgroundColorButtonT"]
                                                        },
                                                        BackgroundColor = Color.Transparent
                                                };
                                                // Every cell shares one handler, and the handler
                                                // does not use the sender. It finds the touched cell
                                                // from the point's coordinates instead.
                                                var touch = new TouchEffect { Capture = true };
                                                touch.TouchAction += Effect_TouchAction;
                                                frame.Effects.Add (touch);

                                                Xamarin.Forms.Grid.SetRow (frame, i);
                                                Xamarin.Forms.Grid.SetColumn (frame, j);

                                                // Each cell starts unmarked. Success needs every
                                                // entry here to become marked.
                                                _frames.Add (count, new ViewWithStatus {
                                                        View = frame,
                                                        IsOk = false
                                                });
                                                grid.Children.Add (frame);
                                                count++;
                                        }
                                }

                                frameContainer.Children.Add (grid);

                        });
                }

                void Effect_TouchAction (object sender, TouchActionEventArgs args) {
                        try {
                                if (args.Type is TouchActionType.Moved or TouchActionType.Pressed) {
                                        // The 2-unit nudge lets a point that lies exactly on a
                                        // cell's origin still pass the strict less-than test
                                        // below.
                                        var touchX = args.Rect.X + 2;
                                        var touchY = args.Rect.Y + 2;

                                        if (args.Type is TouchActionType.Moved) {
                                                // For a move, the location is scaled by the display
                                                // density before it is added to the rect origin.
                                                // Presses use only the nudged rect origin.
                                                touchX = touchX + (args.Location.X *
                                                                   DeviceDisplay.MainDisplayInfo.Density);
                                                touchY = touchY + (args.Location.Y *
                                                                   DeviceDisplay.MainDisplayInfo.Density);
                                        }

                                        // Scanning from the highest index, the first cell whose
                                        // origin is above and left of the point is the cell
                                        // holding it. Later rows fail the Y test and later columns
                                        // fail the X test. Only that one cell is marked per event.
                                        for (var i = _frames.Count - 1; i >= 0; i--) {
                                                var cellRect = DependencyService.Get<IScreenService> ()
                                                        .GetScreenCoordinates (_frames[i].View);
                                                if (cellRect.X < touchX && cellRect.Y < touchY) {
                                                        _frames[i].View.BackgroundColor =
                                                                (Color) Application.Current.Resources["BackgroundColorButton"];
                                                        _frames[i].IsOk = true;
                                                        break;
                                                }
                                        }

                                        // Touching a cell again leaves it marked, so the count
                                        // only grows until it equals the total.
                                        if (_frames.Count (a => a.Value.IsOk) == _frames.Count) {
                                                foreach (var view in _frames) {
                                                        var effect =
                                                                view.Value.View.Effects.FirstOrDefault (a =>
                                                                        a.GetType () == typeof (TouchEffect));
                                                        if (effect is TouchEffect e) {
                                                                // Detaching the handlers stops later touches from
                                                                // calling Success a second time.
                                                                e.TouchAction -= Effect_TouchAction;
                                                        }
                                                }

                                                (BindingContext as TouchViewModel)
                                                        ?.Success (AppResources.YourTouchSeemsToBeWorking.Localize ());
                                        }
                                }
                        }
                        catch (Exception) {
                                // ignored
                        }
                }
        }
}
