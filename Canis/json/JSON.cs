/*
 * Converts objects to JSON text and back with System.Text.Json, by reflection over public fields
 * and get/set properties. Writing walks the value recursively and passes each member's declared
 * type down, so a "name" key appears only where the runtime class differs. Reading walks a parsed
 * JsonDocument the same way and picks classes by that "name" through a registry of loaded types.
 * Member lists are cached per type, and the registry is rebuilt under a lock whenever the number
 * of loaded assemblies changes; a failure while reading is logged and reported as false or null.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Canis.attributes;
using Canis.utils.ids;
using JsonFx.Json;

namespace Canis.json
{
	/// <summary>
	/// Messages to and from JSON. An object carries its class's simple name under "name" at the top level and wherever
	/// its class differs from the declared one; its keys are its public fields and get/set properties, renamed by
	/// [JsonName], in declaration order from the base class down. Ids are numbers, enums their names, byte[] base64,
	/// attribute bags {"key": value}. An unknown "name" reads back as a Dictionary&lt;string, object&gt;.
	/// </summary>
	public static class JSON
	{
		static readonly JsonWriterOptions writerOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly ConcurrentDictionary<Type, Member[]> membersByType = new ConcurrentDictionary<Type, Member[]>();
		static readonly object registryLock = new object();
		static Dictionary<string, Type> registry;
		/// <summary>
		/// The assembly count seen at the last registry build; a different count triggers a
		/// rebuild, so classes of later-loaded assemblies become nameable.
		/// </summary>
		static int registryAssemblyCount;

		public static string ToJSON(object value)
		{
			var stream = new MemoryStream();
			// A null declared type makes the top-level object always carry its "name".
			using (var writer = new Utf8JsonWriter(stream, writerOptions))
				write(writer, value, null);
			// The using block has disposed, and so flushed, the writer before the bytes are read.
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		/// <summary>The object the text describes, typed by its "name"; null if the text can't be read.</summary>
		public static object Deserialize(string json) => parse(json, typeof(object), out object value) ? value : null;

		public static bool Deserialize<T>(string json, out T value)
		{
			// False both when reading fails and when the result is no T, so JSON null for a
			// reference type also gives false.
			bool ok = parse(json, typeof(T), out object read) && read is T;
			value = ok ? (T)read : default;
			return ok;
		}

		public static bool TryDeserialize<T>(string json, ref T value)
		{
			// Unlike Deserialize<T>, this leaves value as it was on failure.
			if (!parse(json, typeof(T), out object read) || !(read is T t)) return false;
			value = t;
			return true;
		}

		static bool parse(string json, Type type, out object value)
		{
			// Every exception is caught, including overflow or bad casts inside read, so malformed
			// or mismatched input ends in a log line and false.
			try
			{
				using (var doc = JsonDocument.Parse(json))
					value = read(doc.RootElement, type);
				return true;
			}
			catch (Exception e)
			{
				Logging.Debug.LogError("JSON: can't read " + type.Name + ": " + e.Message);
				value = null;
				return false;
			}
		}

		static void write(Utf8JsonWriter w, object value, Type declared)
		{
			// No name when the runtime type equals the declared one after unwrapping Nullable,
			// e.g. a boxed 3 declared as int?; a Foo declared as its base class Bar writes "Foo".
			// Only plain objects and ObjectAttributes use it.
			string name = value == null || value.GetType() == (Nullable.GetUnderlyingType(declared ?? typeof(object)) ?? declared) ? null : value.GetType().Name;
			// Case order matters: string and byte[] come before IEnumerable, IDictionary before
			// IEnumerable, and bool, floating types and ulong before the catch-all primitive case.
			switch (value)
			{
				case null: w.WriteNullValue(); return;
				case string s: w.WriteStringValue(s); return;
				case bool b: w.WriteBooleanValue(b); return;
				case Enum e: w.WriteStringValue(e.ToString()); return;
				case TypedID id: w.WriteNumberValue(id._ID); return;
				case byte[] bytes: w.WriteBase64StringValue(bytes); return;
				case float f: w.WriteNumberValue(f); return;
				case double d: w.WriteNumberValue(d); return;
				case decimal m: w.WriteNumberValue(m); return;
				case ulong u: w.WriteNumberValue(u); return;
				// Remaining primitives go out as Int64, e.g. a char as its code number; ulong is
				// handled earlier because ToInt64 would overflow above long.MaxValue.
				case IConvertible c when value.GetType().IsPrimitive: w.WriteNumberValue(c.ToInt64(CultureInfo.InvariantCulture)); return;
				case SerializableAttributes a: writeAttributes(w, a, null); return;
				case ObjectAttributes o: writeAttributes(w, o.SerializeAttributes(), name); return;
				case IDictionary dict:
					// The entry type comes from the declared type, else the runtime one, else
					// object; with object, every plain-object entry carries its "name".
					Type valueType = (genericArguments(declared ?? typeof(object), typeof(IDictionary<,>)) ?? genericArguments(value.GetType(), typeof(IDictionary<,>)))?[1] ?? typeof(object);
					w.WriteStartObject();
					foreach (DictionaryEntry entry in dict)
					{
						w.WritePropertyName(keyText(entry.Key));
						write(w, entry.Value, valueType);
					}
					w.WriteEndObject();
					return;
				case IEnumerable list:
					Type itemType = (genericArguments(declared ?? typeof(object), typeof(IEnumerable<>)) ?? genericArguments(value.GetType(), typeof(IEnumerable<>)))?[0] ?? typeof(object);
					w.WriteStartArray();
					foreach (object item in list)
						write(w, item, itemType);
					w.WriteEndArray();
					return;
			}
			// A plain object: its members in cached order, each written against its declared type.
			w.WriteStartObject();
			if (name != null) w.WriteString("name", name);
			foreach (Member m in members(value.GetType()))
			{
				w.WritePropertyName(m.Key);
				write(w, m.Get(value), m.Type);
			}
			w.WriteEndObject();
		}

		/// <summary>
		/// Keys are integer attribute ids in invariant text; each value is written against the type
		/// AttributeDefinitions gives for its key, and a null type there makes object values carry
		/// their "name".
		/// </summary>
		static void writeAttributes(Utf8JsonWriter w, SerializableAttributes attributes, string name)
		{
			w.WriteStartObject();
			if (name != null) w.WriteString("name", name);
			foreach (var pair in attributes.Values)
			{
				w.WritePropertyName(pair.Key.ToString(CultureInfo.InvariantCulture));
				write(w, pair.Value, AttributeDefinitions.GetType(pair.Key));
			}
			w.WriteEndObject();
		}

		/// <summary>
		/// Mirrors readKey: ids by number, other formattable values in invariant culture (1.5 stays
		/// "1.5" under any locale), enums and the rest by ToString.
		/// </summary>
		static string keyText(object key) => key switch
		{
			TypedID id => id._ID.ToString(CultureInfo.InvariantCulture),
			IFormattable f when !(key is Enum) => f.ToString(null, CultureInfo.InvariantCulture),
			_ => key.ToString()
		};

		static object read(JsonElement e, Type type)
		{
			Type underlying = Nullable.GetUnderlyingType(type);
			// JSON null gives the default of a non-nullable value type, e.g. 0 for int, and null
			// otherwise.
			if (e.ValueKind == JsonValueKind.Null)
				return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
			type = underlying ?? type;
			if (type == typeof(object)) return readAny(e);
			if (type == typeof(string)) return e.GetString();
			if (type == typeof(bool)) return e.GetBoolean();
			if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
			if (typeof(TypedID).IsAssignableFrom(type)) return newID(type, e.GetInt64());
			if (type == typeof(byte[])) return e.GetBytesFromBase64();
			// Floating types go through double and other primitives through decimal; ChangeType
			// rounds a fraction to even and throws on overflow, e.g. 300 into a byte, which parse
			// turns into false.
			if (type == typeof(float) || type == typeof(double)) return Convert.ChangeType(e.GetDouble(), type, CultureInfo.InvariantCulture);
			if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(e.GetDecimal(), type, CultureInfo.InvariantCulture);
			if (type == typeof(SerializableAttributes)) return readAttributes(e);
			// The class comes from "name" when it fits, and is built through a public constructor
			// taking the SerializableAttributes.
			if (typeof(ObjectAttributes).IsAssignableFrom(type))
				return Activator.CreateInstance(namedType(e, type) ?? type, readAttributes(e));

			// Dictionaries are checked before lists because they are also
			// IEnumerable<KeyValuePair>; an interface type becomes a Dictionary, any other needs a
			// parameterless constructor, and a repeated key keeps its last value.
			Type[] dictArgs = genericArguments(type, typeof(IDictionary<,>));
			if (dictArgs != null)
			{
				var dict = (IDictionary)Activator.CreateInstance(type.IsInterface ? typeof(Dictionary<,>).MakeGenericType(dictArgs) : type);
				foreach (JsonProperty p in e.EnumerateObject())
					dict[readKey(p.Name, dictArgs[0])] = read(p.Value, dictArgs[1]);
				return dict;
			}
			Type[] listArgs = genericArguments(type, typeof(IEnumerable<>));
			if (listArgs != null)
			{
				// Items are read first so an array can be sized; interface types become List<T>,
				// others need a parameterless constructor and an Add(T).
				var items = e.EnumerateArray().Select(item => read(item, listArgs[0])).ToList();
				if (type.IsArray)
				{
					Array array = Array.CreateInstance(listArgs[0], items.Count);
					for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
					return array;
				}
				object list = Activator.CreateInstance(type.IsInterface ? typeof(List<>).MakeGenericType(listArgs) : type);
				MethodInfo add = list.GetType().GetMethod("Add", listArgs);
				foreach (object item in items) add.Invoke(list, new[] { item });
				return list;
			}

			Type actual = namedType(e, type) ?? type;
			if (actual.IsAbstract || actual.IsInterface) return null;
			// A parameterless constructor, public or not, runs when there is one; otherwise the
			// object is made without any constructor or field initializer.
			object result = actual.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes) != null
				? Activator.CreateInstance(actual, true)
				: RuntimeHelpers.GetUninitializedObject(actual);
			// Keys match case-sensitively; missing keys leave the constructed value and unknown
			// keys are ignored.
			foreach (Member m in members(actual))
				if (e.TryGetProperty(m.Key, out JsonElement v))
					m.Set(result, read(v, m.Type));
			return result;
		}

		/// <summary>A value of undeclared type: a named object, else a Dictionary, List, string, bool, or an Int32, Int64 or double.</summary>
		static object readAny(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Type named = namedType(e, typeof(object));
					if (named != null) return read(e, named);
					// An unregistered "name" stays in the Dictionary like any other key.
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = readAny(p.Value);
					return dict;
				case JsonValueKind.Array: return e.EnumerateArray().Select(readAny).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				// Smallest fitting kind: 5 reads as Int32, 5000000000 as Int64, 1.5 as double.
				case JsonValueKind.Number:
					if (e.TryGetInt32(out int i)) return i;
					if (e.TryGetInt64(out long l)) return l;
					return e.GetDouble();
				default: return null;
			}
		}

		static SerializableAttributes readAttributes(JsonElement e)
		{
			var result = new SerializableAttributes();
			// Keys that aren't integers are skipped, which drops the "name" writeAttributes adds
			// for ObjectAttributes.
			foreach (JsonProperty p in e.EnumerateObject())
				if (int.TryParse(p.Name, NumberStyles.Integer, CultureInfo.InvariantCulture, out int key))
					result.Values[key] = read(p.Value, AttributeDefinitions.GetType(key) ?? typeof(object));
			return result;
		}

		static object readKey(string key, Type type)
		{
			if (type == typeof(string) || type == typeof(object)) return key;
			if (type.IsEnum) return Enum.Parse(type, key);
			if (typeof(TypedID).IsAssignableFrom(type)) return newID(type, long.Parse(key, CultureInfo.InvariantCulture));
			return Convert.ChangeType(key, type, CultureInfo.InvariantCulture);
		}

		static TypedID newID(Type type, long id)
		{
			// No constructor runs, so reading an AbilityID doesn't advance its counter.
			var result = (TypedID)RuntimeHelpers.GetUninitializedObject(type);
			result._ID = id;
			return result;
		}

		/// <summary>
		/// The type arguments of definition when type is it or implements it, e.g.
		/// KeyValuePair&lt;string, int&gt; for Dictionary&lt;string, int&gt; against
		/// IEnumerable&lt;&gt;; string is excluded so it isn't read as a list of char, and the
		/// first matching interface wins.
		/// </summary>
		static Type[] genericArguments(Type type, Type definition)
		{
			if (type == typeof(string)) return null;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == definition) return type.GetGenericArguments();
			return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == definition)?.GetGenericArguments();
		}

		/// <summary>The class named by the object's "name", if it is known and fits the declared type.</summary>
		static Type namedType(JsonElement e, Type declared)
		{
			if (!e.TryGetProperty("name", out JsonElement n) || n.ValueKind != JsonValueKind.String) return null;
			Type type = typeNamed(n.GetString());
			return type != null && declared.IsAssignableFrom(type) ? type : null;
		}

		/// <summary>
		/// Looks a simple class name up among the loaded assemblies: first the classes marked [DwdJsonMessage] or
		/// [DwdJsonEffect], then any class of Canis or of an assembly that references it (ties go to the first full name).
		/// </summary>
		static Type typeNamed(string name)
		{
			// Assemblies are fetched outside the lock; only their count decides whether the cached
			// registry still holds.
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			lock (registryLock)
			{
				if (registry == null || registryAssemblyCount != assemblies.Length)
				{
					string canis = typeof(JSON).Assembly.GetName().Name;
					registry = assemblies
						.Where(a => a == typeof(JSON).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == canis))
						.SelectMany(loadableTypes)
						.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition)
						.OrderBy(t => t.IsDefined(typeof(DwdJsonMessageAttribute), false) || t.IsDefined(typeof(DwdJsonEffectAttribute), false) ? 0 : 1)
						.ThenBy(t => t.FullName, StringComparer.Ordinal)
						.GroupBy(t => t.Name)
						.ToDictionary(g => g.Key, g => g.First());
					registryAssemblyCount = assemblies.Length;
				}
				return registry.TryGetValue(name, out Type type) ? type : null;
			}
		}

		static IEnumerable<Type> loadableTypes(Assembly assembly)
		{
			try { return assembly.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		static Member[] members(Type type) => membersByType.GetOrAdd(type, t =>
		{
			var chain = new List<Type>();
			// Base classes first, so a class's own members follow those it inherits; within a
			// class, fields come before properties, each in metadata-token order.
			for (Type c = t; c != null && c != typeof(object); c = c.BaseType) chain.Insert(0, c);
			var result = new List<Member>();
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			foreach (Type c in chain)
			{
				// Only instance members declared here, skipping [NonSerialized] fields and
				// properties lacking a public getter or setter or having index parameters.
				var found = c.GetFields(flags).Where(f => !f.IsNotSerialized).OrderBy(f => f.MetadataToken).Cast<MemberInfo>()
					.Concat(c.GetProperties(flags).Where(p => p.GetMethod?.IsPublic == true && p.SetMethod?.IsPublic == true && p.GetIndexParameters().Length == 0).OrderBy(p => p.MetadataToken));
				foreach (MemberInfo info in found)
				{
					var m = new Member(info);
					// A later member with the same key replaces the earlier one and moves to the
					// end, e.g. a derived field renamed to a base field's key.
					result.RemoveAll(x => x.Key == m.Key);
					result.Add(m);
				}
			}
			return result.ToArray();
		});

		sealed class Member
		{
			public readonly string Key;
			public readonly Type Type;
			readonly FieldInfo field;
			readonly PropertyInfo property;

			public Member(MemberInfo info)
			{
				Key = info.GetCustomAttribute<JsonNameAttribute>()?.Name ?? info.Name;
				field = info as FieldInfo;
				property = info as PropertyInfo;
				Type = field?.FieldType ?? property.PropertyType;
			}

			public object Get(object target) => field != null ? field.GetValue(target) : property.GetValue(target);

			public void Set(object target, object value)
			{
				if (field != null) field.SetValue(target, value);
				else property.SetValue(target, value);
			}
		}
	}
}
