// Stand-in for the game engine (namespaces UnityEngine and UnityEngine.UI): only the members that the
// game's scripts call, plus what host/ needs to drive the frames. It draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public static List<Object> scene = new List<Object>();
		public string name;

		public Object()
		{
			scene.Add(this);
		}

		/// <summary>
		/// Only a null reference is false in this stub; in Unity a destroyed object also converts
		/// to false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !(o is null);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return scene.OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Component
	{
		public List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
		}

		public void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutines.Contains(coroutine) && Time.frameCount > coroutine.frame && Time.time >= coroutine.resumeTime)
				{
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
		}
	}

	public class Coroutine
	{
		public IEnumerator routine;
		public int frame;
		public float resumeTime;
		public bool done;

		public void Step()
		{
			done = !routine.MoveNext();
			frame = Time.frameCount;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds resumes on the next frame here, so
			// WaitForEndOfFrame waits a whole frame, while Unity resumes it at the end of the
			// current one.
			resumeTime = wait == null ? 0f : Time.time + wait.seconds - 0.0001f;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float time;
		public static int frameCount;
	}

	public enum KeyCode
	{
		Escape,
		LeftArrow,
		RightArrow
	}

	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Application
	{
		public static bool isQuit;

		public static void Quit()
		{
			isQuit = true;
		}
	}

	public static class Debug
	{
		public static TextWriter writer = Console.Out;

		public static void Log(object message)
		{
			writer.WriteLine(message);
		}

		public static void LogError(object message)
		{
			writer.WriteLine("Error: " + message);
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
			{
				if (Path.ChangeExtension(Path.GetRelativePath(root, file), null) == path)
				{
					return new T { name = path };
				}
			}
			return null;
		}
	}

	public static class PlayerPrefs
	{
		private static string FileName()
		{
			return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		}

		private static Dictionary<string, string> Read()
		{
			if (!File.Exists(FileName()))
			{
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(FileName()).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		public static bool HasKey(string key)
		{
			return Read().ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Read().GetValueOrDefault(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> values = Read();
			values[key] = value;
			File.WriteAllLines(FileName(), values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color from, Color to, float t)
		{
			return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
		}
	}

	public static class Mathf
	{
		public static float Lerp(float from, float to, float t)
		{
			return from + (to - from) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Shader : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string property, float value)
		{
			floats[property] = value;
		}
	}

	public class GameObject : Object
	{
		public bool activeSelf = true;

		public void SetActive(bool value)
		{
			// Only the flag changes in this stub; Unity also stops the object's components from
			// updating and calls their OnDisable.
			activeSelf = value;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public string sortingLayerName = "Default";
		public Material material = new Material();
	}

	public class Animator : Component
	{
		public List<string> triggers = new List<string>();
		public Dictionary<string, Action> events = new Dictionary<string, Action>();

		public void SetTrigger(string trigger)
		{
			triggers.Add(trigger);
			// An action registered under the trigger's name runs at once in this stub, while Unity
			// raises animation events only when the playing clip reaches them.
			if (events.ContainsKey(trigger))
			{
				events[trigger]();
			}
		}

		public void ResetTrigger(string trigger)
		{
			triggers.Remove(trigger);
		}
	}

	public class Camera : Component
	{
		public int pixelWidth = 1080;
		public int pixelHeight = 1920;
		public float orthographicSize;
	}

	public class AudioSource : Component
	{
		public float pitch = 1f;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Color color = Color.white;
		public float fillAmount = 1f;
		public Sprite sprite;
		public Material material = new Material();
	}

	public class RawImage : Component
	{
		public Color color = Color.white;
		public Texture texture;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}
}
