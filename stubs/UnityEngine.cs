// Stand-in for the Unity engine's types that the project calls; the engine isn't here. They are
// wrappers over the stand-in IL2CPP runtime, like the proxies: a wrapper is rebuilt on every read,
// so names and pixels are kept by native object, never in the wrapper.
using System;
using System.Collections.Generic;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.InteropTypes;

namespace UnityEngine
{
	public class Object : Il2CppObjectBase
	{
		private static readonly Dictionary<IntPtr, string> names = new();

		public Object(IntPtr pointer) : base(pointer)
		{
		}

		public string name
		{
			get { return names.GetValueOrDefault(Pointer); }
			set { names[Pointer] = value; }
		}

		/// <summary>
		/// Allocates a native object of the engine's class of that name.
		/// </summary>
		protected static IntPtr New(string className)
		{
			return IL2CPP.il2cpp_object_new(IL2CPP.GetIl2CppClass("UnityEngine.CoreModule.dll", "UnityEngine", className));
		}
	}

	public class MonoBehaviour : Object
	{
		public MonoBehaviour(IntPtr pointer) : base(pointer)
		{
		}

		public MonoBehaviour() : base(New("MonoBehaviour"))
		{
		}
	}

	public class Renderer : Object
	{
		public Renderer(IntPtr pointer) : base(pointer)
		{
		}
	}

	public class Texture : Object
	{
		internal sealed class Pixels
		{
			public int Width;

			public int Height;

			public TextureFormat Format;

			public Color[][] Slices;

			/// <summary>
			/// A texel as its format holds it: Alpha8 only alpha, RGB24 no alpha.
			/// </summary>
			public Color Held(Color color)
			{
				return Format switch
				{
					TextureFormat.Alpha8 => new Color(0f, 0f, 0f, color.a),
					TextureFormat.RGB24 => new Color(color.r, color.g, color.b, 1f),
					_ => color
				};
			}

			/// <summary>
			/// Coordinates outside the texture repeat.
			/// </summary>
			public int Index(int x, int y)
			{
				return (y % Height + Height) % Height * Width + (x % Width + Width) % Width;
			}
		}

		private static readonly Dictionary<IntPtr, Pixels> pixels = new();

		public Texture(IntPtr pointer) : base(pointer)
		{
		}

		/// <summary>
		/// Allocates a native texture whose texels all start at (0, 0, 0, 0).
		/// </summary>
		internal Texture(string className, int width, int height, int depth, TextureFormat format) : base(New(className))
		{
			Color[][] slices = new Color[depth][];
			for (int i = 0; i < depth; i++)
			{
				slices[i] = new Color[width * height];
			}
			pixels[Pointer] = new Pixels { Width = width, Height = height, Format = format, Slices = slices };
		}

		internal Pixels Data => pixels[Pointer];

		public int width => Data.Width;

		public int height => Data.Height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(IntPtr pointer) : base(pointer)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true, bool linear = false)
			: base("Texture2D", width, height, 1, textureFormat)
		{
		}

		public Color GetPixel(int x, int y)
		{
			return Data.Held(Data.Slices[0][Data.Index(x, y)]);
		}

		public void SetPixel(int x, int y, Color color)
		{
			Data.Slices[0][Data.Index(x, y)] = color;
		}

		/// <summary>
		/// There is no GPU to upload to.
		/// </summary>
		public void Apply(bool updateMipmaps = true)
		{
		}
	}

	public class Texture2DArray : Texture
	{
		public Texture2DArray(int width, int height, int depth, TextureFormat textureFormat, bool mipChain, bool linear)
			: base("Texture2DArray", width, height, depth, textureFormat)
		{
		}

		public int depth => Data.Slices.Length;

		/// <summary>
		/// Only the editor's texture import reads it, and there is none here.
		/// </summary>
		public bool alphaIsTransparency
		{
			set { }
		}

		public Color[] GetPixels(int arrayElement)
		{
			return Array.ConvertAll(Data.Slices[arrayElement], Data.Held);
		}
	}

	public class Texture3D : Texture
	{
		public Texture3D(IntPtr pointer) : base(pointer)
		{
		}
	}

	public class Cubemap : Texture
	{
		public Cubemap(IntPtr pointer) : base(pointer)
		{
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies a whole slice; the mip levels are not kept.
		/// </summary>
		public static void CopyTexture(Texture src, int srcElement, int srcMip, Texture dst, int dstElement, int dstMip)
		{
			if (src.width != dst.width || src.height != dst.height || src.Data.Format != dst.Data.Format)
			{
				throw new ArgumentException("CopyTexture: source and destination differ in size or format");
			}
			src.Data.Slices[srcElement].CopyTo(dst.Data.Slices[dstElement], 0);
		}
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;
	}

	public struct Vector4
	{
		public float x;

		public float y;

		public float z;

		public float w;
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4
	}

	public static class Mathf
	{
		public static float Max(float a, float b) => Math.Max(a, b);

		public static float Min(float a, float b) => Math.Min(a, b);

		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

		public static float Pow(float f, float p) => MathF.Pow(f, p);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.Error.WriteLine(message);
	}
}

namespace UnityEngine.Rendering
{
	// Only imported by the compiler; a namespace crosses to it only with a type in it.
	internal static class Imported
	{
	}
}
