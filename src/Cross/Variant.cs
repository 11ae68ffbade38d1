// The game's Cross.Variant: one value that is a number, a string, a bool, a list or a keyed map.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Cross
{
    /// <summary>
    /// The kind tag picks the field that holds the value: l for Int and for Bool (1 or 0), d for
    /// Num, s for Str, and arr or map for a list or map; arr and map are never both set.
    /// </summary>
    public class Variant
    {
        enum Kind { Null, Bool, Int, Num, Str, Arr, Map }

        Kind kind;
        long l;
        double d;
        string s;
        List<Variant> arr;
        Dictionary<string, Variant> map;

        public Variant() { }

        // Reads JSON text into a Variant tree (integers stay exact, objects become string-keyed maps).
        public static Variant Parse(string json)
        {
            // The using block disposes the JsonDocument after From has copied every value into new
            // Variants.
            using (JsonDocument doc = JsonDocument.Parse(json)) return From(doc.RootElement);
        }

        static Variant From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Variant m = new Variant();
                    m.Map();
                    foreach (JsonProperty p in e.EnumerateObject()) m.map[p.Name] = From(p.Value);
                    return m;
                case JsonValueKind.Array:
                    Variant a = new Variant { kind = Kind.Arr, arr = new List<Variant>() };
                    foreach (JsonElement x in e.EnumerateArray()) a.arr.Add(From(x));
                    return a;
                // A number that fits a long stays an exact Int; for example, 3 becomes Int while
                // 3.5 or 1e30 becomes Num.
                case JsonValueKind.Number: return e.TryGetInt64(out long n) ? (Variant)n : (Variant)e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                // A JSON null becomes a Null-kind Variant, not a C# null.
                default: return new Variant();
            }
        }

        /// <summary>
        /// Turns a list into a map keyed by index text; for example, ["a","b"] becomes
        /// {"0":"a","1":"b"}, and a scalar becomes an empty map.
        /// </summary>
        Dictionary<string, Variant> Map()
        {
            if (map == null)
            {
                kind = Kind.Map; map = new Dictionary<string, Variant>();
                // A list given a named key keeps its elements under their indexes.
                for (int i = 0; arr != null && i < arr.Count; i++) map[i.ToString(CultureInfo.InvariantCulture)] = arr[i];
                arr = null;
            }
            return map;
        }

        /// <summary>
        /// Bool counts as a number, so true compares equal to 1 and converts to 1.
        /// </summary>
        bool IsNumber => kind == Kind.Int || kind == Kind.Num || kind == Kind.Bool;
        bool IsScalar => kind != Kind.Null && kind != Kind.Arr && kind != Kind.Map;

        /// <summary>
        /// A string is parsed as an integer first and then as a float truncated toward zero; for
        /// example, "12" gives 12, "3.9" gives 3 and "abc" gives 0, as do lists and maps.
        /// </summary>
        long ToLong()
        {
            switch (kind)
            {
                case Kind.Int: case Kind.Bool: return l;
                case Kind.Num: return (long)d;
                case Kind.Str:
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long n)) return n;
                    return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double x) ? (long)x : 0;
                default: return 0;
            }
        }

        double ToDouble()
        {
            if (kind == Kind.Num) return d;
            if (kind == Kind.Str) return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double x) ? x : 0;
            return ToLong();
        }

        /// <summary>
        /// The cast wraps: 4294967297 gives 1. The setter makes the value an Int and drops any list
        /// or map.
        /// </summary>
        public int _int { get => unchecked((int)ToLong()); set => Set(Kind.Int, value); }
        public int _int32 => _int;
        /// <summary>
        /// The cast wraps negatives: -1 gives 4294967295.
        /// </summary>
        public uint _uint => unchecked((uint)ToLong());
        public long _int64 => ToLong();
        public float _float => (float)ToDouble();
        public bool _bool
        {
            get
            {
                // For a string, "TRUE" is true, "2" is true, "0" is false and "yes" is false;
                // Null, lists and maps are false.
                if (kind == Kind.Str) return s.ToLowerInvariant() == "true" || ToDouble() != 0;
                return IsNumber && ToDouble() != 0;
            }
            set => Set(Kind.Bool, value ? 1 : 0);
        }

        public string _str
        {
            get
            {
                switch (kind)
                {
                    case Kind.Str: return s;
                    case Kind.Int: return l.ToString(CultureInfo.InvariantCulture);
                    case Kind.Num: return d.ToString(CultureInfo.InvariantCulture);
                    case Kind.Bool: return l != 0 ? "true" : "false";
                    // Null, lists and maps give an empty string.
                    default: return "";
                }
            }
        }

        void Set(Kind k, long v) { kind = k; l = v; arr = null; map = null; }

        public bool isArr => arr != null;
        /// <summary>
        /// Scalars and Null count 0.
        /// </summary>
        public int Count => arr != null ? arr.Count : map != null ? map.Count : 0;
        public int Length => Count;

        // A list's own elements (live, so Sort works in place); for a map its values in key order.
        public List<Variant> _arr => arr ?? (map != null ? new List<Variant>(map.Values) : new List<Variant>());
        /// <summary>
        /// A new copy, so adding to it leaves this Variant unchanged.
        /// </summary>
        public List<Variant> _dct => new List<Variant>(_arr);
        public List<Variant> _intDct => _dct;
        /// <summary>
        /// For a map, the live dictionary; otherwise a detached empty one, so writes to it are
        /// lost.
        /// </summary>
        public Dictionary<string, Variant> _udct => map ?? new Dictionary<string, Variant>();
        /// <summary>
        /// Only the keys that IntKeys yields are kept; a map key such as "x" is skipped.
        /// </summary>
        public Dictionary<int, Variant> _uintdct
        {
            get
            {
                Dictionary<int, Variant> r = new Dictionary<int, Variant>();
                foreach (int k in IntKeys) r[k] = this[k];
                return r;
            }
        }
        public List<string> StrKeys => map != null ? new List<string>(map.Keys) : new List<string>();
        public List<int> IntKeys
        {
            get
            {
                List<int> r = new List<int>();
                // A list yields 0 to Count-1; a map yields only its keys that parse as ints.
                if (arr != null) for (int i = 0; i < arr.Count; i++) r.Add(i);
                else if (map != null) foreach (string k in map.Keys) if (int.TryParse(k, out int n)) r.Add(n);
                return r;
            }
        }

        // A missing key, an index out of range or a key on a non-container gives null.
        public Variant this[string key]
        {
            get
            {
                if (key == null) return null;
                if (map != null) return map.TryGetValue(key, out Variant v) ? v : null;
                // "length" is special only on a list; for example, a list of three elements gives
                // an Int 3, while on a map it is an ordinary key.
                if (arr != null && key == "length") return arr.Count;
                return arr != null && int.TryParse(key, out int i) ? this[i] : null;
            }
            set
            {
                // A numeric key on a list sets that index; any other key goes through Map(), which
                // turns a list into an index-keyed map and a scalar into an empty map.
                if (arr != null && int.TryParse(key, out int i)) this[i] = value;
                else Map()[key] = value;
            }
        }

        public Variant this[int i]
        {
            // On a list, a negative or out-of-range index gives null; on a map, the index's
            // decimal text is looked up.
            get => arr != null ? (i >= 0 && i < arr.Count ? arr[i] : null) : this[i.ToString(CultureInfo.InvariantCulture)];
            set
            {
                // A non-list becomes or stays a map keyed by the decimal text; a list is padded
                // with nulls, so setting [5] on two elements leaves indexes 2 to 4 null.
                if (arr == null) { Map()[i.ToString(CultureInfo.InvariantCulture)] = value; return; }
                while (arr.Count <= i) arr.Add(null);
                arr[i] = value;
            }
        }

        public Variant this[Variant key]
        {
            // An Int or Num key indexes by number, with 2.7 truncated to 2; Bool and Str keys go
            // by text, so true looks up "true".
            get => key is null ? null : key.kind == Kind.Int || key.kind == Kind.Num ? this[key._int] : this[key._str];
            set { if (key.kind == Kind.Int || key.kind == Kind.Num) this[key._int] = value; else this[key._str] = value; }
        }

        public bool ContainsKey(string key) => key != null && map != null && map.ContainsKey(key);

        public bool ContainsKey(Variant key)
        {
            if (key is null) return false;
            // On a list, only a number (or Bool) within range counts; the string overload is false
            // for every list.
            if (arr != null) return key.IsNumber && key._int >= 0 && key._int < arr.Count;
            return ContainsKey(key._str);
        }

        public void pushBack(Variant v)
        {
            if (arr == null)
            {
                // A map becomes a list of its values in dictionary order and loses its keys; a
                // scalar or Null starts an empty list, so pushBack on Null gives [v].
                arr = map != null ? new List<Variant>(map.Values) : new List<Variant>();
                map = null;
                kind = Kind.Arr;
            }
            arr.Add(v);
        }

        public Variant clone()
        {
            Variant c = (Variant)MemberwiseClone();
            // Containers are copied recursively, so the clone shares no list or map with the
            // original; null elements stay null.
            if (arr != null) c.arr = arr.ConvertAll(x => x?.clone());
            if (map != null)
            {
                c.map = new Dictionary<string, Variant>();
                foreach (KeyValuePair<string, Variant> p in map) c.map[p.Key] = p.Value?.clone();
            }
            return c;
        }

        public override string ToString() => _str;

        // Scalars compare by value (numbers as numbers, otherwise as text); lists and maps by reference.
        public static bool operator ==(Variant a, Variant b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null || !a.IsScalar || !b.IsScalar) return false;
            // Two Ints compare exactly; other numeric pairs compare as doubles, so Int 1 equals
            // Num 1.0. A string compared with a number compares as text, so "1" equals 1 but "1.0"
            // does not.
            if (a.kind == Kind.Int && b.kind == Kind.Int) return a.l == b.l;
            if (a.IsNumber && b.IsNumber) return a.ToDouble() == b.ToDouble();
            return a._str == b._str;
        }

        public static bool operator !=(Variant a, Variant b) => !(a == b);

        public static implicit operator Variant(int v) => new Variant { kind = Kind.Int, l = v };
        public static implicit operator Variant(uint v) => new Variant { kind = Kind.Int, l = v };
        public static implicit operator Variant(long v) => new Variant { kind = Kind.Int, l = v };
        public static implicit operator Variant(float v) => new Variant { kind = Kind.Num, d = v };
        public static implicit operator Variant(double v) => new Variant { kind = Kind.Num, d = v };
        public static implicit operator Variant(bool v) => new Variant { kind = Kind.Bool, l = v ? 1 : 0 };
        /// <summary>
        /// A null string gives a C# null, not a Null-kind Variant.
        /// </summary>
        public static implicit operator Variant(string v) => v == null ? null : new Variant { kind = Kind.Str, s = v };

        /// <summary>
        /// A null Variant converts to 0, null or false in these operators instead of throwing.
        /// </summary>
        public static implicit operator int(Variant v) => v is null ? 0 : v._int;
        public static implicit operator uint(Variant v) => v is null ? 0 : v._uint;
        public static implicit operator long(Variant v) => v is null ? 0 : v._int64;
        public static implicit operator float(Variant v) => v is null ? 0 : v._float;
        public static implicit operator double(Variant v) => v is null ? 0 : v.ToDouble();
        public static implicit operator string(Variant v) => v?._str;
        /// <summary>
        /// A list converts to its live element list, so changes to the result change the Variant.
        /// </summary>
        public static implicit operator List<Variant>(Variant v) => v?._arr;
        public static implicit operator bool(Variant v) => !(v is null) && v._bool;
    }
}
