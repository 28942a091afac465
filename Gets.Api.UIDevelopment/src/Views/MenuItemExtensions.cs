/*
 * An attached GroupName property that makes menu items behave like radio buttons. Setting a
 * non-empty name registers the item in a static dictionary and hooks its Checked and
 * PreviewMouseUp events, and clearing the name removes both. When one item is checked, every other
 * registered item with the same name is unchecked. A mouse-up on an item that is already checked
 * is swallowed, so the click does not uncheck it. The dictionary is static and holds the items
 * themselves, so an item stays registered until its GroupName is cleared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Gets.Api.UIDevelopment.Views
{
    /// <summary>
    /// ラジオボタング可能なメニューを作成する
    /// </summary>
    public class MenuItemExtensions : DependencyObject
    {
        /// <summary>
        /// ラジオボタン機能のON/OFF
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.RegisterAttached("GroupName", typeof(string), typeof(MenuItemExtensions),
            new PropertyMetadata(string.Empty, onGroupNameChanged));

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "see code contract")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="This method only for MenuItem")]
        public static void SetGroupName(MenuItem element, string value)
        {
            Contract.Requires<ArgumentNullException>(element != null, "element");
            // An empty name cannot be set through this accessor; taking an item out of its group
            // needs ClearValue or SetValue with an empty string.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(value), "value");

            element.SetValue(GroupNameProperty, value);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="See code contract")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="This method only for MenuItem")]
        public static string GetGroupName(MenuItem element)
        {
            Contract.Requires<ArgumentNullException>(element != null, "element");

            var result = element.GetValue(GroupNameProperty).ToString();
            return result;
        }

        static void onGroupNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var menuItem = d as MenuItem;
            if (menuItem != null)
            {
                var newValue = e.NewValue.ToString();
                var oldValue = e.OldValue.ToString();

                // An empty new name unregisters the item; this is harmless for an item never
                // registered, since Remove returns false and removing an unattached handler does
                // nothing.
                if (string.IsNullOrEmpty(newValue))
                {
                    removeCheckboxFromGrouping(menuItem);
                }
                else if (newValue != oldValue)
                {
                    // Moving to another group first unregisters the item, so the Add below does
                    // not fail on a duplicate key and the handlers are not attached twice.
                    if (!string.IsNullOrEmpty(oldValue))
                    {
                        removeCheckboxFromGrouping(menuItem);
                    }

                    elementToGroupNames.Add(menuItem, e.NewValue.ToString());
                    // The handlers are static methods, so the -= with a new delegate in
                    // removeCheckboxFromGrouping finds these same subscriptions.
                    menuItem.Checked += new RoutedEventHandler(menuItem_Checked);
                    menuItem.PreviewMouseUp += new MouseButtonEventHandler(menuItem_PreviewMouseUp);
                }
            }
        }

        static void removeCheckboxFromGrouping(MenuItem menuItem)
        {
            elementToGroupNames.Remove(menuItem);
            menuItem.Checked -= new RoutedEventHandler(menuItem_Checked);
            menuItem.PreviewMouseUp -= new MouseButtonEventHandler(menuItem_PreviewMouseUp);
        }

        /// <summary>
        /// 有効化したメニューアイテムが無効化されないようにする
        /// </summary>
        static void menuItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var menuItem = sender as MenuItem;
            // Only a mouse-up on an already checked item is marked handled; one on an unchecked
            // item goes through, and its Checked event runs the handler below.
            if (menuItem != null && menuItem.IsChecked)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// メニューアイテムを排他的に有効化する
        /// </summary>
        static void menuItem_Checked(object sender, RoutedEventArgs e)
        {
            // Checked is a routed event, so OriginalSource identifies the item that actually
            // changed even when the handler runs on another item the event passes through.
            var clickedMenuItem = e.OriginalSource as MenuItem;

            foreach (var elementToGroupNameMapping in elementToGroupNames)
            {
                // With A, B and C in group "view" and D in "sort", checking B unchecks A and C and
                // leaves D alone; setting IsChecked to false raises Unchecked, not Checked, so the
                // loop does not re-enter this handler.
                if (elementToGroupNameMapping.Key.Equals(clickedMenuItem) ||
                    elementToGroupNameMapping.Value != GetGroupName(clickedMenuItem))
                {
                    continue;
                }

                elementToGroupNameMapping.Key.IsChecked = false;
            }
        }

        /// <summary>
        /// Maps each registered item to its group name; the Checked handler scans all entries and
        /// compares each name with the clicked item's.
        /// </summary>
        static Dictionary<MenuItem, string> elementToGroupNames = new Dictionary<MenuItem, string>();
    }
}
