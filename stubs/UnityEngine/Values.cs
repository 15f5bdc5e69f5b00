// A plain stand-in for the Unity engine, not Unity itself: values, time, input, saved preferences and the
// device's services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Degrees about z, then x, then y, as Unity turns.</summary>
		public static Quaternion Euler(float x, float y, float z) {
			return axis(0, 1, 0, y) * axis(1, 0, 0, x) * axis(0, 0, 1, z);
		}

		static Quaternion axis(float x, float y, float z, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Round(float f) => MathF.Round(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		public static float Min(float a, float b) => MathF.Min(a, b);
		public static float Max(float a, float b) => MathF.Max(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// An axis never set gives 0 here, unlike Unity, where an axis name that is not set up is
		/// an error.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

		/// <summary>The host's: holds an axis at a value, as a stick or keys would.</summary>
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Int, float and string keys, read from persistentDataPath at first use and written by Save.</summary>
	public static class PlayerPrefs {
		internal class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		/// <summary>Read once a launch: PlayerLoop.Reset drops it, so a new launch reads the file again.</summary>
		internal static Store store;

		static string file => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Store prefs => store ??= File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();

		public static int GetInt(string key) => prefs.ints.GetValueOrDefault(key);
		public static float GetFloat(string key) => prefs.floats.GetValueOrDefault(key);
		public static string GetString(string key) => prefs.strings.GetValueOrDefault(key, "");
		public static void SetInt(string key, int value) => prefs.ints[key] = value;
		public static void SetFloat(string key, float value) => prefs.floats[key] = value;
		public static void SetString(string key, string value) => prefs.strings[key] = value;
		/// <summary>
		/// Nothing is written until Save is called, unlike Unity, which also saves on quit; Main
		/// calls Save at exit.
		/// </summary>
		public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application {
		/// <summary>UNITY_PERSISTENT_DATA_PATH, else ~/.pda.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pda");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Any non-loopback interface that is up counts as a LAN, and carrier data is never
		/// reported.
		/// </summary>
		public static NetworkReachability internetReachability =>
			Network.lan().Any() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
	}

	public static class SystemInfo {
		/// <summary>From the first battery in /sys/class/power_supply, else -1 as where there is none.</summary>
		public static float batteryLevel {
			get {
				string root = "/sys/class/power_supply";
				foreach (string d in Directory.Exists(root) ? Directory.GetDirectories(root) : new string[0]) {
					if (File.Exists(d + "/capacity") && File.ReadAllText(d + "/type").Trim() == "Battery") {
						return int.Parse(File.ReadAllText(d + "/capacity")) / 100f;
					}
				}
				return -1;
			}
		}
	}

	public struct NetworkPlayer {
		public string ipAddress;
	}

	public static class Network {
		/// <summary>This machine's LAN address, as on a device.</summary>
		public static NetworkPlayer player => new NetworkPlayer {
			ipAddress = lan().SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
				.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)?.ToString() ?? "0.0.0.0"
		};

		internal static IEnumerable<NetworkInterface> lan() {
			return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus != OperationalStatus.Down && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
		}
	}

	public class CharacterController : Component {
		/// <summary>
		/// Just adds the motion to the position, with no collision and no result, unlike Unity's
		/// Move, which collides and returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
		}
	}
}
