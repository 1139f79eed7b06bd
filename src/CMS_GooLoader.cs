/*
 * Exposes a native IL2CPP component to managed code. The static constructor caches handles to its
 * four fields and four methods. Every member then works on the native object this wrapper points
 * at: reference fields are read as raw pointers and wrapped, value fields are read and written in
 * place, and methods run through the runtime with native exceptions rethrown.
 */
using System;
using Il2CppInterop.Runtime;
using UnityEngine;

public class CMS_GooLoader : MonoBehaviour
{
    private static readonly IntPtr NativeFieldInfoPtr_m_gooNoise;
    private static readonly IntPtr NativeFieldInfoPtr_m_gooTexture;
    private static readonly IntPtr NativeFieldInfoPtr_m_gooColor;
    private static readonly IntPtr NativeFieldInfoPtr_m_gooLoaded;
    private static readonly IntPtr NativeMethodInfoPtr_Awake;
    private static readonly IntPtr NativeMethodInfoPtr_LoadGoo;
    private static readonly IntPtr NativeMethodInfoPtr_OnDrawGizmos;
    private static readonly IntPtr NativeMethodInfoPtr_Ctor;

    /// <summary>
    /// Runs once before any instance member, so every handle is set before FieldAddress or
    /// InvokeNative needs it; the class is initialised before the lookups.
    /// </summary>
    static CMS_GooLoader()
    {
        Il2CppClassPointerStore<CMS_GooLoader>.NativeClassPtr = IL2CPP.GetIl2CppClass("Assets-ASM.dll", "", "CMS_GooLoader");
        IntPtr classPtr = Il2CppClassPointerStore<CMS_GooLoader>.NativeClassPtr;
        IL2CPP.il2cpp_runtime_class_init(classPtr);
        NativeFieldInfoPtr_m_gooNoise = IL2CPP.GetIl2CppField(classPtr, "m_gooNoise");
        NativeFieldInfoPtr_m_gooTexture = IL2CPP.GetIl2CppField(classPtr, "m_gooTexture");
        NativeFieldInfoPtr_m_gooColor = IL2CPP.GetIl2CppField(classPtr, "m_gooColor");
        NativeFieldInfoPtr_m_gooLoaded = IL2CPP.GetIl2CppField(classPtr, "m_gooLoaded");
        NativeMethodInfoPtr_Awake = IL2CPP.GetIl2CppMethodByToken(classPtr, 100663297);
        NativeMethodInfoPtr_LoadGoo = IL2CPP.GetIl2CppMethodByToken(classPtr, 100663298);
        NativeMethodInfoPtr_OnDrawGizmos = IL2CPP.GetIl2CppMethodByToken(classPtr, 100663299);
        NativeMethodInfoPtr_Ctor = IL2CPP.GetIl2CppMethodByToken(classPtr, 100663300);
    }

    /// <summary>
    /// Wraps an existing native object without running its constructor.
    /// </summary>
    public CMS_GooLoader(IntPtr pointer) : base(pointer)
    {
    }

    /// <summary>
    /// The chained constructor allocates the native object first, so the native constructor then
    /// runs on a valid pointer.
    /// </summary>
    public CMS_GooLoader() : this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<CMS_GooLoader>.NativeClassPtr))
    {
        InvokeNative(NativeMethodInfoPtr_Ctor);
    }

    public unsafe Texture3D m_gooNoise
    {
        get
        {
            // A zero pointer means the field is empty and maps to null; otherwise each read builds
            // a new wrapper, so two reads share a pointer but not a managed object.
            IntPtr value = *(IntPtr*)FieldAddress(NativeFieldInfoPtr_m_gooNoise);
            return value == IntPtr.Zero ? null : new Texture3D(value);
        }
        set { SetObjectField(NativeFieldInfoPtr_m_gooNoise, value); }
    }

    public unsafe Texture2D m_gooTexture
    {
        get
        {
            IntPtr value = *(IntPtr*)FieldAddress(NativeFieldInfoPtr_m_gooTexture);
            return value == IntPtr.Zero ? null : new Texture2D(value);
        }
        set { SetObjectField(NativeFieldInfoPtr_m_gooTexture, value); }
    }

    public unsafe Color m_gooColor
    {
        get { return *(Color*)FieldAddress(NativeFieldInfoPtr_m_gooColor); }
        set { *(Color*)FieldAddress(NativeFieldInfoPtr_m_gooColor) = value; }
    }

    /// <summary>
    /// Read and written in place as a single byte, with no write barrier because no reference is
    /// stored.
    /// </summary>
    public unsafe bool m_gooLoaded
    {
        get { return *(bool*)FieldAddress(NativeFieldInfoPtr_m_gooLoaded); }
        set { *(bool*)FieldAddress(NativeFieldInfoPtr_m_gooLoaded) = value; }
    }

    public void Awake()
    {
        InvokeNative(NativeMethodInfoPtr_Awake);
    }

    public void LoadGoo()
    {
        InvokeNative(NativeMethodInfoPtr_LoadGoo);
    }

    public void OnDrawGizmos()
    {
        InvokeNative(NativeMethodInfoPtr_OnDrawGizmos);
    }

    private IntPtr FieldAddress(IntPtr field)
    {
        // Adds the field's offset to the object's base address, so an offset of 24 gives base +
        // 24; the NotNull conversion throws rather than yield a zero base.
        return IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(field);
    }

    private void SetObjectField(IntPtr field, UnityEngine.Object value)
    {
        IntPtr self = IL2CPP.Il2CppObjectBaseToPtrNotNull(this);
        // Uses the GC write barrier because the field holds a managed reference; the plain
        // conversion turns a null value into zero, which clears the field.
        IL2CPP.il2cpp_gc_wbarrier_set_field(self, self + (int)IL2CPP.il2cpp_field_get_offset(field), IL2CPP.Il2CppObjectBaseToPtr(value));
    }

    private unsafe void InvokeNative(IntPtr method)
    {
        IntPtr exception = IntPtr.Zero;
        // Passes a null argument array because these methods take none; a non-zero exception
        // pointer is rethrown on the next line.
        IL2CPP.il2cpp_runtime_invoke(method, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
        Il2CppException.RaiseExceptionIfNecessary(exception);
    }
}
