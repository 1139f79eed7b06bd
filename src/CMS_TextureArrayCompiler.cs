using System;
using System.IO;
using UnityEditor;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Inspector-driven tool that bakes the layers' maps into Texture2DArray assets. Every GetPixel
/// below needs the source textures to be CPU-readable.
/// </summary>
public class CMS_TextureArrayCompiler : MonoBehaviour
{
	private Texture2DArray m_texArrayA;

	private Texture2DArray m_texArrayB;

	public bool Compile;

	public bool ComputeColorGuides;

	public CMS_MaterialLayer[] Layers;

	public string Name;

	private void Update()
	{
		// Compile works as a one-shot trigger and is cleared after a single run. Colour guides run
		// first so the tints they write feed the albedo pass.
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
	/// Writes a per-layer AlbedoTint from the average colour of the layer's visible, non-black
	/// pixels. Layers with no albedo, or with no qualifying pixel, keep their current tint.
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
					Color pixel = albedo.GetPixel(x, y);
					float grayscale = pixel.grayscale;
					// Skips near-black and near-transparent pixels so empty regions don't drag the
					// average towards black.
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
			if (Mathf.Abs(spread) < 0.001)
			{
				float boost = highest * 4f;
				tintR *= boost;
				tintG *= boost;
				tintB *= boost;
			}
		}
		// This replaces layer 0's albedo with a 1x1 mid-grey texture and a white tint. That 1x1
		// size then becomes the reference in the albedo size check.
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

	private void CompileArrays_ToArrayTextureDataSources()
	{
		if (Layers != null && Layers.Length != 0)
		{
			// Every non-null albedo must share the first one's size. A mismatch aborts before any
			// asset is written.
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < Layers.Length; i++)
			{
				if (Layers[i].m_albedo != null)
				{
					if (num == 0 && num2 == 0)
					{
						num = Layers[i].m_albedo.width;
						num2 = Layers[i].m_albedo.height;
					}
					else if (Layers[i].m_albedo.width != num || Layers[i].m_albedo.height != num2)
					{
						Debug.LogError("Texture Array compiler : Albedo texture size don't match on " + Layers[i].m_albedo.name);
						return;
					}
				}
			}
			// When no layer has an albedo, each slice falls back to 4x4.
			if (num == 0)
			{
				num = 4;
				num2 = 4;
			}
			// The array holds every layer's colour data, then their weight data, then their
			// correction data: layer j's slices are j, Layers.Length + j and 2 * Layers.Length + j.
			Texture2DArray texture2DArray = new Texture2DArray(num, num2, Layers.Length * 3, TextureFormat.RGBA32, mipChain: true, linear: false);
			texture2DArray.alphaIsTransparency = true;
			Texture2D[] array = new Texture2D[2]
			{
				new Texture2D(num, num2, TextureFormat.RGBA32, mipChain: true),
				new Texture2D(1, 1, TextureFormat.ARGB4444, mipChain: false)
			};
			array[0].name = "Albedo color data";
			array[1].name = "Albedo color data empty";
			Texture2D[] array2 = new Texture2D[2]
			{
				new Texture2D(num, num2, TextureFormat.RGBA32, mipChain: true),
				new Texture2D(1, 1, TextureFormat.ARGB4444, mipChain: false)
			};
			array2[0].name = "Albedo weight data";
			array2[1].name = "Albedo weight data empty";
			Texture2D[] array3 = new Texture2D[2]
			{
				new Texture2D(num, num2, TextureFormat.RGBA32, mipChain: true),
				new Texture2D(1, 1, TextureFormat.ARGB4444, mipChain: false)
			};
			array3[0].name = "Albedo correction data";
			array3[1].name = "Albedo correction data empty";
			for (int j = 0; j < Layers.Length; j++)
			{
				CMS_MaterialLayer cMS_MaterialLayer = Layers[j];
				for (int k = 0; k < array.Length; k++)
				{
					Texture2D texture2D = array[k];
					for (int l = 0; l < num; l++)
					{
						for (int m = 0; m < num2; m++)
						{
							Color white = Color.white;
							if (cMS_MaterialLayer.m_albedo != null)
							{
								white = cMS_MaterialLayer.m_albedo.GetPixel(l, m);
							}
							// Channels are floored at 0.001 so the min/max and Pow steps below
							// never see an exact zero.
							float num3 = Mathf.Max(0.001f, white.r);
							float num4 = Mathf.Max(0.001f, white.g);
							float num5 = Mathf.Max(0.001f, white.b);
							float a = Mathf.Max(0.001f, white.a);
							// Lifts the layer's centre luminance towards 1 by Brightness. With
							// CenterLuminance 0.5 and Brightness 0.4, this gives 0.7.
							float num6 = cMS_MaterialLayer.CenterLuminance + (1f - cMS_MaterialLayer.CenterLuminance) * cMS_MaterialLayer.Brightness;
							// Lowers centre luminance by Darkness. With CenterLuminance 0.5 and
							// Darkness 0.2, this gives 0.4.
							float num7 = cMS_MaterialLayer.CenterLuminance - cMS_MaterialLayer.CenterLuminance * cMS_MaterialLayer.Darkness;
							float num8 = cMS_MaterialLayer.AlbedoTint.r;
							float num9 = cMS_MaterialLayer.AlbedoTint.g;
							float num10 = cMS_MaterialLayer.AlbedoTint.b;
							float num11 = cMS_MaterialLayer.AlbedoTint.a;
							float num12 = 0.001f;
							float num13 = 0.001f;
							float num14 = 0.001f;
							// The tint fades towards white only when CenterLuminance exceeds 0.1.
							// Otherwise the full tint applies.
							if ((double)cMS_MaterialLayer.CenterLuminance - 0.1 > 0.0)
							{
								float num15 = Mathf.Clamp01(Mathf.Min(Mathf.Min(num3, num4), num5));
								if (num15 < num7)
								{
									// Pixels whose darkest channel falls below num7 get a tint
									// scaled by how dark they are. With a minimum of 0.2 and num7
									// of 0.4, t is 0.5, halfway between white and the tint.
									float t = num15 / num7;
									num12 += num6 * Mathf.Lerp(1f, num8, t);
									num13 += num6 * Mathf.Lerp(1f, num9, t);
									num14 += num6 * Mathf.Lerp(1f, num10, t);
								}
								else
								{
									num12 += num6 * num8;
									num13 += num6 * num9;
									num14 += num6 * num10;
								}
							}
							else
							{
								num12 += num6 * num8;
								num13 += num6 * num9;
								num14 += num6 * num10;
							}
							num12 = Mathf.Clamp01(num12);
							num13 = Mathf.Clamp01(num13);
							num14 = Mathf.Clamp01(num14);
							// Extra highlight term applied only to bright layers (lifted luminance
							// above 0.8).
							if ((double)num6 > 0.8)
							{
								float num16 = 1f;
								float v = num3;
								float v2 = num4;
								float v3 = num5;
								float v4 = Mathf.Pow(Mathf.Clamp01(Mathf.Min(Mathf.Min(v, v2), v3)), 0.5f);
								float v5 = Mathf.Pow(1f - Mathf.Clamp01(Mathf.Max(Mathf.Max(v, v2), v3)), 0.3f);
								float num17 = Mathf.Pow(2.1f * Mathf.Min(v4, v5), 0.15f);
								if ((double)num17 > 1.0)
								{
									num17 = 1f;
								}
								float num18 = num6 * num16 * num17;
								float num19 = num18;
								float num20 = num18;
								float num21 = num18;
								float num22 = Mathf.Clamp01(Mathf.Min(Mathf.Min(num3, num4), num5));
								if (num22 < num7)
								{
									float t2 = num22 / num7;
									num19 *= Mathf.Lerp(1f, num8, t2);
									num20 *= Mathf.Lerp(1f, num9, t2);
									num21 *= Mathf.Lerp(1f, num10, t2);
								}
								else
								{
									num19 *= num8;
									num20 *= num9;
									num21 *= num10;
								}
								num19 = Mathf.Clamp01(num19);
								num20 = Mathf.Clamp01(num20);
								num21 = Mathf.Clamp01(num21);
								num18 = (num19 + num20 + num21) / 3f;
								float num23 = Mathf.Max(Mathf.Max(num19, num20), num21);
								float num24 = Mathf.Min(Mathf.Min(num19, num20), num21);
								float num25 = num23 - num24;
								if ((double)Mathf.Abs(num25) > 0.001)
								{
									// For coloured (non-grey) results, this keeps 80% of each
									// channel and pulls 20% towards their mean.
									num19 = (2f * num18 + 8f * num19) / 10f;
									num20 = (2f * num18 + 8f * num20) / 10f;
									num21 = (2f * num18 + 8f * num21) / 10f;
								}
								num12 = Mathf.Clamp01(num12 + num19);
								num13 = Mathf.Clamp01(num13 + num20);
								num14 = Mathf.Clamp01(num14 + num21);
							}
							// Gamma by 1/num6 darkens when num6 is below 1. For example, 0.5 with
							// num6 0.5 becomes 0.25.
							num3 = Mathf.Clamp01(Mathf.Pow(num12, 1f / num6));
							num4 = Mathf.Clamp01(Mathf.Pow(num13, 1f / num6));
							num5 = Mathf.Clamp01(Mathf.Pow(num14, 1f / num6));
							a = Mathf.Max(0.001f, white.a);
							// Alpha is sharpened only when num6 exceeds 1. Otherwise it keeps the
							// source alpha.
							if (num6 > 1f)
							{
								a = Mathf.Pow(a, num6);
							}
							texture2D.SetPixel(l, m, new Color(num3, num4, num5, a));
						}
					}
					texture2D.Apply(updateMipmaps: true);
				}
				Graphics.CopyTexture(array[0], 0, texture2DArray, j);
				Texture2D texture2D2 = array2[0];
				for (int n = 0; n < num; n++)
				{
					for (int num26 = 0; num26 < num2; num26++)
					{
						float a2 = 0.001f;
						if (cMS_MaterialLayer.m_albedo != null)
						{
							a2 = cMS_MaterialLayer.m_albedo.GetPixel(n, num26).a;
						}
						texture2D2.SetPixel(n, num26, new Color(0.001f, 0.001f, 0.001f, a2));
					}
				}
				texture2D2.Apply(updateMipmaps: true);
				Graphics.CopyTexture(array2[0], 0, texture2DArray, Layers.Length + j);
				Texture2D texture2D3 = array3[0];
				for (int num27 = 0; (long)num27 < (long)texture2D3.width; num27++)
				{
					for (int num28 = 0; (long)num28 < (long)texture2D3.height; num28++)
					{
						float a3 = 0.001f;
						if (cMS_MaterialLayer.m_albedo != null)
						{
							Color pixel = cMS_MaterialLayer.m_albedo.GetPixel(num27, num28);
							// Blends the source alpha with 0.01 by CenterLuminance. With
							// CenterLuminance 0.5 and alpha 1, this gives 0.505.
							a3 = Mathf.Clamp(cMS_MaterialLayer.CenterLuminance * pixel.a + (1f - cMS_MaterialLayer.CenterLuminance) * 0.01f, 0.001f, 1f);
						}
						texture2D3.SetPixel(num27, num28, new Color(a3, a3, a3, a3));
					}
				}
				texture2D3.Apply(updateMipmaps: true);
				Graphics.CopyTexture(array3[0], 0, texture2DArray, Layers.Length * 2 + j);
			}
			// The working textures are native objects that no asset keeps.
			for (int num29 = 0; num29 < 2; num29++)
			{
				DestroyImmediate(array[num29]);
				DestroyImmediate(array2[num29]);
				DestroyImmediate(array3[num29]);
			}
			m_texArrayA = texture2DArray;
			string path = "Assets/Z CYBERPUNK__, MODULAR, CHARACTER/Assets/CYBERPUNK MODULAR CHARACTER/Materials/TextureMaps/TextArray_ALBEDO.asset";
			// AssetDatabase.CreateAsset replaces any asset already at this path.
			CreateAsset(m_texArrayA, path);
			AssetDatabase.SaveAssets();
		}
		else
		{
			Debug.Log("Texture Array Compiler : No layers defined !");
		}
	}

	private void CompileArrays_To2DTextureArrayOnDisk()
	{
		if (Layers != null && Layers.Length != 0)
		{
			int num = 0;
			int num2 = 0;
			// Height, normal and roughness maps all share one size, taken from the first non-null
			// map found. Any mismatch aborts without writing.
			for (int i = 0; i < Layers.Length; i++)
			{
				if (Layers[i].Height != null)
				{
					if (num == 0 && num2 == 0)
					{
						num = Layers[i].Height.width;
						num2 = Layers[i].Height.height;
					}
					else if (Layers[i].Height.width != num || Layers[i].Height.height != num2)
					{
						Debug.LogError("Texture Array compiler : Height texture size don't match on " + Layers[i].Height.name);
						return;
					}
				}
				if (Layers[i].m_normal != null)
				{
					if (num == 0 && num2 == 0)
					{
						num = Layers[i].m_normal.width;
						num2 = Layers[i].m_normal.height;
					}
					else if (Layers[i].m_normal.width != num || Layers[i].m_normal.height != num2)
					{
						Debug.LogError("Texture Array compiler : Normal texture size don't match on " + Layers[i].m_normal.name);
						return;
					}
				}
				if (Layers[i].m_metallicRoughness != null)
				{
					if (num == 0 && num2 == 0)
					{
						num = Layers[i].m_metallicRoughness.width;
						num2 = Layers[i].m_metallicRoughness.height;
					}
					else if (Layers[i].m_metallicRoughness.width != num || Layers[i].m_metallicRoughness.height != num2)
					{
						Debug.LogError("Texture Array compiler : Roughness texture size don't match on " + Layers[i].m_metallicRoughness.name);
						return;
					}
				}
			}
			// When no layer has any of these maps, each slice falls back to 4x4.
			if (num == 0)
			{
				num = 4;
				num2 = 4;
			}
			int length = Layers.Length;
			Debug.Log("Texture Array compiler : array size = " + num + ", " + num2 + " each.");
			// The normal array is linear so its vectors skip sRGB conversion. Height and roughness
			// use Alpha8, which keeps only the source's alpha channel, so those maps must carry
			// their data in alpha.
			Texture2D[] array = new Texture2D[3]
			{
				new Texture2D(num, num2, TextureFormat.RGB24, mipChain: true, linear: true),
				new Texture2D(num, num2, TextureFormat.Alpha8, mipChain: true, linear: false),
				new Texture2D(num, num2, TextureFormat.Alpha8, mipChain: true, linear: false)
			};
			array[0].name = "a";
			array[1].name = "b";
			array[2].name = "c";
			Texture2D[] array2 = new Texture2D[3]
			{
				new Texture2D(1, 1, TextureFormat.RGB24, mipChain: true, linear: true),
				new Texture2D(1, 1, TextureFormat.Alpha8, mipChain: true, linear: false),
				new Texture2D(1, 1, TextureFormat.Alpha8, mipChain: true, linear: false)
			};
			array2[0].name = "emptyA";
			array2[1].name = "emptyB";
			array2[2].name = "emptyC";
			Texture2DArray[] array3 = new Texture2DArray[3];
			array3[0] = new Texture2DArray(num, num2, length, TextureFormat.RGB24, mipChain: true, linear: true);
			array3[1] = new Texture2DArray(num, num2, length, TextureFormat.Alpha8, mipChain: true, linear: false);
			array3[2] = new Texture2DArray(num, num2, length, TextureFormat.Alpha8, mipChain: true, linear: false);
			for (int j = 0; j < Layers.Length; j++)
			{
				CMS_MaterialLayer cMS_MaterialLayer = Layers[j];
				for (int k = 0; k < 3; k++)
				{
					Texture2D texture2D = array[k];
					if (k == 0)
					{
						// A missing map is read from a 1x1 placeholder. Its single texel is
						// returned at every coordinate through the texture's wrap mode.
						Texture2D texture2D2 = ((cMS_MaterialLayer.m_normal == null) ? array2[k] : cMS_MaterialLayer.m_normal);
						for (int l = 0; l < num; l++)
						{
							for (int m = 0; m < num2; m++)
							{
								Color pixel = texture2D2.GetPixel(l, m);
								texture2D.SetPixel(l, m, pixel);
							}
						}
					}
					if (k == 1)
					{
						Texture2D texture2D3 = ((cMS_MaterialLayer.Height == null) ? array2[k] : cMS_MaterialLayer.Height);
						for (int n = 0; n < num; n++)
						{
							for (int num3 = 0; num3 < num2; num3++)
							{
								Color pixel2 = texture2D3.GetPixel(n, num3);
								texture2D.SetPixel(n, num3, pixel2);
							}
						}
					}
					if (k == 2)
					{
						Texture2D texture2D4 = ((cMS_MaterialLayer.m_metallicRoughness == null) ? array2[k] : cMS_MaterialLayer.m_metallicRoughness);
						for (int num4 = 0; num4 < num; num4++)
						{
							for (int num5 = 0; num5 < num2; num5++)
							{
								Color pixel3 = texture2D4.GetPixel(num4, num5);
								texture2D.SetPixel(num4, num5, pixel3);
							}
						}
					}
					texture2D.Apply(updateMipmaps: true);
					// Each working texture must match the array's size, format and mip chain for
					// CopyTexture to accept it; every mip level of the slice is copied.
					Graphics.CopyTexture(array[k], 0, array3[k], j);
				}
			}
			for (int num6 = 0; num6 < 3; num6++)
			{
				DestroyImmediate(array[num6]);
				DestroyImmediate(array2[num6]);
			}
			string path = "Assets/Z CYBERPUNK__, MODULAR, CHARACTER/Assets/CYBERPUNK MODULAR CHARACTER/Materials/TextureMaps/TextArray_NMH";
			// ChangeExtension appends ".asset" to the base path, so the other two files are named
			// TextArray_NMHheight.asset and TextArray_NMHroughness.asset.
			CreateAsset(array3[0], Path.ChangeExtension(path, ".asset"));
			CreateAsset(array3[1], Path.ChangeExtension(path + "height", ".asset"));
			CreateAsset(array3[2], Path.ChangeExtension(path + "roughness", ".asset"));
			AssetDatabase.SaveAssets();
		}
		else
		{
			Debug.Log("Texture Array Compiler : No layers defined !");
		}
	}

	private void CreateAsset(Texture2DArray newAsset, string path)
	{
		AssetDatabase.CreateAsset(newAsset, path);
	}

	private void CreateAsset(Texture2D newAsset, string path)
	{
		AssetDatabase.CreateAsset(newAsset, path);
	}
}
