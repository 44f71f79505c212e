/*
 * An ImageButton that toggles the ContextMenu held in DropDownContextMenu on each click. The menu
 * opens below the button with its right edge lined up with the button's right edge. isOpen_
 * records whether the menu is open, and the menu's Closed handler clears it when the menu closes
 * any other way, so the next click opens the menu again instead of closing it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SWANApplication.Views
{
    public sealed class DropDownMenuButton : ImageButton.Controls.ImageButton
    {
        /// <summary>
        /// Defaults to null, and clicks do nothing while it is null.
        /// </summary>
        public static readonly DependencyProperty DropDownContextMenuProperty =
                DependencyProperty.Register("DropDownContextMenu",
                typeof(ContextMenu), 
                typeof(DropDownMenuButton),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Set when the menu is opened from a click, and cleared by a second click or by the menu's
        /// Closed event.
        /// </summary>
        public bool isOpen_;
        /// <summary>
        /// Holds the menu that already has the Closed handler attached.
        /// </summary>
        private ContextMenu handledMenu_;

        public DropDownMenuButton()
        {
        }

        public ContextMenu DropDownContextMenu
        {
            get { return this.GetValue(DropDownContextMenuProperty) as ContextMenu; }
            set { this.SetValue(DropDownContextMenuProperty, value); }
        }

        private Rect GetRectOnScreen(UIElement control)
        {
            Point topLeftObjA =
                control.PointToScreen(new Point(0, 0));
            return new Rect(topLeftObjA.X,
                            topLeftObjA.Y,
                            control.RenderSize.Width,
                            control.RenderSize.Height);
        }

        /// <summary>
        /// Ignores the sizes and offset WPF passes in and uses the button's and menu's Width
        /// properties, which must be set explicitly. For example, a button at screen X 500 with
        /// width 100 and a menu of width 160 gives X = 500 - 60 = 440, so the menu's right edge
        /// sits at 600, just under the button.
        /// </summary>
        public CustomPopupPlacement[] PlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            Rect requestedBounds = GetRectOnScreen(this);
            double buttonWidth = this.Width;
            double dropDownWidth = DropDownContextMenu.Width;

            CustomPopupPlacement[] placements = new CustomPopupPlacement[1] { new CustomPopupPlacement () };
            placements[0].Point = new Point(requestedBounds.Left - (dropDownWidth - buttonWidth), requestedBounds.Bottom);
            return placements;
        }

        protected override void OnClick()
        {
            if (DropDownContextMenu == null)
                return;

            // The Closed handler is attached once per menu, on the first click with that menu set,
            // so repeated clicks do not stack handlers.
            if (handledMenu_ != DropDownContextMenu)
            {
                DropDownContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
                handledMenu_ = DropDownContextMenu;
            }
    
            // A click while the menu is open closes it.
            if (isOpen_)
            {
                DropDownContextMenu.IsOpen = false;
                isOpen_ = false;
                return;
            }

            // Custom placement is set on every open, so the callback positions the menu each time.
            DropDownContextMenu.Placement = PlacementMode.Custom;
            DropDownContextMenu.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(PlacementCallback);
            DropDownContextMenu.IsOpen = true;

            isOpen_ = true;
        }

        /// <summary>
        /// Also runs when the menu closes without a button click, keeping isOpen_ in step with the
        /// menu.
        /// </summary>
        void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            isOpen_ = false;
        }
    }
}
