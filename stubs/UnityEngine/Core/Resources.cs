// Stand-in for Unity's UnityEngine.Resources: the assets the host registers (prefabs built in
// code), and the text files under Resources/ beside the program (as TextAsset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".json", ".txt", ".csv", ".xml", ".bytes" };

		// A GameObject registered here becomes an asset: out of the scene and never awake.
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null && !go.isAsset) {
				go.transform.parent = null;
				go.isAsset = true;
				Scene.roots.Remove(go);
			}
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) {
				return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			}
			// Each call reads the file again and returns a new TextAsset, whereas Unity returns
			// the same object when the same resource is loaded again.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string extension in textExtensions) {
				if (File.Exists(file + extension) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) {
					return new TextAsset(File.ReadAllText(file + extension)) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			string folder = path.TrimEnd('/') + "/";
			foreach (KeyValuePair<string, Object> asset in assets) {
				if ((asset.Key.StartsWith(folder) || asset.Key == path) && systemTypeInstance.IsInstanceOfType(asset.Value)) {
					found.Add(asset.Value);
				}
			}
			string directory = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (Directory.Exists(directory)) {
				foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories)) {
					string relative = Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), file).Replace('\\', '/');
					Object loaded = Load(relative.Substring(0, relative.Length - Path.GetExtension(relative).Length), systemTypeInstance);
					if (loaded != null) {
						found.Add(loaded);
					}
				}
			}
			return found.ToArray();
		}
	}

	public class TextAsset : Object
	{
		string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text {
			get { return m_Text; }
		}

		public override string ToString()
		{
			return m_Text;
		}
	}
}
