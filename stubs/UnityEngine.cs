// Stand-in for the Unity engine's types that the project calls; the engine isn't here. They are
// wrappers over the stand-in IL2CPP runtime, like the proxies: a wrapper is rebuilt on every read,
// so names and pixels are kept by native object, never in the wrapper.
using System;
using System.Collections.Generic;
using System.Numerics;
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
		/// Frees what the engine keeps for the object: its name and, for a texture, its pixels.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			names.Remove(obj.Pointer);
			Texture.Free(obj.Pointer);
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

			public int Mips;

			/// <summary>
			/// Each slice holds its mip levels one after another, from the full size down.
			/// </summary>
			public Color[][] Slices;

			/// <summary>
			/// Where a mip level starts in a slice, and its size: each level halves the one above.
			/// </summary>
			public (int Start, int Width, int Height) Mip(int level)
			{
				int start = 0;
				for (int i = 0; i < level; i++)
				{
					start += Math.Max(1, Width >> i) * Math.Max(1, Height >> i);
				}
				return (start, Math.Max(1, Width >> level), Math.Max(1, Height >> level));
			}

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
		/// Allocates a native texture whose texels all start at (0, 0, 0, 0); a mip chain runs down
		/// to 1x1.
		/// </summary>
		internal Texture(string className, int width, int height, int depth, TextureFormat format, bool mipChain) : base(New(className))
		{
			var data = new Pixels { Width = width, Height = height, Format = format, Mips = mipChain ? BitOperations.Log2((uint)Math.Max(width, height)) + 1 : 1, Slices = new Color[depth][] };
			for (int i = 0; i < depth; i++)
			{
				data.Slices[i] = new Color[data.Mip(data.Mips).Start];
			}
			pixels[Pointer] = data;
		}

		internal static void Free(IntPtr pointer)
		{
			pixels.Remove(pointer);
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
			: base("Texture2D", width, height, 1, textureFormat, mipChain)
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
		/// There is no GPU to upload to; updating the mipmaps makes each lower level's texel the
		/// average of the 2x2 texels above it.
		/// </summary>
		public void Apply(bool updateMipmaps = true)
		{
			Color[] texels = Data.Slices[0];
			for (int level = 1; updateMipmaps && level < Data.Mips; level++)
			{
				(int from, int fromWidth, int fromHeight) = Data.Mip(level - 1);
				(int to, int width, int height) = Data.Mip(level);
				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y++)
					{
						Color sum = default;
						for (int i = 0; i < 4; i++)
						{
							Color texel = texels[from + Math.Min(2 * y + i / 2, fromHeight - 1) * fromWidth + Math.Min(2 * x + i % 2, fromWidth - 1)];
							sum = new Color(sum.r + texel.r / 4f, sum.g + texel.g / 4f, sum.b + texel.b / 4f, sum.a + texel.a / 4f);
						}
						texels[to + y * width + x] = sum;
					}
				}
			}
		}
	}

	public class Texture2DArray : Texture
	{
		public Texture2DArray(int width, int height, int depth, TextureFormat textureFormat, bool mipChain, bool linear)
			: base("Texture2DArray", width, height, depth, textureFormat, mipChain)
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

		public Color[] GetPixels(int arrayElement, int miplevel = 0)
		{
			(int start, int width, int height) = Data.Mip(miplevel);
			return Array.ConvertAll(Data.Slices[arrayElement][start..(start + width * height)], Data.Held);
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
		/// Copies a whole slice, every mip level of it.
		/// </summary>
		public static void CopyTexture(Texture src, int srcElement, Texture dst, int dstElement)
		{
			if (src.width != dst.width || src.height != dst.height || src.Data.Format != dst.Data.Format || src.Data.Mips != dst.Data.Mips)
			{
				throw new ArgumentException("CopyTexture: source and destination differ in size, format or mip count");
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
