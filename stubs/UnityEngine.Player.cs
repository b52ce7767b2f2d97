// Stand-in for the Unity engine (UnityEngine) on an Android player: the console, the speaker,
// particles, textures and the Java bridge. The native side (share sheet, feedback, analytics, ads,
// ranking) is an outside service: each call to it is written to the console.
using System;
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		// Unity's Assets folder, set by the host.
		public static string dataPath { get; set; }
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The speaker: what it plays or stops is written to the console.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("play: " + (clip == null ? "nothing" : clip.name));
		}

		public void Stop()
		{
			Console.WriteLine("stop");
		}
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	/// <summary>
	/// Each Play emits one burst; Clear takes away the particles still shown.
	/// </summary>
	public class ParticleSystem : Component
	{
		public Color startColor;

		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }

		public void Play()
		{
			isPlaying = true;
			particleCount++;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
			particleCount = 0;
		}
	}

	public class Texture2D : Object
	{
		readonly int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// A new texture is blank: every pixel white.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int x = 0; x < width; x++) {
				for (int y = 0; y < height; y++) {
					png.SetPixel(new Pixel(255, 255, 255, 255, false), x, y);
				}
			}
			using (MemoryStream stream = new MemoryStream()) {
				png.Save(stream);
				return stream.ToArray();
			}
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string javaName;

		internal AndroidJavaObject(string javaName)
		{
			this.javaName = javaName;
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("android: " + javaName + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, Text)) + ")");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		// The activity is the only static that the scripts read.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject(fieldName);
		}

		public void Dispose()
		{
		}

		static string Text(object arg)
		{
			if (arg is bool) {
				return (bool)arg ? "true" : "false";
			}
			return arg == null ? "null" : arg is AndroidJavaObject ? ((AndroidJavaObject)arg).javaName : arg.ToString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
