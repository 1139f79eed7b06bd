/*
 * Writes each proxy's fields through one wrapper and reads them back through a second wrapper
 * built on the same pointer. It then sets native bodies for method tokens and checks that each
 * call reaches its own body with the object's pointer. Bodies live in the runtime's shared table,
 * so each test sets the ones it relies on just before calling, replacing any that an earlier test
 * left.
 */
using System;
using System.Collections.Generic;
using Il2CppInterop.Runtime;
using UnityEngine;
using Xunit;

// The stand-ins' runtime tables and asset database are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProxyTests
{
	/// <summary>
	/// Gives each token of T's class a native body that records the token and the object it ran on.
	/// </summary>
	private static List<(int, IntPtr)> RecordCalls<T>(params int[] tokens)
	{
		// One list serves all tokens, so its order is the order in which the bodies ran.
		var calls = new List<(int, IntPtr)>();
		foreach (int token in tokens)
		{
			// foreach gives each pass its own token variable, so every body records the token it
			// was set for.
			IL2CPP.SetMethodBody(Il2CppClassPointerStore<T>.NativeClassPtr, token, self => calls.Add((token, self)));
		}
		return calls;
	}

	private static IntPtr NativeObject()
	{
		// This is a bare native object for the typed wrappers; the tests only compare its pointer.
		return IL2CPP.il2cpp_object_new(IL2CPP.GetIl2CppClass("UnityEngine.CoreModule.dll", "UnityEngine", "Object"));
	}

	[Fact]
	public void ReflectionDetails_keeps_its_fields_natively_and_Update_runs_its_own_body()
	{
		IntPtr cubemap = NativeObject();
		var details = new ReflectionDetails { cubemap = new Cubemap(cubemap), intensity = 0.75f };
		var view = new ReflectionDetails(details.Pointer);
		Assert.Equal(cubemap, view.cubemap.Pointer);
		Assert.Equal(0.75f, view.intensity);
		view.cubemap = null;
		// Clearing the field through the view shows through details, so both wrappers read one
		// native slot.
		Assert.Null(details.cubemap);

		var calls = RecordCalls<ReflectionDetails>(100663315);
		details.Update();
		// The body received details' own pointer.
		Assert.Equal(new[] { (100663315, details.Pointer) }, calls);
	}

	[Fact]
	public void GooLoader_keeps_its_fields_natively_and_each_method_runs_its_own_body()
	{
		IntPtr noise = NativeObject();
		var texture = new Texture2D(1, 1);
		var loader = new CMS_GooLoader { m_gooNoise = new Texture3D(noise), m_gooTexture = texture, m_gooColor = new Color(0.1f, 0.2f, 0.3f, 0.4f), m_gooLoaded = true };
		var view = new CMS_GooLoader(loader.Pointer);
		Assert.Equal(noise, view.m_gooNoise.Pointer);
		Assert.Equal(texture.Pointer, view.m_gooTexture.Pointer);
		Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.4f), view.m_gooColor);
		Assert.True(view.m_gooLoaded);

		var calls = RecordCalls<CMS_GooLoader>(100663297, 100663298, 100663299);
		loader.Awake();
		loader.LoadGoo();
		loader.OnDrawGizmos();
		// Three calls made in this order come back in the same order, each with the loader's
		// pointer.
		Assert.Equal(new[] { (100663297, loader.Pointer), (100663298, loader.Pointer), (100663299, loader.Pointer) }, calls);
	}

	[Fact]
	public void MaterialLayer_fields_each_have_storage_of_their_own_and_PackData_runs_its_body()
	{
		// The five textures are distinct, so a field read from another field's slot would show the
		// wrong pointer.
		Texture2D albedo = new(1, 1), mask = new(1, 1), metallic = new(1, 1), normal = new(1, 1), height = new(1, 1);
		var layer = new CMS_MaterialLayer
		{
			m_albedo = albedo, m_maskMod = mask, m_metallicRoughness = metallic, m_normal = normal, Height = height,
			m_normalScale = 1.5f, m_width = 3, m_height = 5, m_vertexPaintColor = new Color(1f, 0f, 0f, 1f), m_textureCMS_ID = 9f,
			AlbedoTint = new Color(0.2f, 0.4f, 0.6f, 0.8f), CenterLuminance = 0.3f, Brightness = 0.6f, Darkness = 0.1f
		};
		var view = new CMS_MaterialLayer(layer.Pointer);
		Assert.Equal(new[] { albedo.Pointer, mask.Pointer, metallic.Pointer, normal.Pointer, height.Pointer },
			new[] { view.m_albedo.Pointer, view.m_maskMod.Pointer, view.m_metallicRoughness.Pointer, view.m_normal.Pointer, view.Height.Pointer });
		Assert.Equal(new[] { 1.5f, 9f, 0.3f, 0.6f, 0.1f }, new[] { view.m_normalScale, view.m_textureCMS_ID, view.CenterLuminance, view.Brightness, view.Darkness });
		Assert.Equal((3, 5), (view.m_width, view.m_height));
		Assert.Equal(new Color(1f, 0f, 0f, 1f), view.m_vertexPaintColor);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.8f), view.AlbedoTint);

		var calls = RecordCalls<CMS_MaterialLayer>(100663301);
		layer.PackData();
		Assert.Equal(new[] { (100663301, layer.Pointer) }, calls);
	}

	[Fact]
	public unsafe void EnemyMaterialFeeder_keeps_its_fields_natively_and_reads_the_static_its_Start_body_sets()
	{
		IntPtr renderer = NativeObject();
		var feeder = new EnemyMaterialFeeder { m_gooSpeed = 2.5f, tweak = new Vector4 { x = 1f, y = 2f, z = 3f, w = 4f }, r = new Renderer(renderer), m_prefabName = "Spitter", animating = true };
		var view = new EnemyMaterialFeeder(feeder.Pointer);
		Assert.Equal(2.5f, view.m_gooSpeed);
		Assert.Equal(new Vector4 { x = 1f, y = 2f, z = 3f, w = 4f }, view.tweak);
		Assert.Equal(renderer, view.r.Pointer);
		Assert.Equal("Spitter", view.m_prefabName);
		Assert.True(view.animating);

		// The tokens for Awake and Update only record calls; Start's token instead gets a body
		// that writes true into the static's storage.
		var calls = RecordCalls<EnemyMaterialFeeder>(100663311, 100663313);
		IL2CPP.SetMethodBody(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, 100663312, self =>
		{
			bool spawned = true;
			IL2CPP.il2cpp_field_static_set_value(IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "s_firstHasSpawned"), &spawned);
		});
		// The static's storage starts zeroed and no other test here sets it, so it reads false
		// until Start's body runs.
		Assert.False(EnemyMaterialFeeder.s_firstHasSpawned);
		feeder.Awake();
		feeder.Start();
		feeder.Update();
		Assert.True(EnemyMaterialFeeder.s_firstHasSpawned);
		// Start's body records nothing, so only Awake and Update appear.
		Assert.Equal(new[] { (100663311, feeder.Pointer), (100663313, feeder.Pointer) }, calls);
	}

	[Fact]
	public void A_native_body_that_throws_surfaces_as_Il2CppException_with_its_message()
	{
		// The runtime catches the throw and hands its message back as a native string, which the
		// test expects to surface as an Il2CppException.
		IL2CPP.SetMethodBody(Il2CppClassPointerStore<CMS_GooLoader>.NativeClassPtr, 100663298, self => throw new InvalidOperationException("goo missing"));
		// A fresh loader is enough, because the body never reads the object.
		var error = Assert.Throws<Il2CppException>(() => new CMS_GooLoader().LoadGoo());
		Assert.Equal("goo missing", error.Message);
	}
}
