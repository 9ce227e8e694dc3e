/*
 * Searches a WPF visual tree for descendants of a given element type. The public overloads create
 * a list, and the private recursive method fills it depth-first, optionally filtering each
 * candidate through a predicate. HasChildrenByType builds the full list and reports whether it is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GraphViewer
{
    public static class Extensions
    {
        public static List<T> GetChildrenByType<T>(this UIElement element) where T : UIElement
        {
            return GetChildrenByType<T>(element, null);
        }

        public static List<T> GetChildrenByType<T>(this UIElement element, Func<T,bool> condition) where T : UIElement
        {
            //元素元素的某个子类的列表
            List<T> results = new List<T>();
            GetChildrenByType(element, condition, results);
            return results;
        }

        private static void GetChildrenByType<T>(UIElement element, Func<T,bool> condition, List<T> results) where T : UIElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                // A child that is not a UIElement is skipped together with its whole subtree,
                // because the recursion only follows UIElements.
                UIElement visualChild = VisualTreeHelper.GetChild(element, i) as UIElement;
                if (visualChild != null)
                {
                    T result = visualChild as T;
                    if (result != null)
                    {
                        if (condition == null)
                        {
                            results.Add(result);
                        }
                        else if (condition(result))
                        {
                            results.Add(result);
                        }
                    }
                    // The recursion continues below every UIElement child, matched or not, so
                    // results come in depth-first pre-order and include matches nested inside
                    // other matches.
                    GetChildrenByType(visualChild, condition, results);
                }
            }
        }

        public static bool HasChildrenByType<T>(this UIElement element, Func<T,bool> condition) where T : UIElement
        {
            List<T> list = element.GetChildrenByType(condition);
            return (list.Count!=0);
        }
    }

}
