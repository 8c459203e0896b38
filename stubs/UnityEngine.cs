// A plain stand-in for the Unity engine, which can't be had here. It holds only the members that the
// game's scripts, the example and the tests call, doing the work that their callers rely on, and the
// small Host class that does the engine's part: it loads a scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(Object iObject) {
			Host.objects.Remove((GameObject)iObject);
		}
		// Keeps the object, or the object that holds the component, across scene loads.
		public static void DontDestroyOnLoad(Object iObject) {
			GameObject gameObject = iObject as GameObject ?? ((Component)iObject).gameObject;
			gameObject.kept = true;
		}
		public static T FindObjectOfType<T>() where T : Component {
			return Host.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string iName) {
			name = iName;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}
		public bool activeSelf { get; private set; } = true;
		public Transform transform {
			get { return GetComponent<Transform>(); }
		}
		public void SetActive(bool iValue) {
			activeSelf = iValue;
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform {
			get { return gameObject.transform; }
		}
		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Transform parent;
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds;
	}

	public class AudioClip : Object {
	}

	// No speaker here: each sound that starts is printed.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public void Play() {
			Console.WriteLine("Sound: " + clip.name + (loop ? ", looping" : ""));
		}
		public void PlayOneShot(AudioClip iClip, float iVolume) {
			Console.WriteLine("Sound: " + iClip.name);
		}
	}

	public class AnimationState {
		public int layer;
		internal float length;
		internal bool loop;
		internal float time;
		internal bool playing;

		public float normalizedTime {
			get { return time / length; }
		}
		// No bones move here, so a mixing transform changes nothing.
		public void AddMixingTransform(Transform iMix, bool iRecursive) {
		}
	}

	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string iName] {
			get { return states[iName]; }
		}
		public void AddClip(string iName, float iLength, bool iLoop) {
			states[iName] = new AnimationState { length = iLength, loop = iLoop };
		}
		// Starts the clip from its start and stops the other clips of its layer.
		public void Play(string iName) {
			foreach (AnimationState state in states.Values.Where(s => s.layer == states[iName].layer)) {
				state.playing = false;
			}
			states[iName].time = 0;
			states[iName].playing = true;
		}
		public bool IsPlaying(string iName) {
			return states[iName].playing;
		}
		// Stopping a clip also rewinds it.
		public void Stop(string iName) {
			states[iName].playing = false;
			states[iName].time = 0;
		}
		internal void Advance(float iDeltaTime) {
			foreach (AnimationState state in states.Values.Where(s => s.playing)) {
				state.time += iDeltaTime;
				if (!state.loop && state.time >= state.length) {
					state.time = state.length;
					state.playing = false;
				}
			}
		}
	}

	// Orthographic: world units are screen pixels, and the camera looks straight into the screen.
	public class Camera : Component {
		public static Camera main {
			get { return Object.FindObjectOfType<Camera>(); }
		}
		public Ray ScreenPointToRay(Vector3 iPoint) {
			return new Ray(new Vector3(iPoint.x, iPoint.y, transform.position.z), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 iPoint) {
			return new Vector3(iPoint.x, iPoint.y, iPoint.z - transform.position.z);
		}
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float iX, float iY) {
			x = iX;
			y = iY;
		}
		public static float Distance(Vector2 iA, Vector2 iB) {
			return (float)Math.Sqrt((iA.x - iB.x) * (iA.x - iB.x) + (iA.y - iB.y) * (iA.y - iB.y));
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float iX, float iY, float iZ) {
			x = iX;
			y = iY;
			z = iZ;
		}
		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}
		public static Vector3 operator +(Vector3 iA, Vector3 iB) {
			return new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z);
		}
		public static Vector3 operator *(Vector3 iA, float iValue) {
			return new Vector3(iA.x * iValue, iA.y * iValue, iA.z * iValue);
		}
		public static Vector3 operator /(Vector3 iA, float iValue) {
			return new Vector3(iA.x / iValue, iA.y / iValue, iA.z / iValue);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float iR, float iG, float iB, float iA) {
			r = iR;
			g = iG;
			b = iB;
			a = iA;
		}
		public static Color Lerp(Color iA, Color iB, float iT) {
			return new Color(Mathf.Lerp(iA.r, iB.r, iT), Mathf.Lerp(iA.g, iB.g, iT), Mathf.Lerp(iA.b, iB.b, iT), Mathf.Lerp(iA.a, iB.a, iT));
		}
	}

	// Nothing here reads where a label stands, so a rectangle keeps none of its values.
	public struct Rect {
		public Rect(float iX, float iY, float iWidth, float iHeight) {
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 iOrigin, Vector3 iDirection) {
			origin = iOrigin;
			direction = iDirection;
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 iCenter, Vector3 iSize) {
			center = iCenter;
			size = iSize;
		}
		// The slab test: the ray meets the box where the spans of the three axes overlap ahead of it.
		public bool IntersectRay(Ray iRay) {
			float[] origin = { iRay.origin.x, iRay.origin.y, iRay.origin.z };
			float[] direction = { iRay.direction.x, iRay.direction.y, iRay.direction.z };
			float[] min = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			float[] max = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; ++i) {
				if (direction[i] == 0) {
					if (origin[i] < min[i] || origin[i] > max[i]) {
						return false;
					}
					continue;
				}
				float t1 = (min[i] - origin[i]) / direction[i];
				float t2 = (max[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && far >= 0;
		}
	}

	public static class Mathf {
		public static float Min(float iA, float iB) {
			return Math.Min(iA, iB);
		}
		public static float Max(float iA, float iB) {
			return Math.Max(iA, iB);
		}
		public static int FloorToInt(float iValue) {
			return (int)Math.Floor(iValue);
		}
		public static float Clamp(float iValue, float iMin, float iMax) {
			return Math.Clamp(iValue, iMin, iMax);
		}
		public static float Lerp(float iA, float iB, float iT) {
			return iA + (iB - iA) * Clamp(iT, 0, 1);
		}
	}

	public enum KeyCode {
		None,
		Escape
	}

	// Set by the host for each frame: where the finger is, whether it is down, and a key pressed.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool touching;
		public static KeyCode keyPressed;
		static bool wasTouching;

		public static bool GetMouseButton(int iButton) {
			return touching;
		}
		public static bool GetMouseButtonDown(int iButton) {
			return touching && !wasTouching;
		}
		public static bool GetMouseButtonUp(int iButton) {
			return !touching && wasTouching;
		}
		public static bool GetKeyDown(KeyCode iKey) {
			return keyPressed == iKey;
		}
		internal static void EndFrame() {
			wasTouching = touching;
			keyPressed = KeyCode.None;
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Time {
		public static float deltaTime;
	}

	// Values live in memory; Load reads them from a text file, one key=value a line, and Save writes
	// them back there, as Unity keeps them on disk.
	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		public static int GetInt(string iKey, int iDefault) {
			return values.ContainsKey(iKey) ? int.Parse(values[iKey], CultureInfo.InvariantCulture) : iDefault;
		}
		public static float GetFloat(string iKey, float iDefault) {
			return values.ContainsKey(iKey) ? float.Parse(values[iKey], CultureInfo.InvariantCulture) : iDefault;
		}
		public static string GetString(string iKey, string iDefault) {
			return values.ContainsKey(iKey) ? values[iKey] : iDefault;
		}
		public static void SetInt(string iKey, int iValue) {
			values[iKey] = iValue.ToString(CultureInfo.InvariantCulture);
		}
		public static void SetFloat(string iKey, float iValue) {
			values[iKey] = iValue.ToString(CultureInfo.InvariantCulture);
		}
		public static void SetString(string iKey, string iValue) {
			values[iKey] = iValue;
		}
		public static void DeleteAll() {
			values.Clear();
		}
		public static void Load(string iPath) {
			path = iPath;
			if (File.Exists(iPath)) {
				foreach (string line in File.ReadAllLines(iPath).Where(l => l.Contains('='))) {
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
			}
		}
		public static void Save() {
			File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public static class Debug {
		public static void Log(object iMessage) {
			Console.WriteLine(iMessage);
		}
	}

	public static class Application {
		public static bool hasQuit;

		public static void Quit() {
			hasQuit = true;
		}
	}

	public class GUIStyle {
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI {
		// The texts drawn in the current frame, for the host to print.
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect iPosition, string iText, GUIStyle iStyle) {
			labels.Add(iText);
		}
	}

	// The engine's part: loads a scene and runs its frames, calling the scripts' messages by name.
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();

		// The objects of the earlier scene go, but those kept; iBuild creates and wires the new ones,
		// then each of them is woken.
		public static void LoadScene(Action iBuild) {
			objects.RemoveAll(o => !o.kept);
			int first = objects.Count;
			iBuild();
			foreach (MonoBehaviour behaviour in Behaviours(objects.Skip(first))) {
				Send(behaviour, "Awake");
			}
		}
		public static void RunFrame(float iDeltaTime) {
			Time.deltaTime = iDeltaTime;
			foreach (MonoBehaviour behaviour in Behaviours(objects).Where(b => !b.started)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours(objects)) {
				Send(behaviour, "Update");
			}
			foreach (Animation animation in objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Animation>())) {
				animation.Advance(iDeltaTime);
			}
			GUI.labels.Clear();
			foreach (MonoBehaviour behaviour in Behaviours(objects)) {
				Send(behaviour, "OnGUI");
			}
			Input.EndFrame();
		}
		public static void Pause(bool iPaused) {
			foreach (MonoBehaviour behaviour in Behaviours(objects)) {
				Send(behaviour, "OnApplicationPause", iPaused);
			}
		}
		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> iObjects) {
			return iObjects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
		static void Send(MonoBehaviour iBehaviour, string iMessage, params object[] iArguments) {
			MethodInfo method = iBehaviour.GetType().GetMethod(iMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && objects.Contains(iBehaviour.gameObject)) {
				method.Invoke(iBehaviour, BindingFlags.DoNotWrapExceptions, null, iArguments, null);
			}
		}
	}
}
