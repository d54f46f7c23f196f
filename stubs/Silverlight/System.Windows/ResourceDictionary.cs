// Stand-in for Silverlight's System.Windows.ResourceDictionary.
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;

namespace System.Windows
{
    /// <summary>
    /// Unlike Silverlight's, this dictionary has no indexer, so stored resources cannot be read
    /// back.
    /// </summary>
    public class ResourceDictionary : DependencyObject
    {
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();

        internal FrameworkElement Owner;

        public void Add(object key, object value)
        {
            items.Add(key, value);
            Adopt(value);
        }

        public bool Contains(object key)
        {
            return items.ContainsKey(key);
        }

        public bool Remove(object key)
        {
            return items.Remove(key);
        }

        private void Adopt(object value)
        {
            Storyboard storyboard = value as Storyboard;
            if (storyboard != null && Owner != null)
                storyboard.Owner = Owner;
        }
    }
}
