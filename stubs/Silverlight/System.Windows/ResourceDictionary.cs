// Stand-in for Silverlight's System.Windows.ResourceDictionary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media.Animation;

namespace System.Windows
{
    public class ResourceDictionary : DependencyObject, IEnumerable
    {
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();

        internal FrameworkElement Owner;

        public int Count
        {
            get { return items.Count; }
        }

        public ICollection<object> Keys
        {
            get { return items.Keys; }
        }

        public ICollection<object> Values
        {
            get { return items.Values; }
        }

        public object this[object key]
        {
            get
            {
                object value;
                return items.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                items[key] = value;
                Adopt(value);
            }
        }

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

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        private void Adopt(object value)
        {
            Storyboard storyboard = value as Storyboard;
            if (storyboard != null && Owner != null)
                storyboard.Owner = Owner;
        }
    }
}
