/*
 * Lets managed code call a static Compress routine on a native IL2CPP class through Il2CppInterop.
 * The static constructor finds the class pointer, runs its initializer and looks up the method
 * handle. Compress then passes its arguments as pointers to that handle and rethrows any native
 * exception.
 */
using System;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.InteropTypes.Arrays;

namespace Konscious.Security.Cryptography;

public abstract class HMACBlakeSimd : Il2CppSystem.Object
{
	private static readonly IntPtr NativeMethodInfoPtr_Compress_Public_Static_Void_Il2CppStructArray_1_Byte_Il2CppStructArray_1_UInt64_Il2CppStructArray_1_UInt64_Boolean_0;

	static HMACBlakeSimd()
	{
		Il2CppClassPointerStore<HMACBlakeSimd>.NativeClassPtr = IL2CPP.GetIl2CppClass("Konscious.Security.Cryptography.Blake2.dll", "Konscious.Security.Cryptography", "HMACBlakeSimd");
		// Initializes the native class before the method lookup, so it is ready when Compress
		// first runs.
		IL2CPP.il2cpp_runtime_class_init(Il2CppClassPointerStore<HMACBlakeSimd>.NativeClassPtr);
		HMACBlakeSimd.NativeMethodInfoPtr_Compress_Public_Static_Void_Il2CppStructArray_1_Byte_Il2CppStructArray_1_UInt64_Il2CppStructArray_1_UInt64_Boolean_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<HMACBlakeSimd>.NativeClassPtr, 100663327);
	}

	/// <summary>
	/// Wraps an existing native object pointer and constructs nothing natively.
	/// </summary>
	public HMACBlakeSimd(IntPtr pointer) : base(pointer)
	{
	}

	public unsafe static void Compress(Il2CppStructArray<byte> block, Il2CppStructArray<ulong> hash, Il2CppStructArray<ulong> counter, bool isFinal)
	{
		// Arrays go as their native object pointers, while the bool goes as the address of this
		// call's local copy.
		void** args = stackalloc void*[] { (void*)IL2CPP.Il2CppObjectBaseToPtr(block), (void*)IL2CPP.Il2CppObjectBaseToPtr(hash), (void*)IL2CPP.Il2CppObjectBaseToPtr(counter), &isFinal };
		IntPtr exc = IntPtr.Zero;
		// The method is static, so the instance pointer is IntPtr.Zero.
		IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Compress_Public_Static_Void_Il2CppStructArray_1_Byte_Il2CppStructArray_1_UInt64_Il2CppStructArray_1_UInt64_Boolean_0, IntPtr.Zero, args, ref exc);
		// A non-zero exc becomes a thrown managed exception.
		Il2CppException.RaiseExceptionIfNecessary(exc);
	}
}
