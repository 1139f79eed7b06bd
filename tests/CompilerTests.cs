/*
 * Builds layers from filled textures, runs the compiler through its private Update and checks the
 * four arrays it saves: their sizes, slice layout, texel values down the mips, the tints
 * ComputeColorGuides writes back, and which inputs leave the saved assets alone. The asset
 * database is shared between tests, so a test that expects nothing written compares against
 * whatever was saved before.
 */
using System;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using Xunit;

public class CompilerTests
{
	private const string Maps = "Assets/Z CYBERPUNK__, MODULAR, CHARACTER/Assets/CYBERPUNK MODULAR CHARACTER/Materials/TextureMaps/";

	private static Texture2D Filled(int width, int height, Func<int, int, Color> pixel)
	{
		// Texture2D defaults to RGBA32 with a full mip chain, so a 4x2 map has three levels: 4x2,
		// 2x1 and 1x1.
		var texture = new Texture2D(width, height);
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				texture.SetPixel(x, y, pixel(x, y));
			}
		}
		return texture;
	}

	private static Texture2DArray Asset(string name)
	{
		return AssetDatabase.LoadAssetAtPath<Texture2DArray>(Maps + name + ".asset");
	}

	/// <summary>
	/// Sets Compile and calls the private Update, as the editor does.
	/// </summary>
	private static CMS_TextureArrayCompiler Compile(bool computeColorGuides, params CMS_MaterialLayer[] layers)
	{
		var compiler = new CMS_TextureArrayCompiler { Layers = layers, Compile = true, ComputeColorGuides = computeColorGuides };
		typeof(CMS_TextureArrayCompiler).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(compiler, null);
		Assert.False(compiler.Compile);
		return compiler;
	}

	[Fact]
	public void Compile_writes_colour_weight_and_correction_slices_for_each_layer_with_their_mips()
	{
		var first = new CMS_MaterialLayer { m_albedo = Filled(4, 2, (x, y) => new Color(0.5f, 0.5f, 0.5f, 1f)), AlbedoTint = Color.white, CenterLuminance = 0.5f };
		var second = new CMS_MaterialLayer { m_albedo = Filled(4, 2, (x, y) => new Color(0.2f, 0.3f, 0.4f, 0.1f * (x + 1) + 0.2f * y)), AlbedoTint = Color.white, CenterLuminance = 0.8f };
		Compile(false, first, second);

		Texture2DArray albedo = Asset("TextArray_ALBEDO");
		// Two layers give six slices: colour at 0 and 1, weight at 2 and 3, and correction at 4
		// and 5.
		Assert.Equal((4, 2, 6), (albedo.width, albedo.height, albedo.depth));
		// The first layer's grey, under a white tint and centre luminance 0.5, is squared.
		float colour = MathF.Pow(0.001f + 0.5f, 1f / 0.5f);
		Assert.Equal(new Color(colour, colour, colour, 1f), albedo.GetPixels(0)[0]);
		// 0.501 squared is 0.251001; mip 2 of a uniform 4x2 slice is 1x1 and keeps that value.
		Assert.Equal(colour, albedo.GetPixels(0, 2)[0].r, 5);
		// The second layer's pixel (2, 1) has alpha 0.5: its weight slice is 3, its correction slice 5.
		Assert.Equal(new Color(0.001f, 0.001f, 0.001f, 0.1f * 3 + 0.2f * 1), albedo.GetPixels(3)[1 * 4 + 2]);
		// 0.8 * 0.5 + 0.2 * 0.01 gives 0.402, which is written to every channel.
		float expected = 0.8f * 0.5f + (1f - 0.8f) * 0.01f;
		Assert.Equal(new Color(expected, expected, expected, expected), albedo.GetPixels(5)[1 * 4 + 2]);
		// For the first layer, alpha 1 and centre luminance 0.5 give 0.5 + 0.005 = 0.505.
		Assert.Equal(0.5f * 1f + (1f - 0.5f) * 0.01f, albedo.GetPixels(4)[0].a);
	}

	[Fact]
	public void Compile_writes_normal_height_and_roughness_arrays_sized_from_the_maps()
	{
		var withHeight = new CMS_MaterialLayer
		{
			m_albedo = Filled(4, 4, (x, y) => Color.white), m_normal = Filled(2, 3, (x, y) => new Color(0.5f, 0.5f, 1f, 1f)),
			Height = Filled(2, 3, (x, y) => new Color(0f, 0f, 0f, 0.25f)), m_metallicRoughness = Filled(2, 3, (x, y) => new Color(1f, 0f, 0f, 0.75f))
		};
		var withoutHeight = new CMS_MaterialLayer { m_albedo = Filled(4, 4, (x, y) => Color.white) };
		Compile(false, withHeight, withoutHeight);

		Texture2DArray normal = Asset("TextArray_NMH"), height = Asset("TextArray_NMHheight"), roughness = Asset("TextArray_NMHroughness");
		foreach (Texture2DArray array in new[] { normal, height, roughness })
		{
			// The arrays take the 2x3 size of the maps rather than the albedo's 4x4, with one
			// slice per layer.
			Assert.Equal((2, 3, 2), (array.width, array.height, array.depth));
		}
		Assert.Equal(new Color(0.5f, 0.5f, 1f, 1f), normal.GetPixels(0)[5]);
		Assert.Equal(0.25f, height.GetPixels(0)[5].a);
		// Level 1 of a 2x3 map is 1x1, the average of the uniform 0.25 texels.
		Assert.Equal(0.25f, height.GetPixels(0, 1)[0].a);
		Assert.Equal(0.75f, roughness.GetPixels(0)[5].a);
		// The layer with no height map leaves its slice at the zero that every texel starts with.
		Assert.All(height.GetPixels(1), texel => Assert.Equal(new Color(0f, 0f, 0f, 0f), texel));

		Compile(false, new CMS_MaterialLayer { m_albedo = Filled(2, 2, (x, y) => Color.white) });
		// With no normal, height or roughness map in any layer, the arrays still come out 4x4
		// rather than the albedo's 2x2.
		Assert.Equal((4, 4, 1), (Asset("TextArray_NMHroughness").width, Asset("TextArray_NMHroughness").height, Asset("TextArray_NMHroughness").depth));
	}

	[Fact]
	public void ComputeColorGuides_tints_layers_from_their_visible_pixels()
	{
		Color[] pixels = { new(0.2f, 0.1f, 0.1f, 1f), new(0.2f, 0.1f, 0.1f, 1f), new(0.9f, 0.9f, 0.9f, 0.01f), new(0f, 0f, 0f, 1f) };
		// Across the 8x8 texture, even rows are all reddish, and odd rows alternate a bright,
		// nearly transparent texel with black.
		Texture2D albedo = Filled(8, 8, (x, y) => pixels[y % 2 * 2 + x % 2]);
		var tinted = new CMS_MaterialLayer { m_albedo = albedo };
		var untouched = new CMS_MaterialLayer { AlbedoTint = new Color(0.3f, 0.6f, 0.9f, 1f) };
		CMS_TextureArrayCompiler compiler = Compile(true, tinted, untouched);

		// Only the reddish pixels count: their average, divided by their average grayscale. Their
		// summed grayscale passes 0.8, and the layer still keeps its own albedo.
		float grayscale = new Color(0.2f, 0.1f, 0.1f, 1f).grayscale;
		Color tint = tinted.AlbedoTint;
		// The reddish grayscale is 0.0598 + 0.0587 + 0.0114 = 0.1299, giving a tint of about
		// (1.540, 0.770, 0.770); the 32 such texels sum to about 4.16.
		Assert.Equal(0.2f / grayscale, tint.r, 4);
		Assert.Equal(0.1f / grayscale, tint.g, 4);
		Assert.Equal(0.1f / grayscale, tint.b, 4);
		Assert.Equal(new Color(0.3f, 0.6f, 0.9f, 1f), untouched.AlbedoTint);
		Assert.False(compiler.ComputeColorGuides);
		Assert.Equal(albedo.Pointer, tinted.m_albedo.Pointer);
		// Width 8 shows that this run wrote the albedo array, although one layer has no albedo.
		Assert.Equal(8, Asset("TextArray_ALBEDO").width);
	}

	[Fact]
	public void Albedo_sizes_that_differ_or_no_layers_write_no_asset()
	{
		Texture2DArray albedoBefore = Asset("TextArray_ALBEDO");
		Compile(false, new CMS_MaterialLayer { m_albedo = Filled(4, 4, (x, y) => Color.white) }, new CMS_MaterialLayer { m_albedo = Filled(2, 2, (x, y) => Color.white) });
		// If no earlier test saved anything, both sides are null and the check still holds.
		Assert.Same(albedoBefore, Asset("TextArray_ALBEDO"));

		string[] names = { "TextArray_ALBEDO", "TextArray_NMH", "TextArray_NMHheight", "TextArray_NMHroughness" };
		Texture2DArray[] before = Array.ConvertAll(names, Asset);
		Compile(false);
		Assert.Equal(before, Array.ConvertAll(names, Asset));
	}
}
