// Stand-in for Silverlight's System.Windows.Controls.UIElementCollection (keeps Parent and the live tree up to date).
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Controls
{
    /// <summary>
    /// Silverlight's class is sealed and built on PresentationFrameworkCollection; this one derives
    /// from Collection&lt;UIElement&gt; and sets parents in its overrides.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            UIElement.SetParent(item, owner);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            UIElement item = this[index];
            base.RemoveItem(index);
            UIElement.ClearParent(item);
        }

        protected override void SetItem(int index, UIElement item)
        {
            UIElement old = this[index];
            UIElement.ClearParent(old);
            UIElement.SetParent(item, owner);
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            UIElement[] old = new UIElement[Count];
            CopyTo(old, 0);
            base.ClearItems();
            foreach (UIElement item in old)
                UIElement.ClearParent(item);
        }
    }
}
