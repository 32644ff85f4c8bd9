// Stand-in for Mono.Android's Android.Content.Res: the app's resources read from its output folder
// (Resources/values/*.xml strings, Resources/layout/*.axml, drawables, Assets/), with resource ids
// mapped to names by reflection on the app's Resource class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        readonly string dir;
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<int, XElement> layouts = new Dictionary<int, XElement>();
        int nextId = 0x7f0f0000;

        /// <summary>Reads the resources beside the app: dir holds Resources/ and Assets/.</summary>
        internal Resources(string dir, Type resourceClass)
        {
            this.dir = dir;
            AddIds(typeof(Android.Resource), "android:");
            if (resourceClass != null) AddIds(resourceClass, "");
            var values = Path.Combine(dir, "Resources");
            if (Directory.Exists(values))
                foreach (var file in Directory.GetFiles(values, "*.xml", SearchOption.AllDirectories)
                    .Where(f => Path.GetFileName(Path.GetDirectoryName(f)) == "values"))
                    foreach (var e in XDocument.Load(file).Root.Elements("string"))
                        strings[(string)e.Attribute("name")] = Unescape(e.Value);
            Assets = new AssetManager(Path.Combine(dir, "Assets"));
        }

        void AddIds(Type resourceClass, string prefix)
        {
            foreach (var kind in resourceClass.GetNestedTypes().Where(k => k.Name != "Styleable"))
            {
                string kindName = kind.Name == "Attribute" ? "attr" : kind.Name.ToLowerInvariant();
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    string name = prefix + kindName + "/" + (prefix.Length > 0 ? char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1) : f.Name);
                    int id = (int)f.GetValue(null);
                    names[id] = name;
                    ids[name] = id;
                }
            }
        }

        public AssetManager Assets { get; private set; }

        public DisplayMetrics DisplayMetrics
        {
            get
            {
                var d = Phone.Device.Current;
                // ScaledDensity equals Density, as on Android with the font scale at 1; a larger
                // user font size raises it there.
                return new DisplayMetrics { Density = d.Density, ScaledDensity = d.Density, DensityDpi = (int)(160 * d.Density), WidthPixels = d.ScreenWidth, HeightPixels = d.ScreenHeight };
            }
        }

        /// <summary>"kind/name" of an id, e.g. "id/btnBook" or "android:id/button1"; null when unknown.</summary>
        internal string NameOf(int id) { string n; return names.TryGetValue(id, out n) ? n : null; }

        /// <summary>The id of "kind/name"; an unknown one gets a new id, as aapt would give it.</summary>
        internal int IdOf(string name)
        {
            int id;
            if (ids.TryGetValue(name, out id)) return id;
            ids[name] = id = nextId++;
            names[id] = name;
            return id;
        }

        /// <summary>Resolves a reference such as "@+id/x", "@string/x" or "@android:id/list" to its id.</summary>
        internal int RefId(string value)
        {
            var m = Regex.Match(value ?? "", @"^@\+?(android:)?([a-z]+)/(.+)$");
            return m.Success ? IdOf(m.Groups[1].Value + m.Groups[2].Value + "/" + m.Groups[3].Value) : 0;
        }

        /// <summary>Text of a layout attribute: a "@string/x" reference or a literal.</summary>
        internal string Text(string value)
        {
            if (value == null) return null;
            if (value.StartsWith("@string/")) return GetString(RefId(value));
            return Unescape(value);
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            int id;
            // defPackage is ignored and the key is only defType/name. As a result, names in the
            // android package, stored under android:kind/name, are not found, and a full
            // package:type/entry name gives 0. Android resolves both.
            return ids.TryGetValue(defType + "/" + name, out id) ? id : 0;
        }

        public string GetString(int id)
        {
            var name = NameOf(id);
            string text;
            if (name != null && name.StartsWith("string/") && strings.TryGetValue(name.Substring(7), out text)) return text;
            throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        public string GetString(int id, params object[] formatArgs) { return JavaFormat(GetString(id), formatArgs); }

        /// <summary>Formats Java style: %s, %d, %f, %x, %1$s (argument index), width and precision, %% and %n.</summary>
        internal static string JavaFormat(string format, object[] args)
        {
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-0+ ,#]*)(\d+)?(?:\.(\d+))?([sdfxXcbn%])", m =>
            {
                char c = m.Groups[5].Value[0];
                if (c == '%') return "%";
                if (c == 'n') return "\n";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                // A missing argument is taken as null here: %s prints null and %d prints 0. Java's
                // formatter throws MissingFormatArgumentException instead.
                object arg = index < args.Length ? args[index] : null;
                var inv = CultureInfo.InvariantCulture;
                string s = c == 'd' ? Convert.ToInt64(arg).ToString(m.Groups[2].Value.Contains(",") ? "N0" : "D", inv)
                    : c == 'f' ? Convert.ToDouble(arg).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), inv)
                    : c == 'x' || c == 'X' ? Convert.ToInt64(arg).ToString(c.ToString(), inv)
                    : c == 'b' ? (arg is bool ? arg.ToString().ToLowerInvariant() : (arg != null).ToString().ToLowerInvariant())
                    : arg == null ? "null" : Convert.ToString(arg, inv);
                if (c == 's' && m.Groups[4].Success && s.Length > int.Parse(m.Groups[4].Value)) s = s.Substring(0, int.Parse(m.Groups[4].Value));
                if (m.Groups[3].Success)
                {
                    int width = int.Parse(m.Groups[3].Value);
                    s = m.Groups[2].Value.Contains("-") ? s.PadRight(width) : s.PadLeft(width, m.Groups[2].Value.Contains("0") ? '0' : ' ');
                }
                return s;
            });
        }

        /// <summary>Android's rules for resource text: quotes keep spaces, else runs of white space become one; backslash escapes.</summary>
        internal static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            else s = Regex.Replace(s, @"\s+", " ");
            return Regex.Replace(s, @"\\(u[0-9a-fA-F]{4}|.)", m =>
            {
                var e = m.Groups[1].Value;
                return e == "n" ? "\n" : e == "t" ? "\t" : e.Length == 5 ? ((char)Convert.ToInt32(e.Substring(1), 16)).ToString() : e;
            });
        }

        /// <summary>The file of a resource (layout, drawable, raw ...), matched by name in any qualified folder.</summary>
        internal string FileOf(int id)
        {
            var name = NameOf(id);
            var root = Path.Combine(dir, "Resources");
            if (name == null || !Directory.Exists(root)) return null;
            var parts = name.Split('/');
            // Among folders such as drawable and drawable-hdpi, the shortest path wins whatever
            // the simulated screen is; Android picks the folder whose qualifiers best match the
            // device configuration.
            return Directory.GetDirectories(root).Where(d => Path.GetFileName(d).Split('-')[0] == parts[0])
                .OrderBy(d => d.Length).SelectMany(d => Directory.GetFiles(d))
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f).Split('.')[0], parts[1], StringComparison.OrdinalIgnoreCase));
        }

        internal XElement Layout(int id)
        {
            XElement layout;
            lock (layouts)
            {
                if (!layouts.TryGetValue(id, out layout))
                {
                    var file = FileOf(id);
                    if (file == null) throw new NotFoundException("Layout resource ID #0x" + id.ToString("x") + " (" + NameOf(id) + ")");
                    layouts[id] = layout = XDocument.Load(file).Root;
                }
            }
            return layout;
        }

        public Stream OpenRawResource(int id)
        {
            var file = FileOf(id);
            if (file == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + NameOf(id) + ")");
            return File.OpenRead(file);
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    /// <summary>The app's Assets/ folder; the device may name another AppConfig.txt for a run.</summary>
    public class AssetManager : Java.Lang.Object
    {
        readonly string dir;

        internal AssetManager(string dir) { this.dir = dir; }

        public Stream Open(string fileName)
        {
            var other = Phone.Device.Current.AppConfigFile;
            if (fileName == "AppConfig.txt" && other != null) return File.OpenRead(other);
            return File.OpenRead(Path.Combine(dir, fileName));
        }

        public string[] List(string path)
        {
            var d = Path.Combine(dir, path);
            return Directory.Exists(d) ? Directory.GetFileSystemEntries(d).Select(Path.GetFileName).ToArray() : new string[0];
        }
    }
}
