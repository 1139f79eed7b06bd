/*
 * Wraps the native CMS_MaterialLayer component so that managed code can read and write its
 * fourteen fields and call PackData. The static constructor resolves the class and caches one
 * handle per field and method. Each property finds its field by adding that field's offset to the
 * native object's address. The five Texture2D fields are read through GetTexture and written
 * through a GC write barrier. The int, float and Color fields are read and written straight in
 * memory. Method calls run through the IL2CPP runtime and rethrow any native exception.
 */
using Il2CppInterop.Runtime;
using System;
using UnityEngine;

public class CMS_MaterialLayer : MonoBehaviour
{
    private static readonly IntPtr NativeFieldInfoPtr_m_albedo;
    private static readonly IntPtr NativeFieldInfoPtr_m_maskMod;
    private static readonly IntPtr NativeFieldInfoPtr_m_metallicRoughness;
    private static readonly IntPtr NativeFieldInfoPtr_m_normal;
    private static readonly IntPtr NativeFieldInfoPtr_m_normalScale;
    private static readonly IntPtr NativeFieldInfoPtr_m_width;
    private static readonly IntPtr NativeFieldInfoPtr_m_height;
    private static readonly IntPtr NativeFieldInfoPtr_m_vertexPaintColor;
    private static readonly IntPtr NativeFieldInfoPtr_m_textureCMS_ID;
    private static readonly IntPtr NativeFieldInfoPtr_Height;
    private static readonly IntPtr NativeFieldInfoPtr_AlbedoTint;
    private static readonly IntPtr NativeFieldInfoPtr_CenterLuminance;
    private static readonly IntPtr NativeFieldInfoPtr_Brightness;
    private static readonly IntPtr NativeFieldInfoPtr_Darkness;
    private static readonly IntPtr NativeMethodInfoPtr_PackData;
    private static readonly IntPtr NativeMethodInfoPtr_Ctor;

    /// <summary>
    /// Static-constructor rules make this finish before any property or method runs. The class is
    /// initialised before the lookups; fields are found by name and methods by metadata token.
    /// </summary>
    static CMS_MaterialLayer()
    {
        Il2CppClassPointerStore<CMS_MaterialLayer>.NativeClassPtr = IL2CPP.GetIl2CppClass("Assets-ASM.dll", "", "CMS_MaterialLayer");
        IntPtr classPtr = Il2CppClassPointerStore<CMS_MaterialLayer>.NativeClassPtr;
        IL2CPP.il2cpp_runtime_class_init(classPtr);
        NativeFieldInfoPtr_m_albedo = IL2CPP.GetIl2CppField(classPtr, "m_albedo");
        NativeFieldInfoPtr_m_maskMod = IL2CPP.GetIl2CppField(classPtr, "m_maskMod");
        NativeFieldInfoPtr_m_metallicRoughness = IL2CPP.GetIl2CppField(classPtr, "m_metallicRoughness");
        NativeFieldInfoPtr_m_normal = IL2CPP.GetIl2CppField(classPtr, "m_normal");
        NativeFieldInfoPtr_m_normalScale = IL2CPP.GetIl2CppField(classPtr, "m_normalScale");
        NativeFieldInfoPtr_m_width = IL2CPP.GetIl2CppField(classPtr, "m_width");
        NativeFieldInfoPtr_m_height = IL2CPP.GetIl2CppField(classPtr, "m_height");
        NativeFieldInfoPtr_m_vertexPaintColor = IL2CPP.GetIl2CppField(classPtr, "m_vertexPaintColor");
        NativeFieldInfoPtr_m_textureCMS_ID = IL2CPP.GetIl2CppField(classPtr, "m_textureCMS_ID");
        NativeFieldInfoPtr_Height = IL2CPP.GetIl2CppField(classPtr, "Height");
        NativeFieldInfoPtr_AlbedoTint = IL2CPP.GetIl2CppField(classPtr, "AlbedoTint");
        NativeFieldInfoPtr_CenterLuminance = IL2CPP.GetIl2CppField(classPtr, "CenterLuminance");
        NativeFieldInfoPtr_Brightness = IL2CPP.GetIl2CppField(classPtr, "Brightness");
        NativeFieldInfoPtr_Darkness = IL2CPP.GetIl2CppField(classPtr, "Darkness");
        NativeMethodInfoPtr_PackData = IL2CPP.GetIl2CppMethodByToken(classPtr, 100663301);
        NativeMethodInfoPtr_Ctor = IL2CPP.GetIl2CppMethodByToken(classPtr, 100663302);
    }

    /// <summary>
    /// Wraps an existing native object and does not run its native constructor.
    /// </summary>
    public CMS_MaterialLayer(IntPtr pointer) : base(pointer)
    {
    }

    /// <summary>
    /// The chained constructor allocates the native object, and the body then runs the native
    /// constructor with no arguments. An exception from it is rethrown after the native object
    /// already exists.
    /// </summary>
    public unsafe CMS_MaterialLayer() : this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<CMS_MaterialLayer>.NativeClassPtr))
    {
        IntPtr exception = IntPtr.Zero;
        IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Ctor, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
        Il2CppException.RaiseExceptionIfNecessary(exception);
    }

    /// <summary>
    /// Invokes the native PackData with no arguments; its exceptions surface as in the constructor.
    /// </summary>
    public unsafe void PackData()
    {
        IntPtr exception = IntPtr.Zero;
        IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_PackData, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), (void**)null, ref exception);
        Il2CppException.RaiseExceptionIfNecessary(exception);
    }

    /// <summary>
    /// The five texture fields share GetTexture and SetObjectField; only the field pointer differs.
    /// </summary>
    public Texture2D m_albedo
    {
        get { return GetTexture(NativeFieldInfoPtr_m_albedo); }
        set { SetObjectField(NativeFieldInfoPtr_m_albedo, value); }
    }

    public Texture2D m_maskMod
    {
        get { return GetTexture(NativeFieldInfoPtr_m_maskMod); }
        set { SetObjectField(NativeFieldInfoPtr_m_maskMod, value); }
    }

    public Texture2D m_metallicRoughness
    {
        get { return GetTexture(NativeFieldInfoPtr_m_metallicRoughness); }
        set { SetObjectField(NativeFieldInfoPtr_m_metallicRoughness, value); }
    }

    public Texture2D m_normal
    {
        get { return GetTexture(NativeFieldInfoPtr_m_normal); }
        set { SetObjectField(NativeFieldInfoPtr_m_normal, value); }
    }

    /// <summary>
    /// Height is a texture field, separate from the int m_height; the two names differ only by case
    /// and prefix.
    /// </summary>
    public Texture2D Height
    {
        get { return GetTexture(NativeFieldInfoPtr_Height); }
        set { SetObjectField(NativeFieldInfoPtr_Height, value); }
    }

    /// <summary>
    /// A plain float read and written in place; it needs no write barrier because it holds no
    /// reference.
    /// </summary>
    public unsafe float m_normalScale
    {
        get { return *(float*)FieldAddress(NativeFieldInfoPtr_m_normalScale); }
        set { *(float*)FieldAddress(NativeFieldInfoPtr_m_normalScale) = value; }
    }

    /// <summary>
    /// m_width and m_height are 32-bit ints read straight from the object; nothing here checks
    /// their range or ties them to any texture's size.
    /// </summary>
    public unsafe int m_width
    {
        get { return *(int*)FieldAddress(NativeFieldInfoPtr_m_width); }
        set { *(int*)FieldAddress(NativeFieldInfoPtr_m_width) = value; }
    }

    public unsafe int m_height
    {
        get { return *(int*)FieldAddress(NativeFieldInfoPtr_m_height); }
        set { *(int*)FieldAddress(NativeFieldInfoPtr_m_height) = value; }
    }

    /// <summary>
    /// A Color spans four floats (16 bytes) and is copied as one block in each direction.
    /// </summary>
    public unsafe Color m_vertexPaintColor
    {
        get { return *(Color*)FieldAddress(NativeFieldInfoPtr_m_vertexPaintColor); }
        set { *(Color*)FieldAddress(NativeFieldInfoPtr_m_vertexPaintColor) = value; }
    }

    /// <summary>
    /// Stored as a float, so an integer ID is exact only up to 16,777,216 (2^24). Above that,
    /// neighbouring IDs can round to the same stored value.
    /// </summary>
    public unsafe float m_textureCMS_ID
    {
        get { return *(float*)FieldAddress(NativeFieldInfoPtr_m_textureCMS_ID); }
        set { *(float*)FieldAddress(NativeFieldInfoPtr_m_textureCMS_ID) = value; }
    }

    public unsafe Color AlbedoTint
    {
        get { return *(Color*)FieldAddress(NativeFieldInfoPtr_AlbedoTint); }
        set { *(Color*)FieldAddress(NativeFieldInfoPtr_AlbedoTint) = value; }
    }

    /// <summary>
    /// CenterLuminance, Brightness and Darkness are written exactly as given; the setters do no
    /// clamping or validation.
    /// </summary>
    public unsafe float CenterLuminance
    {
        get { return *(float*)FieldAddress(NativeFieldInfoPtr_CenterLuminance); }
        set { *(float*)FieldAddress(NativeFieldInfoPtr_CenterLuminance) = value; }
    }

    public unsafe float Brightness
    {
        get { return *(float*)FieldAddress(NativeFieldInfoPtr_Brightness); }
        set { *(float*)FieldAddress(NativeFieldInfoPtr_Brightness) = value; }
    }

    public unsafe float Darkness
    {
        get { return *(float*)FieldAddress(NativeFieldInfoPtr_Darkness); }
        set { *(float*)FieldAddress(NativeFieldInfoPtr_Darkness) = value; }
    }

    private IntPtr FieldAddress(IntPtr field)
    {
        // Same address rule as the other wrappers: base plus field offset, so an offset of 40
        // gives base + 40. The NotNull conversion throws instead of producing a zero base.
        return IL2CPP.Il2CppObjectBaseToPtrNotNull(this) + (int)IL2CPP.il2cpp_field_get_offset(field);
    }

    /// <summary>
    /// A zero pointer becomes null. Otherwise each call creates a new Texture2D wrapper over the
    /// same native texture, so compare results by pointer rather than by reference.
    /// </summary>
    private unsafe Texture2D GetTexture(IntPtr field)
    {
        IntPtr value = *(IntPtr*)FieldAddress(field);
        return value == IntPtr.Zero ? null : new Texture2D(value);
    }

    private void SetObjectField(IntPtr field, UnityEngine.Object value)
    {
        IntPtr self = IL2CPP.Il2CppObjectBaseToPtrNotNull(this);
        // Goes through the GC write barrier because a reference is stored; a null value converts
        // to zero and empties the field.
        IL2CPP.il2cpp_gc_wbarrier_set_field(self, self + (int)IL2CPP.il2cpp_field_get_offset(field), IL2CPP.Il2CppObjectBaseToPtr(value));
    }
}
