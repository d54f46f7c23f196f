// Stand-in for Silverlight's System.Windows.Media.Animation.Storyboard: runs on the host's virtual clock, applies the
// animated values to its targets each frame and raises Completed when its time has passed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Markup;

namespace System.Windows.Media.Animation
{
    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);

        private readonly List<Binding> bindings = new List<Binding>();
        private TimeSpan startedAt;

        internal FrameworkElement Owner;
        internal bool Running;

        public Storyboard()
        {
            Children = new TimelineCollection();
        }

        public TimelineCollection Children { get; private set; }

        #region attached target properties

        public static void SetTargetName(Timeline element, string name)
        {
            element.SetValue(TargetNameProperty, name);
        }

        public static string GetTargetName(Timeline element)
        {
            return (string)element.GetValue(TargetNameProperty);
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.SetValue(TargetPropertyProperty, path);
        }

        public static PropertyPath GetTargetProperty(Timeline element)
        {
            return (PropertyPath)element.GetValue(TargetPropertyProperty);
        }

        #endregion

        internal override TimeSpan NaturalDuration
        {
            get
            {
                TimeSpan max = TimeSpan.Zero;
                foreach (Timeline child in Children)
                {
                    TimeSpan? end = child.ActiveEnd;
                    if (end != null && end.Value > max)
                        max = end.Value;
                }
                return max;
            }
        }

        internal override bool NaturalIsForever
        {
            get { return Children.Any(c => c.ActiveEnd == null); }
        }

        public void Begin()
        {
            Restore();
            foreach (Timeline child in Children)
            {
                AnimationTimeline animation = child as AnimationTimeline;
                if (animation == null)
                    continue;
                string name = GetTargetName(animation) ?? GetTargetName(this);
                DependencyObject target = name == null ? null : ResolveName(name);
                PropertyPath path = GetTargetProperty(animation) ?? GetTargetProperty(this);
                // An unresolved target name or an unusable property path drops the animation
                // without a word, whereas Silverlight's Begin throws an InvalidOperationException.
                if (target == null || path == null)
                    continue;
                Binding binding = Binding.Create(animation, target, path.Path);
                if (binding != null)
                    bindings.Add(binding);
            }
            startedAt = PluginHost.Now;
            Running = true;
            if (!PluginHost.Storyboards.Contains(this))
                PluginHost.Storyboards.Add(this);
        }

        public void Stop()
        {
            Running = false;
            PluginHost.Storyboards.Remove(this);
            Restore();
        }

        private DependencyObject ResolveName(string name)
        {
            object found;
            if (CreatedInScope != null && CreatedInScope.TryGetValue(name, out found))
                return found as DependencyObject;
            if (Owner != null)
                return (Owner.FindName(name) ?? FrameworkElement.FindInSubtree(Owner, name, true)) as DependencyObject;
            return PluginHost.FindLive(name);
        }

        private void Restore()
        {
            for (int i = bindings.Count - 1; i >= 0; i--)
                bindings[i].Set(bindings[i].BaseValue);
            bindings.Clear();
        }

        // Called by the host each frame: applies the values and completes the storyboard when its time has passed.
        internal void Tick()
        {
            if (!Running)
                return;
            TimeSpan t = PluginHost.Now - startedAt;
            double? p = Progress(t);
            if (p != null)
            {
                TimeSpan childTime = !Duration.HasTimeSpan && NaturalIsForever ? t : TimeSpan.FromTicks((long)(p.Value * SimpleDuration.Ticks));
                foreach (Binding binding in bindings)
                {
                    double? cp = binding.Animation.Progress(childTime);
                    if (cp != null)
                        binding.Set(binding.Animation.ValueAt(cp.Value, binding.BaseValue));
                }
            }
            TimeSpan? end = ActiveEnd;
            if (end != null && t >= end.Value)
            {
                Running = false;
                PluginHost.Storyboards.Remove(this);
                if (FillBehavior == FillBehavior.Stop)
                    Restore();
                RaiseCompleted();
            }
        }

        // One animated property: "(UIElement.Opacity)", "(Canvas.Left)", "Width",
        // "(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)", "(Shape.Fill).(SolidColorBrush.Color)".
        private sealed class Binding
        {
            public AnimationTimeline Animation;
            public object Owner;
            public PropertyInfo Property;
            public DependencyProperty DependencyProperty;
            public object BaseValue;

            public static Binding Create(AnimationTimeline animation, object target, string path)
            {
                List<string> segments = Split(path);
                object o = target;
                for (int i = 0; i < segments.Count; i++)
                {
                    string segment = segments[i];
                    int index = -1;
                    int bracket = segment.IndexOf('[');
                    if (bracket >= 0)
                    {
                        index = int.Parse(segment.Substring(bracket + 1, segment.IndexOf(']') - bracket - 1));
                        segment = segment.Substring(0, bracket);
                    }
                    segment = segment.Trim('(', ')');
                    string ownerName = segment.Contains(".") ? segment.Substring(0, segment.LastIndexOf('.')) : null;
                    string name = segment.Substring(segment.LastIndexOf('.') + 1);
                    Binding b = new Binding { Animation = animation, Owner = o };
                    // Plain CLR properties are animated here too, whereas Silverlight animates
                    // dependency properties only.
                    b.Property = o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    if (b.Property == null)
                        b.DependencyProperty = XamlLoader.FindDependencyProperty(ownerName, name, o.GetType());
                    if (b.Property == null && b.DependencyProperty == null)
                        return null;
                    if (i == segments.Count - 1 && index < 0)
                    {
                        b.BaseValue = b.Get();
                        return b;
                    }
                    o = b.Get();
                    if (index >= 0 && o is IList)
                        o = ((IList)o)[index];
                    if (o == null)
                        return null;
                }
                return null;
            }

            private static List<string> Split(string path)
            {
                List<string> result = new List<string>();
                int depth = 0, start = 0;
                for (int i = 0; i < path.Length; i++)
                {
                    if (path[i] == '(')
                        depth++;
                    else if (path[i] == ')')
                        depth--;
                    else if (path[i] == '.' && depth == 0)
                    {
                        result.Add(path.Substring(start, i - start));
                        start = i + 1;
                    }
                }
                result.Add(path.Substring(start));
                return result;
            }

            public object Get()
            {
                return Property != null ? Property.GetValue(Owner) : ((DependencyObject)Owner).GetValue(DependencyProperty);
            }

            public void Set(object value)
            {
                Type type = Property != null ? Property.PropertyType : DependencyProperty.PropertyType;
                // The value is converted to a primitive property type, so a DoubleAnimation can
                // drive an int property here, which Silverlight refuses.
                if (value != null && !type.IsInstanceOfType(value) && value is IConvertible && type.IsPrimitive)
                    value = Convert.ChangeType(value, type);
                if (Property != null)
                    Property.SetValue(Owner, value);
                else
                    ((DependencyObject)Owner).SetValue(DependencyProperty, value);
            }
        }
    }
}
