/*
 * Reads and writes the cubemap reference and the intensity float directly in native memory at
 * their field offsets. Update and construction are carried out by the native methods through
 * il2cpp_runtime_invoke. The static constructor resolves the class and the handles that all these
 * members rely on before any of them runs.
 */
using System;
using UnityEngine;

using Il2CppInterop.Runtime;
using Il2CppInterop.Common.Attributes;
using Il2CppInterop.Runtime.Attributes;
using Il2CppInterop.Runtime.InteropTypes;
using Il2CppInterop.Runtime.InteropTypes.Arrays;

/// <summary>
/// Managed proxy over a native component: cubemap and intensity live in the native instance, and
/// Update invokes the native method.
/// </summary>
public class ReflectionDetails : MonoBehaviour
{
	public unsafe Cubemap cubemap
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_cubemap);
			nint objectPtr = *(nint*)fieldPtr;
			// A zero pointer maps to null; otherwise every read builds a new Cubemap wrapper over
			// the same native object.
			return objectPtr == 0 ? null : new Cubemap(objectPtr);
		}
		set
		{
			nint thisPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this);
			// Goes through the GC write barrier so the collector sees the new reference; a null
			// value stores zero.
			IL2CPP.il2cpp_gc_wbarrier_set_field(thisPtr, thisPtr + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_cubemap), IL2CPP.Il2CppObjectBaseToPtr(value));
		}
	}

	public unsafe float intensity
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_intensity);
			return *(float*)fieldPtr;
		}
		// The float is written as given, with no clamping or range check.
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_intensity)) = value;
		}
	}

	[CallerCount(0)]
	[CachedScanResults(RefRangeStart = 0, RefRangeEnd = 0, XrefRangeStart = 906416, XrefRangeEnd = 906421, MetadataInitTokenRva = 41177156L, MetadataInitFlagRva = 53684585L)]
	public unsafe void Update()
	{
		nint exception = default;
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Update_Private_Void_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
		// Any native exception from Update is rethrown here as a managed exception after the call
		// returns.
		Il2CppInterop.Runtime.Il2CppException.RaiseExceptionIfNecessary(exception);
	}

	/// <summary>
	/// Allocates the native object, wraps its pointer and then runs the native constructor on it;
	/// allocation has to come first.
	/// </summary>
	[CallerCount(0)]
	[CachedScanResults(RefRangeStart = 0, RefRangeEnd = 0, XrefRangeStart = 906421, XrefRangeEnd = 906422, MetadataInitTokenRva = 0L, MetadataInitFlagRva = 0L)]
	public unsafe ReflectionDetails()
		: this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr))
	{
		nint exception = default;
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr__ctor_Public_Void_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
		Il2CppInterop.Runtime.Il2CppException.RaiseExceptionIfNecessary(exception);
	}

	static ReflectionDetails()
	{
		// The class is looked up by assembly and class name with an empty namespace, then
		// initialized before any handle lookup.
		Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr = IL2CPP.GetIl2CppClass("Assets-ASM.dll", "", "ReflectionDetails");
		IL2CPP.il2cpp_runtime_class_init(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr);
		NativeFieldInfoPtr_cubemap = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr, "cubemap");
		NativeFieldInfoPtr_intensity = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr, "intensity");
		NativeMethodInfoPtr_Update_Private_Void_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr, 100663315);
		NativeMethodInfoPtr__ctor_Public_Void_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<ReflectionDetails>.NativeClassPtr, 100663316);
	}

	/// <summary>
	/// Wraps an existing native object; no native constructor runs.
	/// </summary>
	public ReflectionDetails(nint pointer)
		: base(pointer)
	{
	}

	/// <summary>
	/// Handles set once in the static constructor; the properties query the offsets again on every
	/// access.
	/// </summary>
	private static readonly nint NativeFieldInfoPtr_cubemap;

	private static readonly nint NativeFieldInfoPtr_intensity;

	private static readonly nint NativeMethodInfoPtr_Update_Private_Void_0;

	private static readonly nint NativeMethodInfoPtr__ctor_Public_Void_0;
}
