/*
 * Wraps a native runtime class for managed callers. The static constructor stores the class
 * pointer and resolves two method handles once. The int constructor allocates a native object and
 * runs its native constructor, and Compress forwards its flag to the native method on that object.
 * Each call passes its arguments as an array of pointers to locals and turns a reported native
 * exception into a managed throw.
 */
using System;

using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Injection;
using Il2CppInterop.Runtime.Runtime;

namespace Konscious.Security.Cryptography
{
    public class Blake2bNormal : Blake2bBase
    {
        private static readonly IntPtr NativeMethodInfoPtr__ctor_Public_Void_Int32_0;
        private static readonly IntPtr NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0;

        static Blake2bNormal()
        {
            Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr = IL2CPP.GetIl2CppClass("Konscious.Security.Cryptography.Blake2.dll", "Konscious.Security.Cryptography", "Blake2bNormal");
            IL2CPP.il2cpp_runtime_class_init(Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr);
            // The class pointer must be stored and initialised first, since both lookups read it.
            NativeMethodInfoPtr__ctor_Public_Void_Int32_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr, 100663307);
            NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr, 100663308);
        }

        public Blake2bNormal(IntPtr pointer) : base(pointer) { }

        /// <summary>
        /// Allocation runs in the chained constructor, so this wrapper already holds the native
        /// pointer when the native constructor is invoked on it.
        /// </summary>
        public unsafe Blake2bNormal(int hashBytes) : this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr))
        {
            void** args = stackalloc void*[] { &hashBytes };
            IntPtr exc = IntPtr.Zero;
            IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr__ctor_Public_Void_Int32_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
        }

        public unsafe virtual void Compress(bool isFinal)
        {
            void** args = stackalloc void*[] { &isFinal };
            IntPtr exc = IntPtr.Zero;
            IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
        }
    }
}
