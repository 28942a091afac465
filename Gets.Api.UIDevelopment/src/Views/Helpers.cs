/*
 * Static searches over the visual tree and over TreeView containers. FindAncestor walks up through
 * visual parents, and FindChild does a depth-first search down. GetTreeViewItem and
 * GetParentTreeViewItem recurse through nested item containers. Before asking ContainerFromIndex
 * for child containers, they apply templates and, when no ItemsPresenter is found, force a layout
 * pass so those containers exist. Both stop at the first match in index order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Gets.Api.UIDevelopment.Views
{
    public static class Helpers
    {
        /// <summary>
        /// 親方向に最初に見つかるTに変換できる要素を取得
        /// </summary>
        public static T FindAncestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            // Returns the element itself when it is already a T; the walk ends with null at the
            // root or at an element that is not a Visual, which VisualTreeHelper.GetParent would
            // not accept.
            while (current != null && !(current is T))
            {
                if (current is Visual)
                {
                    current = VisualTreeHelper.GetParent(current);
                }
                else
                {
                    current = null;
                }
            }
            return (T)current;
        }


        /// <summary>
        /// 子孫方向に最初に見つかる
        /// 指定インターフェイスを実装しているものの取得を行う
        /// </summary>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            T result = default(T);

            // Depth-first, pre-order search: child i and its whole subtree are searched before
            // child i+1, and the parent itself is never returned; for parent -> [A -> [X], B],
            // where X and B are both T, the result is X.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child != null)
                {
                    result = child as T;
                    if (result != null)
                    {
                        break;
                    }

                    result = FindChild<T>(child);
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// itemに対するTreeViewItemを取得する
        /// </summary>
        public static TreeViewItem GetTreeViewItem(ItemsControl container, object item)
        {
            TreeViewItem result = null;
            if (container != null)
            {
                // Matches by reference on DataContext, which for a generated item container is its
                // data item; the as cast yields null when the matching container is not a
                // TreeViewItem.
                if (container.DataContext == item)
                {
                    return container as TreeViewItem;
                }

                // Applying the template creates the items host, so that containers for child items
                // can be generated.
                container.ApplyTemplate();

                // ApplyTemplateの後から取得できるアイテム
                ItemsPresenter presenter = (ItemsPresenter)container.Template.FindName("ItemsHost", container);
                if (presenter != null)
                {
                    presenter.ApplyTemplate();
                }
                else
                {
                    presenter = FindChild<ItemsPresenter>(container);
                    if (presenter == null)
                    {
                        // VirtualizingStackPanelの場合はレイアウト調整が必要
                        container.UpdateLayout();
                    }
                }

                for (int i = 0, n = container.Items.Count; i < n; ++i)
                {
                    // ContainerFromIndex returns null for items with no generated container, such
                    // as virtualised ones, and the recursive call returns null for a null
                    // container, so those branches are skipped.
                    TreeViewItem subContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);

                    result = GetTreeViewItem(subContainer, item);
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            return result;
        }


        public static ItemsControl GetParentTreeViewItem(ItemsControl container, object item)
        {
            ItemsControl result = null;
            if (container != null)
            {
                // Items.Contains compares data items, so the result is the container whose direct
                // children include item; for a top-level item that is the TreeView itself, which
                // is why the return type is ItemsControl.
                if (container.Items.Contains(item))
                {
                    return container;
                }

                container.ApplyTemplate();

                // ApplyTemplateの後から取得できるアイテム
                ItemsPresenter presenter = (ItemsPresenter)container.Template.FindName("ItemsHost", container);
                if (presenter != null)
                {
                    presenter.ApplyTemplate();
                }
                else
                {
                    presenter = FindChild<ItemsPresenter>(container);
                    if (presenter == null)
                    {
                        // VirtualizingStackPanelの場合は
                        // Item取得に失敗することがあるので、
                        // レイアウト調整を行う
                        container.UpdateLayout();
                    }
                }

                for (int i = 0, n = container.Items.Count; i < n; ++i)
                {
                    TreeViewItem subContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                    result = GetParentTreeViewItem(subContainer, item);
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            return result;
        }




    }
}
