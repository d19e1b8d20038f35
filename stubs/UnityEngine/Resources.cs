// Stand-in for Unity's Resources, read from the Resources folder beside the game assembly. A
// prefab or ScriptableObject asset is a JSON file, <path>.json, whose "script" names the class; a
// Sprite is an image file, loaded as a blank Sprite named after it. A missing file gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] ImageEndings = { ".png", ".jpg" };

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Root, path + ".json");
            if (File.Exists(file)) return Prefabs.Load(Path.GetFileName(path), JObject.Parse(File.ReadAllText(file)));
            if (systemTypeInstance == typeof(Sprite) && ImageEndings.Any(e => File.Exists(Path.Combine(Root, path + e))))
            {
                return new Sprite { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Blank assets hold nothing, so there is nothing to free.
        public static void UnloadUnusedAssets()
        {
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    // Builds prefabs and assets from their JSON. The keys are the class's serialized fields:
    // public, not static, not [HideInInspector].
    internal static class Prefabs
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new AssetConverter() }
        });

        internal static Object Load(string name, JObject json)
        {
            Type type = FindType((string)json["script"]);
            if (!typeof(ScriptableObject).IsAssignableFrom(type)) return Build(name, json);
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type);
            asset.name = name;
            Fill(asset, json, null, false);
            return asset;
        }

        static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(Types)
                    .FirstOrDefault(t => t.Name == name && (typeof(Component).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t)));
                types[name] = type ?? throw new ArgumentException("No script named " + name);
            }
            return type;
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        // A prefab template: outside the scene until Instantiate copies it in.
        internal static GameObject Build(string name, JObject json)
        {
            return Build(name, json, FindType((string)json["script"]), null).gameObject;
        }

        // A GameObject named name holding a component of type (none for GameObject), its fields
        // filled from json: "active": false leaves it inactive, "children" names extra empty
        // children, "components" names extra components on it, filled from the same keys.
        static Component Build(string name, JObject json, Type type, Transform parent)
        {
            GameObject go = new GameObject(name, false);
            if (parent == null) go.source = json;
            else go.transform.SetParent(parent);
            go.active = (bool?)json["active"] ?? true;
            Component component = type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type) ? go.transform
                : go.Add((Component)Activator.CreateInstance(type));
            foreach (JToken extra in json["components"] ?? new JArray())
            {
                Fill(go.Add((Component)Activator.CreateInstance(FindType((string)extra))), json, go.transform, false);
            }
            foreach (JToken child in json["children"] ?? new JArray()) new GameObject((string)child, false).transform.SetParent(go.transform);
            Fill(component, json, go.transform, component is MonoBehaviour);
            return component;
        }

        static bool IsSceneType(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        // Every Component, GameObject or asset field left out of a script's JSON is filled with a
        // fresh child or blank asset named after the field; arrays and lists left out are empty.
        static void Fill(object target, JObject json, Transform owner, bool fillMissing)
        {
            FieldInfo[] fields = target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo field in fields.Where(f => !f.IsDefined(typeof(HideInInspector)) && !f.IsInitOnly))
            {
                JToken value = json[field.Name];
                Type type = field.FieldType;
                Type element = type.IsArray ? type.GetElementType() : null;
                if (IsSceneType(type) && (value is JObject || (value == null && fillMissing)))
                {
                    field.SetValue(target, Field(field.Name, value as JObject ?? new JObject(), type, owner));
                }
                else if (element != null && IsSceneType(element) && (value != null || fillMissing))
                {
                    List<JObject> items = value == null ? new List<JObject>()
                        : value.Type == JTokenType.Integer ? Enumerable.Range(0, (int)value).Select(i => new JObject()).ToList()
                        : value.Children<JObject>().ToList();
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(Field(field.Name + i, items[i], element, owner), i);
                    field.SetValue(target, array);
                }
                else if (value != null)
                {
                    field.SetValue(target, value.ToObject(type, serializer));
                }
                else if (fillMissing && typeof(Object).IsAssignableFrom(type))
                {
                    field.SetValue(target, AssetConverter.Blank(type, field.Name));
                }
                else if (fillMissing && (element != null || typeof(System.Collections.IList).IsAssignableFrom(type)) && field.GetValue(target) == null)
                {
                    field.SetValue(target, element != null ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type));
                }
            }
        }

        // A scene-type field: a child of owner, or, given "script", a template outside the scene.
        static object Field(string name, JObject json, Type type, Transform owner)
        {
            Component component = json["script"] != null
                ? Build(name, json, FindType((string)json["script"]), null)
                : Build(name, json, type, owner);
            if (type == typeof(GameObject)) return component.gameObject;
            return type.IsInstanceOfType(component) ? component : component.gameObject.GetComponent(type);
        }

        // Reads an asset (Sprite, AudioClip, Material, Texture2D) given as a string: a blank
        // asset of that name.
        class AssetConverter : JsonConverter
        {
            internal static Object Blank(Type type, string name)
            {
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType) && !IsSceneType(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.Value == null ? null : Blank(objectType, (string)reader.Value);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
