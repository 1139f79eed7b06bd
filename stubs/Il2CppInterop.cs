// Stand-in for the IL2CPP runtime as Il2CppInterop shows it to the proxies; the game's native
// runtime isn't here. Classes, fields and methods are blocks of real unmanaged memory handed out by
// name, an object is a zeroed block of 16-byte slots after a 16-byte header, and a native method
// runs only the body that the host's side set for it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Il2CppInterop.Runtime.InteropTypes;

namespace Il2CppInterop.Runtime
{
	public static unsafe class IL2CPP
	{
		private static readonly Dictionary<(string, string, string), IntPtr> classes = new();

		private static readonly Dictionary<(IntPtr, string), IntPtr> fields = new();

		private static readonly Dictionary<(IntPtr, int), IntPtr> methods = new();

		private static readonly Dictionary<IntPtr, Action<IntPtr>> bodies = new();

		/// <summary>
		/// A class block holds the number of fields handed out for it.
		/// </summary>
		public static IntPtr GetIl2CppClass(string assemblyName, string namespaze, string className)
		{
			return Intern(classes, (assemblyName, namespaze, className), sizeof(int));
		}

		public static void il2cpp_runtime_class_init(IntPtr klass)
		{
		}

		/// <summary>
		/// A field block holds the field's offset, then 16 bytes of its own static storage. Each new
		/// field of a class takes the next slot; no offset is zero, as the header comes first.
		/// </summary>
		public static IntPtr GetIl2CppField(IntPtr clazz, string fieldName)
		{
			IntPtr field = Intern(fields, (clazz, fieldName), 32);
			if (*(uint*)field == 0)
			{
				*(uint*)field = (uint)(16 + 16 * (*(int*)clazz)++);
			}
			return field;
		}

		public static uint il2cpp_field_get_offset(IntPtr field)
		{
			return *(uint*)field;
		}

		public static IntPtr il2cpp_object_new(IntPtr klass)
		{
			return (IntPtr)NativeMemory.AllocZeroed((nuint)(16 + 16 * *(int*)klass));
		}

		public static void il2cpp_gc_wbarrier_set_field(IntPtr obj, IntPtr targetAddress, IntPtr value)
		{
			*(IntPtr*)targetAddress = value;
		}

		public static IntPtr Il2CppObjectBaseToPtr(Il2CppObjectBase obj)
		{
			return obj?.Pointer ?? IntPtr.Zero;
		}

		public static IntPtr Il2CppObjectBaseToPtrNotNull(Il2CppObjectBase obj)
		{
			return obj?.Pointer ?? throw new NullReferenceException();
		}

		public static IntPtr ManagedStringToIl2Cpp(string str)
		{
			return Marshal.StringToHGlobalUni(str);
		}

		public static string Il2CppStringToManaged(IntPtr il2CppString)
		{
			return Marshal.PtrToStringUni(il2CppString);
		}

		public static void il2cpp_field_static_get_value<T>(IntPtr field, T* value) where T : unmanaged
		{
			*value = *(T*)(field + 16);
		}

		public static void il2cpp_field_static_set_value<T>(IntPtr field, T* value) where T : unmanaged
		{
			*(T*)(field + 16) = *value;
		}

		public static IntPtr GetIl2CppMethodByToken(IntPtr clazz, int token)
		{
			return Intern(methods, (clazz, token), 1);
		}

		/// <summary>
		/// The host's side: sets the game's code for a native method, getting the object's pointer.
		/// </summary>
		public static void SetMethodBody(IntPtr clazz, int token, Action<IntPtr> body)
		{
			bodies[GetIl2CppMethodByToken(clazz, token)] = body;
		}

		/// <summary>
		/// Runs the method's body, or nothing when none is set. What the body throws comes back
		/// through exception as a native string.
		/// </summary>
		public static IntPtr il2cpp_runtime_invoke(IntPtr method, IntPtr obj, void** param, ref IntPtr exception)
		{
			try
			{
				if (bodies.TryGetValue(method, out Action<IntPtr> body))
				{
					body(obj);
				}
			}
			catch (Exception e)
			{
				exception = ManagedStringToIl2Cpp(e.Message);
			}
			return IntPtr.Zero;
		}

		private static IntPtr Intern<TKey>(Dictionary<TKey, IntPtr> table, TKey key, int size)
		{
			if (!table.TryGetValue(key, out IntPtr block))
			{
				table[key] = block = (IntPtr)NativeMemory.AllocZeroed((nuint)size);
			}
			return block;
		}
	}

	public static class Il2CppClassPointerStore<T>
	{
		public static IntPtr NativeClassPtr;

		/// <summary>
		/// Runs T's class constructor first, so its fields are all registered before an object of
		/// it is allocated.
		/// </summary>
		static Il2CppClassPointerStore()
		{
			RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
		}
	}

	public class Il2CppException : Exception
	{
		public Il2CppException(string message) : base(message)
		{
		}

		public static void RaiseExceptionIfNecessary(IntPtr returnedException)
		{
			if (returnedException != IntPtr.Zero)
			{
				throw new Il2CppException(IL2CPP.Il2CppStringToManaged(returnedException));
			}
		}
	}
}

namespace Il2CppInterop.Runtime.InteropTypes
{
	public class Il2CppObjectBase
	{
		public Il2CppObjectBase(IntPtr pointer)
		{
			Pointer = pointer;
		}

		public IntPtr Pointer { get; }
	}
}

namespace Il2CppInterop.Runtime.InteropTypes.Arrays
{
	// Only imported by the proxies; a namespace crosses to them only with a type in it.
	internal static class Imported
	{
	}
}

namespace Il2CppInterop.Runtime.Attributes
{
	// Only imported by the proxies; a namespace crosses to them only with a type in it.
	internal static class Imported
	{
	}
}

namespace Il2CppInterop.Common.Attributes
{
	public class CallerCountAttribute : Attribute
	{
		public CallerCountAttribute(int count)
		{
		}
	}

	public class CachedScanResultsAttribute : Attribute
	{
		public int RefRangeStart;

		public int RefRangeEnd;

		public int XrefRangeStart;

		public int XrefRangeEnd;

		public long MetadataInitTokenRva;

		public long MetadataInitFlagRva;
	}
}
