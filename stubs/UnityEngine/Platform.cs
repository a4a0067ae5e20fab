// Stand-in for the Unity engine: time, input, the 800 x 480 screen, the log, PlayerPrefs kept in a
// file under Application.persistentDataPath, real HTTP and file:// reads for WWW, and the Android
// activity, which prints each call and answers two of them: the network state of this machine, and
// its own package name, which is not the game's, so the package check refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {

	public static class Time {
		/// <summary>
		/// Grows only by Engine.Step for each Engine.frame, so it tracks frames counted by Engine
		/// rather than the real elapsed (scaled) time that Unity reports.
		/// </summary>
		public static float time { get { return Engine.frame * Engine.Step; } }
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.mouse; } }

		/// <summary>
		/// Only button 0 is ever reported as pressed here, unlike Unity, which also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.buttonDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && Engine.buttonUp;
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application {
		/// <summary>
		/// A writable field set to Android, unlike Unity, where platform is a read-only property
		/// giving the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = "PlayerData";
		/// <summary>
		/// Returns the same folder as persistentDataPath, unlike Unity, where dataPath is the
		/// game's own data folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName; } }
	}

	public static class Resources {
		public static Object Load(string path) {
			// Always gives null, unlike Unity, which loads the asset at that path from a Resources
			// folder.
			return null;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, JsonElement> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Prefs {
			get {
				if(prefs == null) {
					prefs = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return prefs;
			}
		}

		static void Set(string key, object value) {
			Prefs[key] = JsonSerializer.SerializeToElement(value);
			// Every set writes the whole file at once, unlike Unity, which writes to disk on
			// PlayerPrefs.Save or at quit.
			Save();
		}

		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value);
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}

		public static void DeleteAll() {
			Prefs.Clear();
			Save();
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}

		public void AddField(string fieldName, int value) {
			AddField(fieldName, value.ToString());
		}
	}

	// the request starts when it is made; a coroutine that yields it resumes once it has finished
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<Task> pending = new List<Task>();
		readonly Task task;
		byte[] data = new byte[0];
		string _error;

		public WWW(string url) : this(url, null) {}

		public WWW(string url, WWWForm form) {
			if(url.StartsWith("file://")) {
				string path = url.Substring("file://".Length);
				if(File.Exists(path)) {
					data = File.ReadAllBytes(path);
				} else {
					_error = "Couldn't open file " + path;
				}
				task = Task.CompletedTask;
				return;
			}
			task = Fetch(url, form);
			lock(pending) {
				pending.Add(task);
			}
		}

		async Task Fetch(string url, WWWForm form) {
			try {
				HttpResponseMessage response = form == null
					? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				data = await response.Content.ReadAsByteArrayAsync();
				if(!response.IsSuccessStatusCode) {
					_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch(Exception e) {
				_error = e.Message;
			}
		}

		internal void Wait() {
			try {
				task.Wait();
			} catch(Exception) {
			}
		}

		internal static void WaitAll(int milliseconds) {
			Task[] all;
			lock(pending) {
				all = pending.ToArray();
			}
			try {
				Task.WaitAll(all, milliseconds);
			} catch(Exception) {
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { return isDone ? _error : null; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(data) : string.Empty; } }
		public Texture2D texture { get { return new Texture2D { png = data }; } }
	}

	public class AndroidJavaObject {
		const string packageName = "com.standin.activity";
		readonly string name;

		public AndroidJavaObject(string name) {
			this.name = name;
		}

		public void Call(string methodName, params object[] args) {
			Debug.Log(("android " + methodName + " " + string.Join(" ", args.Select(a => (a + "").Replace("\0", "\\0")))).TrimEnd());
			if(methodName == "onEvent" && args.Length > 0 && "GetNetWork".Equals(args[0])) {
				Answer("CallBackNetState", NetworkInterface.GetIsNetworkAvailable() ? "1" : "0");
			} else if(methodName == "onEvent" && args.Length > 0 && "VerifyPackageId".Equals(args[0])) {
				Answer("LoadVerifyInfo", packageName);
			}
		}

		// as UnitySendMessage: on the next frame, to the object the game names AndroidManager
		static void Answer(string methodName, string message) {
			Engine.NextFrame(() => {
				Debug.Log("android answers " + methodName + " " + message);
				Engine.Send("AndroidManager", methodName, message);
			});
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}

		public T GetStatic<T>(string fieldName) {
			// Ignores T and gives a new object named after the field, unlike Unity, which reads
			// the static Java field.
			return (T)(object)new AndroidJavaObject(fieldName);
		}
	}
}
