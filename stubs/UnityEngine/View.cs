// Stand-in for the Unity engine: reads a view that the build ships (src/Resources/PATH.prefab), the plain text form of
// a prefab, and builds its tree outside the scene. One line per object below the root:
//   path: Type, Type             the object (made along the path) with those components (each once); an empty path is
//                                the root
//   path: Type.member = value    a value the editor would set: a field or property of that component (added if
//                                missing); for an object or component type the value is the path of another object
//                                of the view ("." the root), for an array or list several, split by ",";
//                                a Vector3 as "x y z", a Vector2 as "x y"
//   path: active = false         a hidden start; likewise tag = NAME, layer = N
//   # ...                        a comment
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	static class View
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static GameObject Build(string name, string[] lines)
		{
			GameObject root = new GameObject(name);
			root.m_activeSelf = false;
			List<KeyValuePair<GameObject, string>> values = new List<KeyValuePair<GameObject, string>>();
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				int colon = line.IndexOf(':');
				GameObject go = Find(root, colon < 0 ? line : line.Substring(0, colon).Trim(), true);
				string rest = colon < 0 ? string.Empty : line.Substring(colon + 1).Trim();
				if (rest.Contains("="))
					values.Add(new KeyValuePair<GameObject, string>(go, rest));
				else if (rest.Length > 0)
					foreach (string typeName in rest.Split(','))
					{
						Type type = TypeNamed(typeName.Trim());
						if (!go.m_components.Exists(c => c.GetType() == type))
							go.AddComponent(type);
					}
			}
			foreach (KeyValuePair<GameObject, string> v in values)
				Set(root, v.Key, v.Value);
			LeaveScene(root.transform);
			root.m_activeSelf = true;
			return root;
		}

		/// <summary>A prefab is no scene object: no frame, Find or lifecycle reaches it.</summary>
		static void LeaveScene(Transform t)
		{
			Scene.objects.Remove(t.gameObject);
			foreach (Component c in t.gameObject.m_components)
				if (c is MonoBehaviour) Scene.behaviours.Remove((MonoBehaviour)c);
			foreach (Transform child in t)
				LeaveScene(child);
		}

		static GameObject Find(GameObject root, string path, bool make)
		{
			Transform t = root.transform;
			foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				if (part == ".")
					continue;
				Transform child = t.Find(part);
				if (child == null)
				{
					if (!make)
						throw new ArgumentException("no object " + path + " in the view " + root.name);
					child = new GameObject(part).transform;
					child.parent = t;
				}
				t = child;
			}
			return t.gameObject;
		}

		static Type TypeNamed(string name)
		{
			Type type;
			if (types.TryGetValue(name, out type))
				return type;
			// The scripts' and plug-ins' assemblies, loaded or not yet: those the program references, and theirs.
			List<Assembly> all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			for (int i = 0; i < all.Count; i++)
			{
				type = all[i].GetType(name) ?? all[i].GetType("UnityEngine." + name);
				if (type != null)
					return types[name] = type;
				foreach (AssemblyName reference in all[i].GetReferencedAssemblies())
					if (!all.Exists(a => a.GetName().Name == reference.Name))
						all.Add(Assembly.Load(reference));
			}
			throw new ArgumentException("no component type " + name);
		}

		static void Set(GameObject root, GameObject go, string assignment)
		{
			int eq = assignment.IndexOf('=');
			string target = assignment.Substring(0, eq).Trim();
			string value = assignment.Substring(eq + 1).Trim();
			int dot = target.LastIndexOf('.');
			if (dot < 0)
			{
				if (target == "active")
					go.SetActive(bool.Parse(value));
				else if (target == "tag")
					go.tag = value;
				else if (target == "layer")
				{
					int layer;
					go.layer = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out layer) ? layer : LayerMask.NameToLayer(value);
				}
				else
					throw new ArgumentException("no object member " + target);
				return;
			}
			Type type = TypeNamed(target.Substring(0, dot));
			string member = target.Substring(dot + 1);
			Component c = go.GetComponent(type) ?? go.AddComponent(type);
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo field = type.GetField(member, flags);
			PropertyInfo property = field == null ? type.GetProperty(member, flags) : null;
			if (field == null && property == null)
				throw new ArgumentException("no member " + target);
			Type valueType = field != null ? field.FieldType : property.PropertyType;
			object converted = Convert(root, valueType, value);
			if (field != null)
				field.SetValue(c, converted);
			else
				property.SetValue(c, converted);
		}

		static object Convert(GameObject root, Type type, string value)
		{
			if (type == typeof(string))
				return value;
			if (type == typeof(GameObject) || type == typeof(Object))
				return Find(root, value, false);
			if (type == typeof(Vector2))
			{
				string[] xy = value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			}
			if (typeof(Component).IsAssignableFrom(type))
				return Find(root, value, false).GetComponent(type);
			if (type.IsEnum)
				return Enum.Parse(type, value);
			if (type == typeof(Vector3))
			{
				string[] xyz = value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
			}
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
			if (element != null)
			{
				string[] parts = value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				IList list = type.IsArray ? Array.CreateInstance(element, parts.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < parts.Length; i++)
				{
					if (type.IsArray)
						list[i] = Convert(root, element, parts[i]);
					else
						list.Add(Convert(root, element, parts[i]));
				}
				return list;
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
