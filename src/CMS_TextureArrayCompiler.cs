/*
 * Bakes a list of material layers into Texture2DArray assets inside the Unity editor. Setting
 * Compile makes the next Update do three things in order. It can first derive each layer's
 * AlbedoTint from its albedo pixels. It then builds one RGBA array holding colour, weight and
 * correction slices for every layer. Last, it builds three arrays for the normal, height and
 * roughness maps. Each builder checks that the source maps share one size, fills a working
 * Texture2D pixel by pixel, copies it into an array slice with Graphics.CopyTexture, and saves the
 * arrays through AssetDatabase.
 */
using System;
using System.IO;
using UnityEditor;
using UnityEngine;
using UnityEngine.Rendering;

public class CMS_TextureArrayCompiler : MonoBehaviour
{
	/// <summary>
	/// Holds the last albedo array built by CompileArrays_ToArrayTextureDataSources, after it has
	/// been saved as an asset.
	/// </summary>
	private Texture2DArray m_texArrayA;

	private Texture2DArray m_texArrayB;

	/// <summary>
	/// One-shot trigger: Update runs a compile while it is true and then clears it, whether or not
	/// the compile succeeded.
	/// </summary>
	public bool Compile;

	/// <summary>
	/// When set together with Compile, recomputes every layer's AlbedoTint before the arrays are
	/// built; it is cleared after that pass.
	/// </summary>
	public bool ComputeColorGuides;

	/// <summary>
	/// A layer's index here is its slice index in every generated array.
	/// </summary>
	public CMS_MaterialLayer[] Layers;

	public string Name;

	/// <summary>
	/// The colour pass runs first, so the tints it writes are the ones the albedo builder reads.
	/// The two builders are independent: a size mismatch that ends the albedo step early does not
	/// stop the map step.
	/// </summary>
	private void Update()
	{
		if (Compile)
		{
			if (ComputeColorGuides)
			{
				CalcColors();
				ComputeColorGuides = false;
			}
			if (Layers != null && Layers.Length != 0)
			{
				CompileArrays_ToArrayTextureDataSources();
				CompileArrays_To2DTextureArrayOnDisk();
			}
			else
			{
				Debug.Log("Texture Array Compiler : No layers defined !");
			}
			Compile = false;
		}
	}

	/// <summary>
	/// Sets each layer's AlbedoTint to the hue of its albedo, averaged over the pixels that pass
	/// the filter below. Layers with no albedo, or whose pixels are all filtered out, keep their
	/// current tint.
	/// </summary>
	private void CalcColors()
	{
		if (Layers == null || Layers.Length == 0)
		{
			return;
		}
		float tintR = 0f;
		float tintG = 0f;
		float tintB = 0f;
		float brightness = 0f;
		int tintedLayers = 0;
		Color color = default(Color);
		for (int i = 0; i < Layers.Length; i++)
		{
			float red = 0f;
			float green = 0f;
			float sumR = 0f;
			float sumG = 0f;
			float sumB = 0f;
			float gray = 0f;
			int pixelCount = 0;
			Texture2D albedo = Layers[i].m_albedo;
			if (albedo == null)
			{
				continue;
			}
			for (int x = 0; x < albedo.width; x++)
			{
				for (int y = 0; y < albedo.height; y++)
				{
					// GetPixel reads CPU-side data, so each albedo must be readable (Read/Write
					// enabled in its import settings).
					Color pixel = albedo.GetPixel(x, y);
					float grayscale = pixel.grayscale;
					// Pixels with grayscale at or below 0.005, or alpha at or below 0.05, are
					// skipped and do not count toward pixelCount.
					if (grayscale > 0.005 && pixel.a > 0.05f)
					{
						sumR += pixel.r;
						sumG += pixel.g;
						sumB += pixel.b;
						gray += grayscale;
						pixelCount++;
					}
				}
			}
			if (pixelCount > 0)
			{
				red = sumR / pixelCount;
				green = sumG / pixelCount;
				float blue = sumB / pixelCount;
				gray /= pixelCount;
				// The channel averages are divided by the average grayscale, so the tint keeps the
				// hue and not the brightness. For two pixels of (0.5,0.5,0.5), the average is 0.5,
				// the average grayscale 0.5, and the tint channel is 1.
				red /= gray;
				green /= gray;
				blue /= gray;
				color.r = red;
				color.g = green;
				color.b = blue;
				color.a = 1f;
				Layers[i].AlbedoTint = color;
				tintR += red;
				tintG += green;
				tintB += blue;
				// brightness gains a quarter of each layer's average grayscale.
				brightness += gray * 0.25f;
				tintedLayers++;
			}
		}
		// At this point brightness is positive, because each counted pixel has grayscale above
		// 0.005. That keeps the division in the below-0.2 branch defined.
		if (tintedLayers > 0)
		{
			tintR /= tintedLayers;
			tintG /= tintedLayers;
			tintB /= tintedLayers;
			if (brightness > 0.8)
			{
				float darken = 0.7f / brightness;
				tintR *= darken;
				tintG *= darken;
				tintB *= darken;
			}
			else if (brightness < 0.2)
			{
				float lighten = 0.3f / brightness;
				tintR *= lighten;
				tintG *= lighten;
				tintB *= lighten;
			}
			float highest = Mathf.Max(Mathf.Max(tintR, tintG), tintB);
			float lowest = Mathf.Min(Mathf.Min(tintR, tintG), tintB);
			float spread = highest - lowest;
			// Channels that are equal to within 0.001 form a neutral grey, and are scaled by four
			// times their shared value.
			if (Mathf.Abs(spread) < 0.001)
			{
				float boost = highest * 4f;
				tintR *= boost;
				tintG *= boost;
				tintB *= boost;
			}
		}
		// brightness sums a quarter of each tinted layer's average grayscale, so four layers
		// averaging 0.9 give 4 × 0.225 = 0.9. Above 0.8, layer 0's albedo is replaced by a new 1x1
		// texture of grey 0.44, and its tint is reset to white.
		if (brightness > 0.8)
		{
			color.r = color.g = color.b = 0.44f;
			color.a = 1f;
			Layers[0].m_albedo = new Texture2D(1, 1);
			Layers[0].m_albedo.SetPixel(0, 0, color);
			Layers[0].m_albedo.Apply();
			Layers[0].AlbedoTint = Color.white;
		}
	}

	/// <summary>
	/// Builds the albedo Texture2DArray from three slices per layer (a tinted colour slice, an
	/// alpha weight slice and a correction slice), then saves it. Every albedo present must share
	/// one size; the first mismatch logs an error and returns with nothing saved.
	/// </summary>
	private void CompileArrays_ToArrayTextureDataSources()
	{
		if (Layers != null && Layers.Length != 0)
		{
			int width = 0;
			int height = 0;
			for (int i = 0; i < Layers.Length; i++)
			{
				if (Layers[i].m_albedo != null)
				{
					if (width == 0 && height == 0)
					{
						width = Layers[i].m_albedo.width;
						height = Layers[i].m_albedo.height;
					}
					else if (Layers[i].m_albedo.width != width || Layers[i].m_albedo.height != height)
					{
						Debug.LogError("Texture Array compiler : Albedo texture size don't match on " + Layers[i].m_albedo.name);
						return;
					}
				}
			}
			// When no layer has an albedo, each slice falls back to 4x4.
			if (width == 0)
			{
				width = 4;
				height = 4;
			}
			// The array holds every layer's colour data, then their weight data, then their
			// correction data: layer j's slices are j, Layers.Length + j and 2 * Layers.Length + j.
			Texture2DArray albedoArray = new Texture2DArray(width, height, Layers.Length * 3, TextureFormat.RGBA32, mipChain: true, linear: false);
			albedoArray.alphaIsTransparency = true;
			// Each working set pairs a full-size RGBA32 texture with a 1x1 ARGB4444 one. Only
			// element 0 of each set is ever copied into the array.
			Texture2D[] colorData = new Texture2D[2]
			{
				new Texture2D(width, height, TextureFormat.RGBA32, mipChain: true),
				new Texture2D(1, 1, TextureFormat.ARGB4444, mipChain: false)
			};
			colorData[0].name = "Albedo color data";
			colorData[1].name = "Albedo color data empty";
			Texture2D[] weightData = new Texture2D[2]
			{
				new Texture2D(width, height, TextureFormat.RGBA32, mipChain: true),
				new Texture2D(1, 1, TextureFormat.ARGB4444, mipChain: false)
			};
			weightData[0].name = "Albedo weight data";
			weightData[1].name = "Albedo weight data empty";
			Texture2D[] correctionData = new Texture2D[2]
			{
				new Texture2D(width, height, TextureFormat.RGBA32, mipChain: true),
				new Texture2D(1, 1, TextureFormat.ARGB4444, mipChain: false)
			};
			correctionData[0].name = "Albedo correction data";
			correctionData[1].name = "Albedo correction data empty";
			for (int j = 0; j < Layers.Length; j++)
			{
				CMS_MaterialLayer layer = Layers[j];
				for (int k = 0; k < colorData.Length; k++)
				{
					Texture2D colorTexture = colorData[k];
					for (int x = 0; x < width; x++)
					{
						for (int y = 0; y < height; y++)
						{
							// A layer without an albedo is treated as opaque white.
							Color pixel = Color.white;
							if (layer.m_albedo != null)
							{
								pixel = layer.m_albedo.GetPixel(x, y);
							}
							float r = Mathf.Max(0.001f, pixel.r);
							float g = Mathf.Max(0.001f, pixel.g);
							float b = Mathf.Max(0.001f, pixel.b);
							float a = Mathf.Max(0.001f, pixel.a);
							// liftedLuminance moves CenterLuminance toward 1 by Brightness, and
							// loweredLuminance moves it toward 0 by Darkness. CenterLuminance 0.5,
							// Brightness 0.4 and Darkness 0.2 give 0.7 and 0.4.
							float liftedLuminance = layer.CenterLuminance + (1f - layer.CenterLuminance) * layer.Brightness;
							float loweredLuminance = layer.CenterLuminance - layer.CenterLuminance * layer.Darkness;
							float tintR = layer.AlbedoTint.r;
							float tintG = layer.AlbedoTint.g;
							float tintB = layer.AlbedoTint.b;
							// Each output channel starts at 0.001, then gains liftedLuminance
							// times the tint.
							float outR = 0.001f;
							float outG = 0.001f;
							float outB = 0.001f;
							// When CenterLuminance is 0.1 or below, every pixel takes the full
							// tint, with no blend toward white for dark pixels.
							if (layer.CenterLuminance - 0.1 > 0.0)
							{
								float darkest = Mathf.Clamp01(Mathf.Min(Mathf.Min(r, g), b));
								if (darkest < loweredLuminance)
								{
									// Pixels whose darkest channel falls below loweredLuminance get
									// a tint scaled by how dark they are. With a minimum of 0.2 and
									// loweredLuminance of 0.4, t is 0.5, halfway between white and
									// the tint.
									float t = darkest / loweredLuminance;
									outR += liftedLuminance * Mathf.Lerp(1f, tintR, t);
									outG += liftedLuminance * Mathf.Lerp(1f, tintG, t);
									outB += liftedLuminance * Mathf.Lerp(1f, tintB, t);
								}
								else
								{
									outR += liftedLuminance * tintR;
									outG += liftedLuminance * tintG;
									outB += liftedLuminance * tintB;
								}
							}
							else
							{
								outR += liftedLuminance * tintR;
								outG += liftedLuminance * tintG;
								outB += liftedLuminance * tintB;
							}
							outR = Mathf.Clamp01(outR);
							outG = Mathf.Clamp01(outG);
							outB = Mathf.Clamp01(outB);
							// Above 0.8, a highlight term is added. midtone falls off toward both
							// black and white. For (0.5, 0.5, 0.5), minTerm is about 0.71 and
							// maxTerm about 0.81, and (2.1 × 0.71)^0.15 is about 1.06, clamped to
							// 1. For a black pixel at the 0.001 floor, midtone is about 0.67.
							if (liftedLuminance > 0.8)
							{
								float minTerm = Mathf.Pow(Mathf.Clamp01(Mathf.Min(Mathf.Min(r, g), b)), 0.5f);
								float maxTerm = Mathf.Pow(1f - Mathf.Clamp01(Mathf.Max(Mathf.Max(r, g), b)), 0.3f);
								float midtone = Mathf.Pow(2.1f * Mathf.Min(minTerm, maxTerm), 0.15f);
								if (midtone > 1.0)
								{
									midtone = 1f;
								}
								float highlight = liftedLuminance * midtone;
								float highlightR = highlight;
								float highlightG = highlight;
								float highlightB = highlight;
								float darkest = Mathf.Clamp01(Mathf.Min(Mathf.Min(r, g), b));
								if (darkest < loweredLuminance)
								{
									float t2 = darkest / loweredLuminance;
									highlightR *= Mathf.Lerp(1f, tintR, t2);
									highlightG *= Mathf.Lerp(1f, tintG, t2);
									highlightB *= Mathf.Lerp(1f, tintB, t2);
								}
								else
								{
									highlightR *= tintR;
									highlightG *= tintG;
									highlightB *= tintB;
								}
								highlightR = Mathf.Clamp01(highlightR);
								highlightG = Mathf.Clamp01(highlightG);
								highlightB = Mathf.Clamp01(highlightB);
								highlight = (highlightR + highlightG + highlightB) / 3f;
								float highest = Mathf.Max(Mathf.Max(highlightR, highlightG), highlightB);
								float lowest = Mathf.Min(Mathf.Min(highlightR, highlightG), highlightB);
								float spread = highest - lowest;
								// When the highlight channels differ, each is pulled 20% toward
								// their mean. For example, (1, 0.5, 0.5) has a mean of about 0.667
								// and becomes about (0.93, 0.53, 0.53).
								if (Mathf.Abs(spread) > 0.001)
								{
									highlightR = (2f * highlight + 8f * highlightR) / 10f;
									highlightG = (2f * highlight + 8f * highlightG) / 10f;
									highlightB = (2f * highlight + 8f * highlightB) / 10f;
								}
								outR = Mathf.Clamp01(outR + highlightR);
								outG = Mathf.Clamp01(outG + highlightG);
								outB = Mathf.Clamp01(outB + highlightB);
							}
							// Gamma by 1/liftedLuminance darkens when liftedLuminance is below 1.
							// For example, 0.5 with liftedLuminance 0.5 becomes 0.25.
							r = Mathf.Clamp01(Mathf.Pow(outR, 1f / liftedLuminance));
							g = Mathf.Clamp01(Mathf.Pow(outG, 1f / liftedLuminance));
							b = Mathf.Clamp01(Mathf.Pow(outB, 1f / liftedLuminance));
							// Alpha is sharpened only when liftedLuminance exceeds 1. Otherwise it
							// keeps the source alpha.
							if (liftedLuminance > 1f)
							{
								a = Mathf.Pow(a, liftedLuminance);
							}
							colorTexture.SetPixel(x, y, new Color(r, g, b, a));
						}
					}
					// Apply with updateMipmaps rebuilds the mip chain from the new pixels before
					// the copy.
					colorTexture.Apply(updateMipmaps: true);
				}
				// Layer j's colour data goes to slice j.
				Graphics.CopyTexture(colorData[0], 0, albedoArray, j);
				// The weight slice carries the source alpha in A, with RGB at 0.001. A layer
				// without an albedo gets a weight of 0.001.
				Texture2D weightTexture = weightData[0];
				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y++)
					{
						float weight = 0.001f;
						if (layer.m_albedo != null)
						{
							weight = layer.m_albedo.GetPixel(x, y).a;
						}
						weightTexture.SetPixel(x, y, new Color(0.001f, 0.001f, 0.001f, weight));
					}
				}
				weightTexture.Apply(updateMipmaps: true);
				Graphics.CopyTexture(weightData[0], 0, albedoArray, Layers.Length + j);
				Texture2D correctionTexture = correctionData[0];
				for (int x = 0; x < correctionTexture.width; x++)
				{
					for (int y = 0; y < correctionTexture.height; y++)
					{
						// correction blends alpha with 0.01 by CenterLuminance. CenterLuminance
						// 0.5 and alpha 1 give 0.5 + 0.005 = 0.505, which is clamped to [0.001, 1]
						// and written to all four channels.
						float correction = 0.001f;
						if (layer.m_albedo != null)
						{
							Color pixel = layer.m_albedo.GetPixel(x, y);
							correction = Mathf.Clamp(layer.CenterLuminance * pixel.a + (1f - layer.CenterLuminance) * 0.01f, 0.001f, 1f);
						}
						correctionTexture.SetPixel(x, y, new Color(correction, correction, correction, correction));
					}
				}
				correctionTexture.Apply(updateMipmaps: true);
				Graphics.CopyTexture(correctionData[0], 0, albedoArray, Layers.Length * 2 + j);
			}
			// The working textures are native objects that no asset keeps.
			for (int i = 0; i < colorData.Length; i++)
			{
				DestroyImmediate(colorData[i]);
				DestroyImmediate(weightData[i]);
				DestroyImmediate(correctionData[i]);
			}
			m_texArrayA = albedoArray;
			// The output path is a constant.
			string path = "Assets/Z CYBERPUNK__, MODULAR, CHARACTER/Assets/CYBERPUNK MODULAR CHARACTER/Materials/TextureMaps/TextArray_ALBEDO.asset";
			CreateAsset(m_texArrayA, path);
			AssetDatabase.SaveAssets();
		}
		else
		{
			Debug.Log("Texture Array Compiler : No layers defined !");
		}
	}

	/// <summary>
	/// Builds three arrays of Layers.Length slices each: normals as linear RGB24, and height and
	/// metallic-roughness as Alpha8. Every height, normal and metallic-roughness map present,
	/// across all layers, must share one size. The first map that differs logs an error and returns
	/// before any of these arrays is saved, while the albedo array from the earlier step is already
	/// on disk.
	/// </summary>
	private void CompileArrays_To2DTextureArrayOnDisk()
	{
		if (Layers != null && Layers.Length != 0)
		{
			int width = 0;
			int height = 0;
			for (int i = 0; i < Layers.Length; i++)
			{
				if (Layers[i].Height != null)
				{
					if (width == 0 && height == 0)
					{
						width = Layers[i].Height.width;
						height = Layers[i].Height.height;
					}
					else if (Layers[i].Height.width != width || Layers[i].Height.height != height)
					{
						Debug.LogError("Texture Array compiler : Height texture size don't match on " + Layers[i].Height.name);
						return;
					}
				}
				if (Layers[i].m_normal != null)
				{
					if (width == 0 && height == 0)
					{
						width = Layers[i].m_normal.width;
						height = Layers[i].m_normal.height;
					}
					else if (Layers[i].m_normal.width != width || Layers[i].m_normal.height != height)
					{
						Debug.LogError("Texture Array compiler : Normal texture size don't match on " + Layers[i].m_normal.name);
						return;
					}
				}
				if (Layers[i].m_metallicRoughness != null)
				{
					if (width == 0 && height == 0)
					{
						width = Layers[i].m_metallicRoughness.width;
						height = Layers[i].m_metallicRoughness.height;
					}
					else if (Layers[i].m_metallicRoughness.width != width || Layers[i].m_metallicRoughness.height != height)
					{
						Debug.LogError("Texture Array compiler : Roughness texture size don't match on " + Layers[i].m_metallicRoughness.name);
						return;
					}
				}
			}
			if (width == 0)
			{
				width = 4;
				height = 4;
			}
			Debug.Log("Texture Array compiler : array size = " + width + ", " + height + " each.");
			// mapData[k] and placeholders[k] share their format and linear flag with
			// textureArrays[k]. A missing map is read from the blank 1x1 placeholder instead.
			Texture2D[] mapData = new Texture2D[3]
			{
				new Texture2D(width, height, TextureFormat.RGB24, mipChain: true, linear: true),
				new Texture2D(width, height, TextureFormat.Alpha8, mipChain: true, linear: false),
				new Texture2D(width, height, TextureFormat.Alpha8, mipChain: true, linear: false)
			};
			mapData[0].name = "a";
			mapData[1].name = "b";
			mapData[2].name = "c";
			Texture2D[] placeholders = new Texture2D[3]
			{
				new Texture2D(1, 1, TextureFormat.RGB24, mipChain: true, linear: true),
				new Texture2D(1, 1, TextureFormat.Alpha8, mipChain: true, linear: false),
				new Texture2D(1, 1, TextureFormat.Alpha8, mipChain: true, linear: false)
			};
			placeholders[0].name = "emptyA";
			placeholders[1].name = "emptyB";
			placeholders[2].name = "emptyC";
			// Slice j of textureArrays[k] holds layer j's map k, where 0 is normal, 1 is height
			// and 2 is metallic-roughness.
			Texture2DArray[] textureArrays = new Texture2DArray[3];
			textureArrays[0] = new Texture2DArray(width, height, Layers.Length, TextureFormat.RGB24, mipChain: true, linear: true);
			textureArrays[1] = new Texture2DArray(width, height, Layers.Length, TextureFormat.Alpha8, mipChain: true, linear: false);
			textureArrays[2] = new Texture2DArray(width, height, Layers.Length, TextureFormat.Alpha8, mipChain: true, linear: false);
			for (int j = 0; j < Layers.Length; j++)
			{
				CMS_MaterialLayer layer = Layers[j];
				for (int k = 0; k < mapData.Length; k++)
				{
					Texture2D mapTexture = mapData[k];
					if (k == 0)
					{
						Texture2D source = layer.m_normal == null ? placeholders[k] : layer.m_normal;
						for (int x = 0; x < width; x++)
						{
							for (int y = 0; y < height; y++)
							{
								Color pixel = source.GetPixel(x, y);
								mapTexture.SetPixel(x, y, pixel);
							}
						}
					}
					// Alpha8 stores only alpha, so only each source pixel's alpha reaches the
					// height and roughness slices.
					if (k == 1)
					{
						Texture2D source = layer.Height == null ? placeholders[k] : layer.Height;
						for (int x = 0; x < width; x++)
						{
							for (int y = 0; y < height; y++)
							{
								Color pixel = source.GetPixel(x, y);
								mapTexture.SetPixel(x, y, pixel);
							}
						}
					}
					if (k == 2)
					{
						Texture2D source = layer.m_metallicRoughness == null ? placeholders[k] : layer.m_metallicRoughness;
						for (int x = 0; x < width; x++)
						{
							for (int y = 0; y < height; y++)
							{
								Color pixel = source.GetPixel(x, y);
								mapTexture.SetPixel(x, y, pixel);
							}
						}
					}
					mapTexture.Apply(updateMipmaps: true);
					// Each working texture must match the array's size, format and mip chain for
					// CopyTexture to accept it; every mip level of the slice is copied.
					Graphics.CopyTexture(mapData[k], 0, textureArrays[k], j);
				}
			}
			// Only the working and placeholder textures are destroyed; the arrays live on as
			// assets.
			for (int i = 0; i < mapData.Length; i++)
			{
				DestroyImmediate(mapData[i]);
				DestroyImmediate(placeholders[i]);
			}
			// Path.ChangeExtension appends .asset, giving TextArray_NMH.asset,
			// TextArray_NMHheight.asset and TextArray_NMHroughness.asset in the same folder.
			string path = "Assets/Z CYBERPUNK__, MODULAR, CHARACTER/Assets/CYBERPUNK MODULAR CHARACTER/Materials/TextureMaps/TextArray_NMH";
			CreateAsset(textureArrays[0], Path.ChangeExtension(path, ".asset"));
			CreateAsset(textureArrays[1], Path.ChangeExtension(path + "height", ".asset"));
			CreateAsset(textureArrays[2], Path.ChangeExtension(path + "roughness", ".asset"));
			AssetDatabase.SaveAssets();
		}
		else
		{
			Debug.Log("Texture Array Compiler : No layers defined !");
		}
	}

	/// <summary>
	/// Passes straight to AssetDatabase.CreateAsset. Its callers pass project-relative paths under
	/// Assets that end in .asset.
	/// </summary>
	private void CreateAsset(Texture2DArray newAsset, string path)
	{
		AssetDatabase.CreateAsset(newAsset, path);
	}

	/// <summary>
	/// The same wrapper, for a single Texture2D.
	/// </summary>
	private void CreateAsset(Texture2D newAsset, string path)
	{
		AssetDatabase.CreateAsset(newAsset, path);
	}
}
