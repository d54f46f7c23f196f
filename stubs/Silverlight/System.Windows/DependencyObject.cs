// Stand-in for Silverlight's System.Windows.DependencyObject / DependencyProperty (headless property store).
using System;
using System.Collections.Generic;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            PropertyChangedCallback = propertyChangedCallback;
        }

        public object DefaultValue { get; private set; }
        public PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
    }

    public class DependencyProperty
    {
        internal string Name;
        internal Type PropertyType;
        internal PropertyMetadata Metadata;

        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            Name = name;
            PropertyType = propertyType;
            Metadata = metadata ?? new PropertyMetadata(null);
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(name, propertyType, ownerType, typeMetadata);
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return new DependencyProperty(name, propertyType, ownerType, defaultMetadata);
        }

        internal object DefaultValue
        {
            get
            {
                if (Metadata.DefaultValue != null || !PropertyType.IsValueType)
                    return Metadata.DefaultValue;
                return Activator.CreateInstance(PropertyType);
            }
        }

        internal object Coerce(object value)
        {
            if (value == null || PropertyType.IsInstanceOfType(value))
                return value;
            if (value is IConvertible && (PropertyType == typeof(double) || PropertyType == typeof(int) || PropertyType == typeof(float)))
                return Convert.ChangeType(value, PropertyType, Globalization.CultureInfo.InvariantCulture);
            if (PropertyType.IsEnum && value is string)
                return Enum.Parse(PropertyType, (string)value, true);
            throw new ArgumentException("Value of type " + value.GetType().Name + " is not valid for property " + Name + " (" + PropertyType.Name + ").");
        }
    }

    /// <summary>
    /// Only a local value or the default is kept per property here; the ClearValue, ReadLocalValue
    /// and Dispatcher members of Silverlight's DependencyObject are absent.
    /// </summary>
    public abstract class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        // Namescope this object was created in by the XAML loader, and its own namescope when it is the root of a loaded .xaml.
        internal NameScope CreatedInScope;
        internal NameScope OwnScope;

        public object GetValue(DependencyProperty dp)
        {
            object value;
            if (values.TryGetValue(dp, out value))
                return value;
            return dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            value = dp.Coerce(value);
            object old = GetValue(dp);
            values[dp] = value;
            OnValueChanged(dp, old, value);
        }

        private void OnValueChanged(DependencyProperty dp, object old, object value)
        {
            if (Equals(old, value))
                return;
            OnPropertyChanged(dp, old, value);
            // The callback gets empty event arguments, whereas Silverlight's
            // DependencyPropertyChangedEventArgs carries OldValue, NewValue and Property; here
            // only OnPropertyChanged receives the old and new values.
            if (dp.Metadata.PropertyChangedCallback != null)
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs());
        }

        internal virtual void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
        }
    }

    // A XAML namescope: the names declared by one loaded .xaml file.
    internal class NameScope : Dictionary<string, object>
    {
        public NameScope() : base(StringComparer.Ordinal)
        {
        }

        public UIElement Root;
    }
}
