// Plays the engine's part: creates the components, sets their fields, gives one native method of
// each a body (the game's code, which isn't here) and calls them, then drives the texture array
// compiler as the editor does and prints what comes back.
using System;
using System.Reflection;
using Il2CppInterop.Runtime;
using UnityEditor;
using UnityEngine;

// Runs each component the same way: an object initializer writes its fields, and a second wrapper
// built from the first one's Pointer reads them back. A body set for one method token changes a
// field when that method runs, and the same view shows the change. Then the compiler runs three
// times. Each run sets Compile, invokes the private Update and reads the four arrays back from the
// asset database by path.
IntPtr cubemap = Native("Cubemap");
var reflection = new ReflectionDetails { cubemap = new Cubemap(cubemap), intensity = 1.5f };
// The view shares only the pointer with reflection, so matching values show that the initializer's
// writes reached the native object.
var reflectionView = new ReflectionDetails(reflection.Pointer);
Console.WriteLine($"ReflectionDetails: cubemap set {reflectionView.cubemap.Pointer == cubemap}, intensity {reflectionView.intensity}");
// The body wraps the pointer it is given in a new wrapper; once Update reaches it, intensity goes
// from 1.5 to 3.
IL2CPP.SetMethodBody(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr, 100663315, self => new ReflectionDetails(self).intensity *= 2f);
reflection.Update();
Console.WriteLine($"  Update doubled intensity: {reflectionView.intensity}");

IntPtr noise = Native("Texture3D");
var gooTexture = new Texture2D(2, 2);
var goo = new CMS_GooLoader { m_gooNoise = new Texture3D(noise), m_gooTexture = gooTexture, m_gooColor = new Color(0.2f, 0.8f, 0.1f, 1f), m_gooLoaded = false };
var gooView = new CMS_GooLoader(goo.Pointer);
Console.WriteLine($"CMS_GooLoader: noise set {gooView.m_gooNoise.Pointer == noise}, texture set {gooView.m_gooTexture.Pointer == gooTexture.Pointer}, color {Show(gooView.m_gooColor)}, loaded {gooView.m_gooLoaded}");
// Only LoadGoo gets a body, so m_gooLoaded turns from false to true; Awake and OnDrawGizmos find
// no body, and the runtime runs nothing for them.
IL2CPP.SetMethodBody(Il2CppClassPointerStore<CMS_GooLoader>.NativeClassPtr, 100663298, self => new CMS_GooLoader(self).m_gooLoaded = true);
goo.Awake();
goo.LoadGoo();
goo.OnDrawGizmos();
Console.WriteLine($"  LoadGoo set loaded: {gooView.m_gooLoaded}");

var layer = new CMS_MaterialLayer
{
	m_albedo = new Texture2D(4, 4), m_maskMod = new Texture2D(4, 4), m_metallicRoughness = new Texture2D(4, 4), m_normal = new Texture2D(4, 4), Height = new Texture2D(4, 4),
	m_normalScale = 0.8f, m_width = 4, m_height = 3, m_vertexPaintColor = new Color(1f, 0f, 0f, 1f), m_textureCMS_ID = 7f,
	AlbedoTint = new Color(0.9f, 0.9f, 1f, 1f), CenterLuminance = 0.5f, Brightness = 0.4f, Darkness = 0.2f
};
var layerView = new CMS_MaterialLayer(layer.Pointer);
Console.WriteLine($"CMS_MaterialLayer: maps set {layerView.m_albedo != null && layerView.m_maskMod != null && layerView.m_metallicRoughness != null && layerView.m_normal != null && layerView.Height != null}, " +
	$"normalScale {layerView.m_normalScale}, size {layerView.m_width}x{layerView.m_height}, vertexPaint {Show(layerView.m_vertexPaintColor)}, textureCMS_ID {layerView.m_textureCMS_ID}, " +
	$"tint {Show(layerView.AlbedoTint)}, centerLuminance {layerView.CenterLuminance}, brightness {layerView.Brightness}, darkness {layerView.Darkness}");
// PackData's body moves m_textureCMS_ID from 7 to 42.
IL2CPP.SetMethodBody(Il2CppClassPointerStore<CMS_MaterialLayer>.NativeClassPtr, 100663301, self => new CMS_MaterialLayer(self).m_textureCMS_ID = 42f);
layer.PackData();
Console.WriteLine($"  PackData set textureCMS_ID: {layerView.m_textureCMS_ID}");

IntPtr renderer = Native("Renderer");
var feeder = new EnemyMaterialFeeder
{
	m_uvScaleMin = 0.5f, m_uvScaleMax = 2f, m_uvOffsetMin = -1f, m_uvOffsetMax = 1f, m_scaleMin = 0.9f, m_scaleMax = 1.1f, m_gooSpeed = 3f,
	r = new Renderer(renderer), tweak = new Vector4 { x = 1f, y = 2f, z = 3f, w = 4f }, goo_move_speed = 0.25f, m_prefabName = "Enemy_Goo", rnd_start = 0.75f, animating = true
};
var feederView = new EnemyMaterialFeeder(feeder.Pointer);
Console.WriteLine($"EnemyMaterialFeeder: uvScale {feederView.m_uvScaleMin}..{feederView.m_uvScaleMax}, uvOffset {feederView.m_uvOffsetMin}..{feederView.m_uvOffsetMax}, scale {feederView.m_scaleMin}..{feederView.m_scaleMax}, " +
	$"gooSpeed {feederView.m_gooSpeed}, renderer set {feederView.r.Pointer == renderer}, tweak ({feederView.tweak.x}, {feederView.tweak.y}, {feederView.tweak.z}, {feederView.tweak.w}), " +
	$"goo_move_speed {feederView.goo_move_speed}, prefab {feederView.m_prefabName}, rnd_start {feederView.rnd_start}, animating {feederView.animating}, firstHasSpawned {EnemyMaterialFeeder.s_firstHasSpawned}");
// The line above printed the static while its storage was still zero, so it showed false; Start's
// body sets it to true.
IL2CPP.SetMethodBody(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, 100663312, self => SetFirstHasSpawned());
feeder.Awake();
feeder.Start();
feeder.Update();
Console.WriteLine($"  Start set firstHasSpawned: {EnemyMaterialFeeder.s_firstHasSpawned}");

// Both layers have 4x4 albedo maps, so the first two runs write arrays; the second layer has no
// height map, which leaves Height null.
CMS_MaterialLayer[] layers = { MaterialLayer(4, 0.3f, withHeight: true), MaterialLayer(4, 0.7f, withHeight: false) };
Console.WriteLine("Compile:");
RunCompiler(layers, computeColorGuides: false);
Console.WriteLine("Compile with ComputeColorGuides:");
// These are the same layer objects as before, so the tints printed after this run show what
// ComputeColorGuides wrote into them.
RunCompiler(layers, computeColorGuides: true);
Console.WriteLine("Compile with albedo sizes that differ:");
// The albedo sizes 4 and 2 differ, so nothing is written and the arrays printed are those the
// second run left.
RunCompiler(new[] { MaterialLayer(4, 0.3f, withHeight: true), MaterialLayer(2, 0.7f, withHeight: true) }, computeColorGuides: false);

static IntPtr Native(string className)
{
	// Class blocks are interned by name; the object gets a 16-byte header plus 16 bytes for each
	// field registered on that class so far.
	return IL2CPP.il2cpp_object_new(IL2CPP.GetIl2CppClass("UnityEngine.CoreModule.dll", "UnityEngine", className));
}

static string Show(Color color)
{
	// Each channel shows at most three decimals, so 0.251001 prints as 0.251 and 1 prints as 1.
	return $"({color.r:0.###}, {color.g:0.###}, {color.b:0.###}, {color.a:0.###})";
}

static unsafe void SetFirstHasSpawned()
{
	bool value = true;
	// Looking the field up by name returns its interned block, so this writes the same static
	// storage that il2cpp_field_static_get_value reads.
	IL2CPP.il2cpp_field_static_set_value(IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "s_firstHasSpawned"), &value);
}

static Texture2D Map(int size, float shade, string name)
{
	var map = new Texture2D(size, size) { name = name };
	for (int x = 0; x < size; x++)
	{
		for (int y = 0; y < size; y++)
		{
			// For shade 0.3, texel (0, 0) is (0.3, 0.15, 0.075, 0.85), and at x = 3 the alpha
			// drops to 0.55; no Apply follows, so the lower mip levels stay zero.
			map.SetPixel(x, y, new Color(shade, shade * 0.5f + 0.05f * x, shade * 0.25f + 0.05f * y, 1f - shade * 0.5f - 0.1f * x));
		}
	}
	return map;
}

static CMS_MaterialLayer MaterialLayer(int albedoSize, float shade, bool withHeight)
{
	return new CMS_MaterialLayer
	{
		m_albedo = Map(albedoSize, shade, $"albedo {shade}"), m_normal = Map(4, 1f - shade, "normal"), m_metallicRoughness = Map(4, shade * 0.5f, "roughness"),
		Height = withHeight ? Map(4, shade, "height") : null, AlbedoTint = Color.white, CenterLuminance = 0.5f, Brightness = 0.4f, Darkness = 0.2f
	};
}

static void RunCompiler(CMS_MaterialLayer[] layers, bool computeColorGuides)
{
	var compiler = new CMS_TextureArrayCompiler { Layers = layers, Compile = true, ComputeColorGuides = computeColorGuides };
	// Update is private, so it is reached by reflection, as the editor's own call would reach it.
	typeof(CMS_TextureArrayCompiler).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(compiler, null);
	Console.WriteLine($"  Compile cleared: {!compiler.Compile}");
	for (int i = 0; i < layers.Length; i++)
	{
		Console.WriteLine($"  layer {i}: tint {Show(layers[i].AlbedoTint)}, albedo {layers[i].m_albedo.width}x{layers[i].m_albedo.height}");
	}
	foreach (string asset in new[] { "TextArray_ALBEDO", "TextArray_NMH", "TextArray_NMHheight", "TextArray_NMHroughness" })
	{
		// After a run that writes nothing, this reads the arrays an earlier run saved.
		var array = AssetDatabase.LoadAssetAtPath<Texture2DArray>($"Assets/Z CYBERPUNK__, MODULAR, CHARACTER/Assets/CYBERPUNK MODULAR CHARACTER/Materials/TextureMaps/{asset}.asset");
		Console.Write($"  {asset}: {array.width}x{array.height}x{array.depth}, first pixels");
		for (int slice = 0; slice < array.depth; slice++)
		{
			Console.Write($" {Show(array.GetPixels(slice)[0])}");
		}
		Console.WriteLine();
	}
}
