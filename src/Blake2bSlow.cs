/*
 * Wraps a native runtime class and reaches into it through method handles. The static constructor
 * stores the class pointer, initialises the class and resolves five handles by token, and later
 * calls go through those handles. The int constructor allocates and constructs a native object,
 * and Compress runs on that object. RotateSlow is called with no instance and returns its value
 * through a box that is unwrapped before returning.
 */
using System;

using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Injection;
using Il2CppInterop.Runtime.Runtime;

namespace Konscious.Security.Cryptography
{
    public class Blake2bSlow : Blake2bBase
    {
        private static readonly IntPtr NativeMethodInfoPtr__ctor_Public_Void_Int32_0;
        private static readonly IntPtr NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0;
        private static readonly IntPtr NativeMethodInfoPtr_RotateSlow_Private_Static_UInt64_UInt64_Int32_0;
        private static readonly IntPtr NativeMethodInfoPtr_SlowG_Private_Static_Void_Il2CppStructArray_1_UInt64_Int32_Int32_Int32_Int32_UInt64_UInt64_0;
        private static readonly IntPtr NativeMethodInfoPtr_DoRoundSlow_Private_Static_Void_Il2CppStructArray_1_UInt64_Il2CppStructArray_1_UInt64_Int32_0;

        static Blake2bSlow()
        {
            Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr = IL2CPP.GetIl2CppClass("Konscious.Security.Cryptography.Blake2.dll", "Konscious.Security.Cryptography", "Blake2bSlow");
            // Runs the native class initialiser so its static state is ready before any handle
            // resolved below is invoked.
            IL2CPP.il2cpp_runtime_class_init(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr);
            NativeMethodInfoPtr__ctor_Public_Void_Int32_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, 100663311);
            NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, 100663312);
            NativeMethodInfoPtr_RotateSlow_Private_Static_UInt64_UInt64_Int32_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, 100663313);
            NativeMethodInfoPtr_SlowG_Private_Static_Void_Il2CppStructArray_1_UInt64_Int32_Int32_Int32_Int32_UInt64_UInt64_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, 100663314);
            NativeMethodInfoPtr_DoRoundSlow_Private_Static_Void_Il2CppStructArray_1_UInt64_Il2CppStructArray_1_UInt64_Int32_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, 100663315);
        }

        public Blake2bSlow(IntPtr pointer) : base(pointer) { }

        /// <summary>
        /// Chaining to the pointer constructor gives the wrapper its freshly allocated native
        /// object before the native constructor runs with hashBytes.
        /// </summary>
        public unsafe Blake2bSlow(int hashBytes) : this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr))
        {
            void** args = stackalloc void*[] { &hashBytes };
            IntPtr exc = IntPtr.Zero;
            IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr__ctor_Public_Void_Int32_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
        }

        public unsafe virtual void Compress(bool isFinal)
        {
            // The bool is passed by address, because the native invoke takes every argument as a
            // pointer to its value.
            void** args = stackalloc void*[] { &isFinal };
            IntPtr exc = IntPtr.Zero;
            IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
        }

        public unsafe static ulong RotateSlow(ulong x, int n)
        {
            // Both arguments are passed by address in declaration order, so the unsigned 64-bit
            // value comes first and the int second.
            void** args = stackalloc void*[] { &x, &n };
            IntPtr exc = IntPtr.Zero;
            // No instance pointer is passed because the call is static, and the returned pointer
            // refers to a boxed result rather than the raw value.
            IntPtr result = IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_RotateSlow_Private_Static_UInt64_UInt64_Int32_0, IntPtr.Zero, args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
            // Unboxing yields a pointer to the 64-bit payload, which is read and copied out before
            // returning.
            return *(ulong*)IL2CPP.il2cpp_object_unbox(result);
        }
    }
}
