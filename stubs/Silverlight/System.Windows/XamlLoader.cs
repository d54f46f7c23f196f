// Stand-in for Silverlight's XAML parser behind Application.LoadComponent: reads a .xaml embedded in the game
// assembly and applies it onto the existing component (attributes, property elements, content, resources, names, handlers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private const string XamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] DefaultNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Shapes", "System.Windows.Media",
            "System.Windows.Media.Animation", "System.Windows.Media.Effects", "System.Windows.Documents"
        };
        private static Dictionary<string, Type> defaultTypes;

        private sealed class Context
        {
            public object Root;
            public NameScope Scope;
            public Assembly Assembly;
            public string File;
        }

        public static void LoadComponent(object component, Uri uri)
        {
            string s = uri.OriginalString.TrimStart('/');
            int split = s.IndexOf(";component/", StringComparison.OrdinalIgnoreCase);
            if (split < 0)
                throw new ArgumentException("Not a component URI: " + uri.OriginalString);
            string assemblyName = s.Substring(0, split);
            string path = s.Substring(split + ";component/".Length);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName) ?? Assembly.Load(assemblyName);
            string[] names = assembly.GetManifestResourceNames();
            // The resource is matched among the assembly's manifest resources by its path, or
            // failing that by file name alone, so two .xaml files of the same name in different
            // folders can resolve to the first one listed, where Silverlight requires the exact
            // path.
            string resource = names.FirstOrDefault(n => string.Equals(n.Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase))
                ?? names.FirstOrDefault(n => string.Equals(Path.GetFileName(n.Replace('\\', '/')), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase));
            if (resource == null)
                throw new IOException("XAML resource '" + path + "' not found in " + assemblyName + ".");
            XElement root;
            using (Stream stream = assembly.GetManifestResourceStream(resource))
                root = XDocument.Load(stream).Root;
            Context ctx = new Context { Root = component, Scope = new NameScope(), Assembly = assembly, File = resource };
            DependencyObject d = component as DependencyObject;
            if (d != null)
                d.OwnScope = ctx.Scope;
            ctx.Scope.Root = component as UIElement;
            Apply(component, root, ctx);
        }

        #region elements

        private static void Apply(object obj, XElement element, Context ctx)
        {
            foreach (XAttribute attribute in element.Attributes())
                ApplyAttribute(obj, element, attribute, ctx);
            PropertyInfo content = null;
            bool contentLooked = false;
            foreach (XNode node in element.Nodes())
            {
                XElement child = node as XElement;
                XText text = node as XText;
                if (child != null && child.Name.LocalName.Contains("."))
                {
                    ApplyPropertyElement(obj, child, ctx);
                    continue;
                }
                if (child == null && (text == null || string.IsNullOrWhiteSpace(text.Value)))
                    continue;
                if (!contentLooked)
                {
                    contentLooked = true;
                    ContentPropertyAttribute attr = obj.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
                    content = attr == null ? null : FindProperty(obj.GetType(), attr.Name);
                }
                if (child != null)
                {
                    object value = Create(child, ctx);
                    if (content == null && obj is IList)
                        ((IList)obj).Add(value);
                    else if (content == null)
                        Warn(ctx, obj.GetType().Name + " takes no content <" + child.Name.LocalName + ">");
                    else
                        AddTo(obj, content, value, child, ctx);
                }
                else if (content != null)
                {
                    string value = obj is TextBlock ? Regex.Replace(text.Value, @"\s+", " ") : text.Value.Trim();
                    if (node.PreviousNode == null)
                        value = value.TrimStart();
                    if (node.NextNode == null)
                        value = value.TrimEnd();
                    AddTo(obj, content, value, null, ctx);
                }
            }
        }

        private static object Create(XElement element, Context ctx)
        {
            Type type = ResolveType(element.Name.NamespaceName, element.Name.LocalName, ctx);
            // An unknown element throws InvalidOperationException here rather than Silverlight's
            // XamlParseException.
            if (type == null)
                throw new InvalidOperationException(ctx.File + ": unknown element <" + element.Name.LocalName + "> (" + element.Name.NamespaceName + ").");
            object obj = Activator.CreateInstance(type, true);
            DependencyObject d = obj as DependencyObject;
            if (d != null)
                d.CreatedInScope = ctx.Scope;
            Apply(obj, element, ctx);
            return obj;
        }

        private static void ApplyPropertyElement(object obj, XElement element, Context ctx)
        {
            // Only the text after the last dot is looked up, as a CLR property of obj: the owner
            // prefix goes unchecked, and an attached property written as a property element, which
            // Silverlight accepts, ends in a warning.
            string name = element.Name.LocalName.Substring(element.Name.LocalName.LastIndexOf('.') + 1);
            PropertyInfo property = FindProperty(obj.GetType(), name);
            if (property == null)
            {
                Warn(ctx, obj.GetType().Name + " has no property element " + element.Name.LocalName);
                return;
            }
            List<XElement> children = element.Elements().ToList();
            if (children.Count == 0)
            {
                if (!string.IsNullOrWhiteSpace(element.Value))
                    SetProperty(obj, property, element.Value.Trim(), ctx);
                return;
            }
            foreach (XElement child in children)
                AddTo(obj, property, Create(child, ctx), child, ctx);
        }

        // Adds a child value to a property: sets it, adds it to the collection the property holds, or keys it into a ResourceDictionary.
        private static void AddTo(object obj, PropertyInfo property, object value, XElement element, Context ctx)
        {
            object current = property.CanRead ? property.GetValue(obj) : null;
            ResourceDictionary resources = current as ResourceDictionary;
            if (resources != null && !(value is ResourceDictionary))
            {
                // A child with neither x:Key nor x:Name is keyed by the name of its own type, so
                // an unkeyed Style gets the key "Style", while Silverlight keys an implicit Style
                // by its TargetType.
                string key = element == null ? null : (string)element.Attribute(XName.Get("Key", XamlNs)) ?? (string)element.Attribute(XName.Get("Name", XamlNs)) ?? (string)element.Attribute("Name");
                resources.Add(key ?? value.GetType().Name, value);
                return;
            }
            if (value is string && property.PropertyType != typeof(string) && property.PropertyType != typeof(object) && !(current is IList))
            {
                SetProperty(obj, property, (string)value, ctx);
                return;
            }
            if (property.PropertyType.IsInstanceOfType(value) && property.SetMethod != null)
                property.SetValue(obj, value);
            else if (current is IList)
                ((IList)current).Add(value);
            else
                Warn(ctx, "cannot put " + value.GetType().Name + " into " + obj.GetType().Name + "." + property.Name);
        }

        private static void ApplyAttribute(object obj, XElement element, XAttribute attribute, Context ctx)
        {
            if (attribute.IsNamespaceDeclaration)
                return;
            string ns = attribute.Name.NamespaceName;
            string local = attribute.Name.LocalName;
            if (ns == XamlNs)
            {
                if (local == "Name")
                    SetName(obj, attribute.Value, ctx);
                return;
            }
            // Any attribute in an unrecognised non-CLR namespace is dropped whether or not
            // mc:Ignorable lists it, where Silverlight reports attributes from a namespace that is
            // not ignorable as errors.
            if (ns.Length > 0 && !ns.StartsWith("clr-namespace:") && !IsDefaultNamespace(ns))
                return; // mc:Ignorable, d:DesignWidth and other design-time attributes
            if (local.Contains("."))
            {
                string ownerName = local.Substring(0, local.LastIndexOf('.'));
                string propertyName = local.Substring(local.LastIndexOf('.') + 1);
                Type owner = ResolveType(ns.Length > 0 ? ns : element.GetDefaultNamespace().NamespaceName, ownerName, ctx);
                DependencyProperty dp = owner == null ? null : FindDependencyProperty(owner, propertyName);
                if (dp == null || !(obj is DependencyObject))
                {
                    Warn(ctx, "unknown attached property " + local);
                    return;
                }
                ((DependencyObject)obj).SetValue(dp, ConvertValue(attribute.Value, dp.PropertyType));
                return;
            }
            if (local == "Name")
            {
                SetName(obj, attribute.Value, ctx);
                return;
            }
            EventInfo evt = obj.GetType().GetEvent(local, BindingFlags.Public | BindingFlags.Instance);
            if (evt != null)
            {
                WireEvent(obj, evt, attribute.Value, ctx);
                return;
            }
            PropertyInfo property = FindProperty(obj.GetType(), local);
            if (property == null)
            {
                Warn(ctx, obj.GetType().Name + " has no property " + local);
                return;
            }
            SetProperty(obj, property, attribute.Value, ctx);
        }

        private static void SetName(object obj, string name, Context ctx)
        {
            // A repeated name silently replaces the earlier entry here, while Silverlight rejects
            // a duplicate name within one namescope.
            ctx.Scope[name] = obj;
            FrameworkElement fe = obj as FrameworkElement;
            if (fe != null)
                fe.Name = name;
        }

        private static void SetProperty(object obj, PropertyInfo property, string value, Context ctx)
        {
            object converted;
            try
            {
                converted = ConvertValue(value, property.PropertyType);
            }
            catch (Exception ex)
            {
                Warn(ctx, "cannot set " + obj.GetType().Name + "." + property.Name + " = '" + value + "': " + ex.Message);
                return;
            }
            if (property.SetMethod == null)
            {
                Warn(ctx, obj.GetType().Name + "." + property.Name + " is read-only");
                return;
            }
            property.SetValue(obj, converted);
        }

        private static void WireEvent(object obj, EventInfo evt, string handlerName, Context ctx)
        {
            Delegate handler = null;
            for (Type t = ctx.Root.GetType(); t != null && handler == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != handlerName)
                        continue;
                    handler = Delegate.CreateDelegate(evt.EventHandlerType, ctx.Root, method, false);
                    if (handler != null)
                        break;
                }
            }
            // A missing handler also throws InvalidOperationException here, not
            // XamlParseException.
            if (handler == null)
                throw new InvalidOperationException(ctx.File + ": no handler " + ctx.Root.GetType().Name + "." + handlerName + " for event " + evt.Name + ".");
            evt.AddEventHandler(obj, handler);
        }

        /// <summary>
        /// Unknown properties, failed conversions and read-only targets only print this warning and
        /// loading goes on, where Silverlight's parser stops with a XamlParseException.
        /// </summary>
        private static void Warn(Context ctx, string message)
        {
            Console.Error.WriteLine("xaml warning: " + ctx.File + ": " + message);
        }

        #endregion

        #region types and members

        private static bool IsDefaultNamespace(string ns)
        {
            return ns == "http://schemas.microsoft.com/winfx/2006/xaml/presentation" || ns == "http://schemas.microsoft.com/client/2007";
        }

        private static Type ResolveType(string ns, string name, Context ctx)
        {
            if (IsDefaultNamespace(ns) || ns.Length == 0)
                return DefaultType(name);
            if (!ns.StartsWith("clr-namespace:"))
                return null;
            string spec = ns.Substring("clr-namespace:".Length);
            string clrNs = spec.Split(';')[0];
            string assemblyName = spec.Contains(";assembly=") ? spec.Substring(spec.IndexOf(";assembly=") + ";assembly=".Length) : null;
            string full = clrNs + "." + name;
            if (assemblyName != null)
            {
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName) ?? Assembly.Load(assemblyName);
                return assembly.GetType(full);
            }
            Type type = ctx.Assembly.GetType(full);
            if (type != null)
                return type;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(full);
                if (type != null)
                    return type;
            }
            // A prefix mapped to the wrong namespace of the game's own assembly: take the one type of that name.
            return ctx.Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
        }

        internal static Type DefaultType(string name)
        {
            if (defaultTypes == null)
            {
                Dictionary<string, Type> types = new Dictionary<string, Type>();
                foreach (Type t in typeof(XamlLoader).Assembly.GetTypes())
                    if (t.IsPublic && DefaultNamespaces.Contains(t.Namespace) && !types.ContainsKey(t.Name))
                        types[t.Name] = t;
                defaultTypes = types;
            }
            Type type;
            return defaultTypes.TryGetValue(name, out type) ? type : null;
        }

        private static Type[] SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null)
                    return p;
            }
            return null;
        }

        private static DependencyProperty FindDependencyProperty(Type owner, string name)
        {
            FieldInfo field = owner.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return field == null ? null : field.GetValue(null) as DependencyProperty;
        }

        // For property paths: "(Canvas.Left)" on any element, or "Opacity" declared on the target's own type.
        internal static DependencyProperty FindDependencyProperty(string ownerName, string name, Type targetType)
        {
            DependencyProperty dp = FindDependencyProperty(targetType, name);
            if (dp != null || ownerName == null)
                return dp;
            Type owner = DefaultType(ownerName) ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes).FirstOrDefault(t => t.Name == ownerName);
            return owner == null ? null : FindDependencyProperty(owner, name);
        }

        #endregion

        #region values

        internal static object ConvertValue(string s, Type type)
        {
            Type nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null)
                type = nullable;
            CultureInfo inv = CultureInfo.InvariantCulture;
            s = s.Trim();
            // Markup extensions such as {StaticResource} or {Binding} are not recognised: a string
            // or object target receives the braced text itself and other types fail to convert,
            // where Silverlight resolves the extension.
            if (type == typeof(string) || type == typeof(object))
                return s;
            if (type == typeof(double))
                return s == "Auto" ? double.NaN : double.Parse(s, inv);
            if (type == typeof(int))
                return int.Parse(s, inv);
            if (type == typeof(bool))
                return bool.Parse(s);
            if (type.IsEnum)
                return Enum.Parse(type, s, true);
            if (type == typeof(Brush) || type == typeof(SolidColorBrush))
                return new SolidColorBrush(Color.Parse(s));
            double[] n = null;
            if (type == typeof(Thickness) || type == typeof(CornerRadius))
                n = s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, inv)).ToArray();
            if (type == typeof(Thickness))
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            if (type == typeof(CornerRadius))
                return n.Length == 1 ? new CornerRadius(n[0]) : new CornerRadius(n[0], n[1], n[2], n[3]);
            if (type == typeof(Duration))
                return s == "Automatic" ? Duration.Automatic : s == "Forever" ? Duration.Forever : new Duration(TimeSpan.Parse(s, inv));
            if (type == typeof(KeyTime))
                return KeyTime.FromTimeSpan(TimeSpan.Parse(s, inv));
            if (type == typeof(RepeatBehavior))
            {
                if (s == "Forever")
                    return RepeatBehavior.Forever;
                if (s.EndsWith("x"))
                    return new RepeatBehavior(double.Parse(s.TrimEnd('x'), inv));
                return new RepeatBehavior(TimeSpan.Parse(s, inv));
            }
            if (type == typeof(GridLength))
            {
                if (s == "Auto")
                    return GridLength.Auto;
                if (s.EndsWith("*"))
                    return new GridLength(s == "*" ? 1 : double.Parse(s.TrimEnd('*'), inv), GridUnitType.Star);
                return new GridLength(double.Parse(s, inv));
            }
            if (type == typeof(PropertyPath))
                return new PropertyPath(s);
            if (type == typeof(Geometry) || type == typeof(PathGeometry))
                return Geometry.Parse(s);
            if (type == typeof(PointCollection))
            {
                PointCollection points = new PointCollection();
                double[] v = s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, inv)).ToArray();
                for (int i = 0; i + 1 < v.Length; i += 2)
                    points.Add(new Point(v[i], v[i + 1]));
                return points;
            }
            if (type == typeof(Cursor))
                return ByName(typeof(Cursors), s);
            throw new FormatException("cannot convert '" + s + "' to " + type.Name);
        }

        private static object ByName(Type holder, string name)
        {
            MemberInfo member = holder.GetMember(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase).FirstOrDefault();
            if (member is FieldInfo)
                return ((FieldInfo)member).GetValue(null);
            if (member is PropertyInfo)
                return ((PropertyInfo)member).GetValue(null);
            throw new FormatException("unknown " + holder.Name + " '" + name + "'");
        }

        #endregion
    }
}
