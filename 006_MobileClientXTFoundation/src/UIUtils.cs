/*
 * Static helpers that walk WPF element trees without keeping any state of their own. Upward
 * searches follow VisualTreeHelper.GetParent until they reach a typed ancestor, a stop element or
 * the root. Downward searches recurse depth-first through VisualTreeHelper children and either
 * return the first match or lazily yield every match in pre-order. A logical-tree walk through
 * LogicalTreeHelper sits beside the visual walks. The items-control helpers combine
 * ItemContainerGenerator lookups with FindVisualChild to reach named elements inside data
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MobileClientXT.Foundation
{
    public class UIUtils
    {

        #region "FindParent"

        /// <summary>
        /// True when the calling thread's dispatcher is not the application's.
        /// Dispatcher.CurrentDispatcher creates a dispatcher for a thread that has none, so any
        /// worker thread yields true. Reading Application.Current.Dispatcher requires a running WPF
        /// application.
        /// </summary>
        public static bool InvokeRequired
        {
            get
            {
                return Dispatcher.CurrentDispatcher != System.Windows.Application.Current.Dispatcher;
            }
        }


        /// <summary>
        /// Returns the nearest visual ancestor of type T, never the element itself: if the element
        /// already is a T, the walk starts at its parent, so a Border nested in a Border yields the
        /// outer Border. The walk ends with null at the root or at the first parent that is not a
        /// UIElement, because the as-cast turns that parent into null.
        /// </summary>
        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;

            if (element as T != null)
            {
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            return null;
        }


        /// <summary>
        /// Unlike FindVisualParent, the element itself counts and is returned if it already is a T.
        /// The walk keeps DependencyObject references, so ancestors that are not UIElements do not
        /// end the search; null means the root was reached without a match.
        /// </summary>
        public static T FindParent<T>(FrameworkElement element) where T : FrameworkElement
        {
            DependencyObject parent = element;
            while (parent != null)
            {
                if (parent is T)
                {
                    return (T)parent;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        #endregion //FindParent

        #region "Visual"


        /// <summary>
        /// Lazily yields every visual descendant of type T in depth-first pre-order: each child
        /// comes before its own descendants, and siblings follow GetChild index order. A null
        /// argument yields nothing, and leaves end the recursion because their child count is zero.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }


        /// <summary>
        /// Findet im visualTree das erste Kind vom angegebenem Typ
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            T foundElement = null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Depth-first: a child that is not a T is searched completely before its next
                // sibling is examined, so a deep match under child 0 wins over a direct match at
                // child 1.
                foundElement = child as T;
                if (foundElement == null)
                {
                    foundElement = FindVisualChild<T>(child);
                    if (foundElement != null)
                    {
                        break;
                    }
                }
                else
                {
                    foundElement = (T)child;
                    break;
                }
            }
            return foundElement;
        }

        /// <summary>
        /// Finds the first descendant, depth-first, whose runtime type equals childType exactly, so
        /// subclasses do not match. When childName is given, its Name must also match. A child of
        /// the right type is never descended into, so a matching name nested under a same-type
        /// element with a different name is not found.
        /// </summary>
        public static DependencyObject FindChild(DependencyObject reference, string childName, Type childType)
        {
            DependencyObject foundChild = null;

            if (reference != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(reference);
                for (int i = 0; i < childrenCount; i++)
                {
                    var child = VisualTreeHelper.GetChild(reference, i);

                    // A match found in an earlier subtree ends the search, so later siblings
                    // cannot overwrite it.
                    if (child.GetType() != childType)
                    {
                        // recursive
                        foundChild = FindChild(child, childName, childType);
                        if (foundChild != null)
                        {
                            break;
                        }
                    }
                    else if (!string.IsNullOrEmpty(childName))
                    {
                        // Elements of the right type that are not FrameworkElements have no Name,
                        // so they are skipped whenever a name is required.
                        var frameworkElement = child as FrameworkElement;

                        if (frameworkElement != null && frameworkElement.Name == childName)
                        {
                            foundChild = child;
                            break;
                        }
                    }
                    else
                    {
                        // With no name given, the first element of the exact type wins.
                        foundChild = child;
                        break;
                    }
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Returns the element itself, or else the first depth-first descendant whose runtime type
        /// equals type exactly. ApplyTemplate runs on each FrameworkElement before its children are
        /// counted, so template parts of controls that have not been laid out yet exist and can be
        /// found. Children that are not Visuals become null and return null from the recursion.
        /// </summary>
        public static Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null) return null;
            if (element.GetType() == type) return element;
            Visual foundElement = null;
            if (element is FrameworkElement)
                (element as FrameworkElement).ApplyTemplate();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                foundElement = GetDescendantByType(visual, type);
                if (foundElement != null)
                    break;
            }
            return foundElement;
        }

        /// <summary>
        /// Walks up from the element itself until it meets a TSource or stopOn. Reaching stopOn
        /// returns null, so a TSource at or above stopOn is never returned. Leaving the UIElement
        /// chain also ends in null.
        /// </summary>
        public static UIElement GetParent<TSource>(UIElement element, UIElement stopOn)
        {
            while (element != null && !(element is TSource) && element != stopOn)
                element = VisualTreeHelper.GetParent(element) as UIElement;

            return element == stopOn ? null : element;
        }

        /// <summary>
        /// Recursively climbs while the parent is a UIElement and returns the last UIElement
        /// reached; an element without a parent returns itself.
        /// </summary>
        public static UIElement GetTopMostUIElement(UIElement element)
        {
            UIElement result = VisualTreeHelper.GetParent(element) as UIElement;
            return result != null ? GetTopMostUIElement(result) : element;
        }

        /// <summary>
        /// Finds the first top-level element bound to the popup.
        /// </summary>
        /// <param name="popup">The popup.</param>
        /// <returns>The first top-level element.</returns>
        public static FrameworkElement FindTopLevelElement(FrameworkElement popup)
        {
            FrameworkElement tmpPopup = popup;
            FrameworkElement element;
            // Same climb as GetTopMostUIElement, done in a loop and restricted to
            // FrameworkElements: it returns the last element whose visual parent is missing or is
            // not a FrameworkElement.
            do
            {
                element = tmpPopup;
                tmpPopup = VisualTreeHelper.GetParent(element) as FrameworkElement;
            } while (tmpPopup != null);

            return element;
        }

        /// <summary>
        /// Finds the parent window of a given item on the visual tree.
        /// </summary>
        /// <param name="child">A direct or indirect child of the
        /// queried item.</param>
        /// <returns>The first parent item that is a window. If no
        /// matching item can be found, null is being returned.</returns>
        public static Window GetParentWindow(DependencyObject child)
        {
            // The search begins at the visual parent, so the child itself is never returned even
            // if it is a Window. The recursion depth equals the number of ancestors visited.
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            //CHeck if this is the end of the tree
            if (parent == null)
            {
                return null;
            }

            Window parentAsWind = parent as Window;
            if (parentAsWind != null)
            {
                return parentAsWind;
            }
            else
            {
                //use recursion until it reaches a Window
                return GetParentWindow(parent);
            }
        }

        public static Window GetMobilWindow(DependencyObject child)
        {
            // Delegates to Window.GetWindow instead of walking visual parents as GetParentWindow
            // does.
            return Window.GetWindow(child);

        }

        /// <summary>
        /// Applies actOnChild to every visual descendant of type T in depth-first pre-order and
        /// returns how many were handled. For example, a StackPanel holding a Button and a Border
        /// that wraps a second Button returns 2 for T = Button. A null parent returns 0.
        /// </summary>
        public static int SetChildren<T>(DependencyObject parent, Action<T> actOnChild) where T : DependencyObject
        {
            int totalChilds = 0;
            if (parent == null)
            {
                return totalChilds;
            }

            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                T foundElement = child as T;
                if (foundElement != null)
                {
                    actOnChild.Invoke(foundElement);
                    totalChilds++;
                }

                // The recursion runs whether or not the child matched, so matches nested inside
                // other matches are handled and counted too.
                totalChilds += SetChildren<T>(child, actOnChild);
            }
            return totalChilds;
        }

        #endregion //Visual

        #region "Logical"

        public static IEnumerable<DependencyObject> GetAllLogicalChildren(DependencyObject parent)
        {
            // LogicalTreeHelper.GetChildren can return plain objects such as string content. These
            // are skipped and not descended into; only DependencyObjects are yielded and walked
            // further, depth-first.
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                DependencyObject dependencyObject = child as DependencyObject;
                if (dependencyObject == null)
                {
                    continue;
                }
                yield return dependencyObject;
                //Recursive iteration (DepthFirst)
                foreach (DependencyObject descendant in GetAllLogicalChildren(dependencyObject))
                {
                    yield return descendant;
                }
            }
        }


        #endregion //Logical

        #region "Mixed"

        public static IEnumerable<DependencyObject> GetAllVisibleChildren(DependencyObject parent)
        {
            // Yields every visual descendant in depth-first pre-order, whatever its Visibility,
            // and casts each child to Visual.
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                Visual child = (Visual)VisualTreeHelper.GetChild(parent, i);
                yield return child;
                //Recursive iteration (DepthFirst)
                foreach (DependencyObject descendant in GetAllVisibleChildren(child))
                {
                    yield return descendant;
                }
            }
        }

        #endregion //Mixed

        #region "Template and items controls"

        /// <summary>
        /// Takes the container generated for containedItem, finds the first ContentPresenter inside
        /// it, and then looks up contentElementName in that presenter's ContentTemplate. It returns
        /// default(T) when no container exists (for example, an item that was never generated),
        /// when no presenter is found, or when any step throws, such as a null template or a named
        /// element that is not a T, since the catch swallows every exception.
        /// </summary>
        public static T FindTemplateContentElementFromItemsControl<T>(ItemsControl itemsControl, string contentElementName, object containedItem) where T : UIElement
        {
            try
            {
                var container = itemsControl.ItemContainerGenerator.ContainerFromItem(containedItem);
                var contentPresenter = FindVisualChild<ContentPresenter>(container);
                if (contentPresenter == null)
                    return default(T);
                var contentTemplate = contentPresenter.ContentTemplate;
                return (T)contentTemplate.FindName(contentElementName, contentPresenter);
            }
            catch { }
            return default(T);
        }

        /// <summary>
        /// Same lookup as the item-based method, but the container is chosen by its index in the
        /// control's items; an index without a generated container gives default(T).
        /// </summary>
        public static T FindTemplateContentElementItemsControl<T>(ItemsControl itemsControl, string contentElementName, int containedItemIndex) where T : UIElement
        {
            try
            {
                var container = itemsControl.ItemContainerGenerator.ContainerFromIndex(containedItemIndex);
                var contentPresenter = FindVisualChild<ContentPresenter>(container);
                if (contentPresenter == null)
                    return default(T);
                var contentTemplate = contentPresenter.ContentTemplate;
                return (T)contentTemplate.FindName(contentElementName, contentPresenter);
            }
            catch { }
            return default(T);
        }


        public static void ScrollIntoView(ItemsControl control, object item)
        {
            // Only items whose container already exists are handled; for any other item the method
            // simply returns. BringIntoView asks the enclosing scroll host to show the container.
            var container = control.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
            if (container == null)
                return;
            container.BringIntoView();
        }


        #endregion //Template and items controls

        #region "Other"

        // check whether the mouse cursor is within the bounds of the bounds of the control associated with the adorner 
        public static bool IsMouseOverTarget(Visual target, Func<IInputElement, Point> getPosition)
        {
            // GetDescendantBounds is expressed in the target's own coordinate space, so
            // getPosition receives the target to produce the mouse point in that same space;
            // Mouse.GetPosition or an event's GetPosition both fit this delegate.
            Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
            Point mousePos = getPosition((IInputElement)target);
            return bounds.Contains(mousePos);
        }



        /// <summary>
        /// Setting a dependency property to the value it already holds raises no change, so the
        /// template is cleared and then restored to produce two real changes. Anything that reacts
        /// to the template changing, such as the validation error adorner, is refreshed this way.
        /// afterUpdateAction runs afterwards if it was given.
        /// </summary>
        public static void UpdateValidationErrorTemplate(DependencyObject dependencyObject, Action afterUpdateAction)
        {
            object obj = dependencyObject.GetValue(Validation.ErrorTemplateProperty);

            dependencyObject.SetValue(Validation.ErrorTemplateProperty, null);
            dependencyObject.SetValue(Validation.ErrorTemplateProperty, obj);

            if (afterUpdateAction != null)
            {
                afterUpdateAction();
            }
        }

        #endregion // Other
    }
}
