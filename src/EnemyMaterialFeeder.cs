/*
 * Gives managed code access to a native Unity component's fields and lifecycle methods through
 * Il2CppInterop. Each property reads or writes the native instance's memory at that field's
 * offset, and Awake, Start and Update call the matching native methods. The static constructor
 * resolves the class, field and method handles that every member uses, and C# runs it before any
 * member is touched. Float, bool and Vector4 fields are read and written through raw pointers,
 * while the Renderer and string fields go through wrappers and the GC write barrier.
 */
using System;
using UnityEngine;

using Il2CppInterop.Runtime;
using Il2CppInterop.Common.Attributes;
using Il2CppInterop.Runtime.Attributes;
using Il2CppInterop.Runtime.InteropTypes;
using Il2CppInterop.Runtime.InteropTypes.Arrays;

/// <summary>
/// Declares only static handles of its own; each property is a view onto the native object that a
/// constructor created or wrapped.
/// </summary>
public class EnemyMaterialFeeder : MonoBehaviour
{
	/// <summary>
	/// The address is the native object pointer plus the field offset taken from the handle. For an
	/// offset of 24, the getter reads the 4 bytes that start 24 bytes past the object's start as a
	/// float. Every float property below uses the same pattern.
	/// </summary>
	public unsafe float m_uvScaleMin
	{
		get
		{
			// Il2CppObjectBaseToPtrNotNull rejects a wrapper whose native pointer is zero, so no
			// address is computed from a null object.
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvScaleMin);
			return *(float*)fieldPtr;
		}
		// Writes straight into native memory; nothing here compares the value with m_uvScaleMax.
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvScaleMin)) = value;
		}
	}

	public unsafe float m_uvScaleMax
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvScaleMax);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvScaleMax)) = value;
		}
	}

	public unsafe float m_uvOffsetMin
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvOffsetMin);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvOffsetMin)) = value;
		}
	}

	public unsafe float m_uvOffsetMax
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvOffsetMax);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_uvOffsetMax)) = value;
		}
	}

	public unsafe float m_scaleMin
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_scaleMin);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_scaleMin)) = value;
		}
	}

	public unsafe float m_scaleMax
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_scaleMax);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_scaleMax)) = value;
		}
	}

	public unsafe float m_gooSpeed
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_gooSpeed);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_gooSpeed)) = value;
		}
	}

	/// <summary>
	/// Object-reference field: the native slot holds a pointer to the Renderer, not the Renderer
	/// itself.
	/// </summary>
	public unsafe Renderer r
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_r);
			nint objectPtr = *(nint*)fieldPtr;
			// A zero pointer maps to null; otherwise every read builds a new Renderer wrapper, so
			// two reads give distinct managed objects over the same native Renderer.
			return objectPtr == 0 ? null : new Renderer(objectPtr);
		}
		set
		{
			nint thisPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this);
			// Stored through il2cpp_gc_wbarrier_set_field, not a raw pointer write, so the native
			// garbage collector is told about the new reference. Il2CppObjectBaseToPtr, unlike the
			// NotNull form, lets a null value store zero.
			IL2CPP.il2cpp_gc_wbarrier_set_field(thisPtr, thisPtr + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_r), IL2CPP.Il2CppObjectBaseToPtr(value));
		}
	}

	/// <summary>
	/// The Vector4 is copied by value in both directions, so to change one component, read it,
	/// modify the copy and assign the whole vector back.
	/// </summary>
	public unsafe Vector4 tweak
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_tweak);
			return *(Vector4*)fieldPtr;
		}
		set
		{
			*(Vector4*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_tweak)) = value;
		}
	}

	public unsafe float goo_move_speed
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_goo_move_speed);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_goo_move_speed)) = value;
		}
	}

	public unsafe string m_prefabName
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_prefabName);
			// Converts the native string into a new managed string on every read.
			return IL2CPP.Il2CppStringToManaged(*(nint*)fieldPtr);
		}
		set
		{
			nint thisPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this);
			// Each set allocates a new native string from value and stores it through the write
			// barrier, as r does.
			IL2CPP.il2cpp_gc_wbarrier_set_field(thisPtr, thisPtr + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_m_prefabName), IL2CPP.ManagedStringToIl2Cpp(value));
		}
	}

	/// <summary>
	/// Static field that can only be read from this side, because no setter is exposed.
	/// </summary>
	public static unsafe bool s_firstHasSpawned
	{
		get
		{
			bool value;
			// The runtime copies the static value into the local, so the result is a snapshot that
			// later native writes do not change.
			IL2CPP.il2cpp_field_static_get_value(NativeFieldInfoPtr_s_firstHasSpawned, &value);
			return value;
		}
	}

	public unsafe float rnd_start
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_rnd_start);
			return *(float*)fieldPtr;
		}
		set
		{
			*(float*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_rnd_start)) = value;
		}
	}

	public unsafe bool animating
	{
		get
		{
			nint fieldPtr = IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_animating);
			// Reads a single byte at the field's address as a bool.
			return *(bool*)fieldPtr;
		}
		set
		{
			*(bool*)(IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(NativeFieldInfoPtr_animating)) = value;
		}
	}

	/// <summary>
	/// Runs the native Awake on this instance with no arguments; exception receives a pointer to
	/// any native exception.
	/// </summary>
	[CallerCount(0)]
	[CachedScanResults(RefRangeStart = 0, RefRangeEnd = 0, XrefRangeStart = 906350, XrefRangeEnd = 906378, MetadataInitTokenRva = 41159208L, MetadataInitFlagRva = 53684582L)]
	public unsafe void Awake()
	{
		nint exception = default;
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Awake_Private_Void_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
		// Turns a nonzero exception pointer into a thrown managed exception, so native failures
		// reach the caller.
		Il2CppInterop.Runtime.Il2CppException.RaiseExceptionIfNecessary(exception);
	}

	/// <summary>
	/// Same call pattern as Awake, aimed at the native Start.
	/// </summary>
	[CallerCount(0)]
	[CachedScanResults(RefRangeStart = 0, RefRangeEnd = 0, XrefRangeStart = 906378, XrefRangeEnd = 906409, MetadataInitTokenRva = 41159240L, MetadataInitFlagRva = 53684583L)]
	public unsafe void Start()
	{
		nint exception = default;
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Start_Private_Void_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
		Il2CppInterop.Runtime.Il2CppException.RaiseExceptionIfNecessary(exception);
	}

	/// <summary>
	/// Same call pattern as Awake, aimed at the native Update.
	/// </summary>
	[CallerCount(0)]
	[CachedScanResults(RefRangeStart = 0, RefRangeEnd = 0, XrefRangeStart = 906409, XrefRangeEnd = 906415, MetadataInitTokenRva = 41159268L, MetadataInitFlagRva = 53684584L)]
	public unsafe void Update()
	{
		nint exception = default;
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Update_Private_Void_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
		Il2CppInterop.Runtime.Il2CppException.RaiseExceptionIfNecessary(exception);
	}

	/// <summary>
	/// Builds a fresh native instance. il2cpp_object_new allocates it, the pointer constructor
	/// wraps it, and then the native parameterless constructor runs on it. The allocation must come
	/// first, because the invoke needs its pointer.
	/// </summary>
	[CallerCount(0)]
	[CachedScanResults(RefRangeStart = 0, RefRangeEnd = 0, XrefRangeStart = 906415, XrefRangeEnd = 906416, MetadataInitTokenRva = 0L, MetadataInitFlagRva = 0L)]
	public unsafe EnemyMaterialFeeder()
		: this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr))
	{
		nint exception = default;
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr__ctor_Public_Void_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
		Il2CppInterop.Runtime.Il2CppException.RaiseExceptionIfNecessary(exception);
	}

	/// <summary>
	/// Resolves the native class by assembly, empty namespace and class name. It then looks up
	/// field handles by name and method handles by metadata token, and every property and method
	/// above reads these handles.
	/// </summary>
	static EnemyMaterialFeeder()
	{
		Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr = IL2CPP.GetIl2CppClass("Assets-ASM.dll", "", "EnemyMaterialFeeder");
		// Class initialization runs before the lookups, so native static setup has finished before
		// s_firstHasSpawned can be read.
		IL2CPP.il2cpp_runtime_class_init(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr);
		NativeFieldInfoPtr_m_uvScaleMin = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_uvScaleMin");
		NativeFieldInfoPtr_m_uvScaleMax = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_uvScaleMax");
		NativeFieldInfoPtr_m_uvOffsetMin = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_uvOffsetMin");
		NativeFieldInfoPtr_m_uvOffsetMax = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_uvOffsetMax");
		NativeFieldInfoPtr_m_scaleMin = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_scaleMin");
		NativeFieldInfoPtr_m_scaleMax = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_scaleMax");
		NativeFieldInfoPtr_m_gooSpeed = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_gooSpeed");
		NativeFieldInfoPtr_r = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "r");
		NativeFieldInfoPtr_tweak = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "tweak");
		NativeFieldInfoPtr_goo_move_speed = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "goo_move_speed");
		NativeFieldInfoPtr_m_prefabName = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "m_prefabName");
		NativeFieldInfoPtr_s_firstHasSpawned = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "s_firstHasSpawned");
		NativeFieldInfoPtr_rnd_start = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "rnd_start");
		NativeFieldInfoPtr_animating = IL2CPP.GetIl2CppField(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, "animating");
		// Methods are found by token, not by name; Awake, Start, Update and the constructor each
		// have their own token.
		NativeMethodInfoPtr_Awake_Private_Void_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, 100663311);
		NativeMethodInfoPtr_Start_Private_Void_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, 100663312);
		NativeMethodInfoPtr_Update_Private_Void_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, 100663313);
		NativeMethodInfoPtr__ctor_Public_Void_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<EnemyMaterialFeeder>.NativeClassPtr, 100663314);
	}

	/// <summary>
	/// Wraps an existing native object without running any native constructor; the parameterless
	/// constructor also goes through it.
	/// </summary>
	public EnemyMaterialFeeder(nint pointer)
		: base(pointer)
	{
	}

	/// <summary>
	/// Field handles, assigned once in the static constructor. Each property access passes one to
	/// il2cpp_field_get_offset, so the offset is fetched again every time rather than cached.
	/// </summary>
	private static readonly nint NativeFieldInfoPtr_m_uvScaleMin;

	private static readonly nint NativeFieldInfoPtr_m_uvScaleMax;

	private static readonly nint NativeFieldInfoPtr_m_uvOffsetMin;

	private static readonly nint NativeFieldInfoPtr_m_uvOffsetMax;

	private static readonly nint NativeFieldInfoPtr_m_scaleMin;

	private static readonly nint NativeFieldInfoPtr_m_scaleMax;

	private static readonly nint NativeFieldInfoPtr_m_gooSpeed;

	private static readonly nint NativeFieldInfoPtr_r;

	private static readonly nint NativeFieldInfoPtr_tweak;

	private static readonly nint NativeFieldInfoPtr_goo_move_speed;

	private static readonly nint NativeFieldInfoPtr_m_prefabName;

	private static readonly nint NativeFieldInfoPtr_s_firstHasSpawned;

	private static readonly nint NativeFieldInfoPtr_rnd_start;

	private static readonly nint NativeFieldInfoPtr_animating;

	/// <summary>
	/// Method handles that the lifecycle methods and the constructor pass to il2cpp_runtime_invoke.
	/// </summary>
	private static readonly nint NativeMethodInfoPtr_Awake_Private_Void_0;

	private static readonly nint NativeMethodInfoPtr_Start_Private_Void_0;

	private static readonly nint NativeMethodInfoPtr_Update_Private_Void_0;

	private static readonly nint NativeMethodInfoPtr__ctor_Public_Void_0;
}
