/*
 * Gives managed code a handle on a native runtime class. The class pointer and two method handles
 * are resolved once in the static constructor and then shared by every instance. Creating an
 * instance allocates the native object and invokes its constructor with the byte count, and
 * Compress invokes the native method with its flag on that same object.
 */
using System;

using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Injection;
using Il2CppInterop.Runtime.Runtime;

namespace Konscious.Security.Cryptography
{
    public class Blake2bSimd : Blake2bBase
    {
        private static readonly IntPtr NativeMethodInfoPtr__ctor_Public_Void_Int32_0;
        private static readonly IntPtr NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0;

        static Blake2bSimd()
        {
            Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr = IL2CPP.GetIl2CppClass("Konscious.Security.Cryptography.Blake2.dll", "Konscious.Security.Cryptography", "Blake2bSimd");
            IL2CPP.il2cpp_runtime_class_init(Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr);
            NativeMethodInfoPtr__ctor_Public_Void_Int32_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr, 100663309);
            NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0 = IL2CPP.GetIl2CppMethodByToken(Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr, 100663310);
        }

        public Blake2bSimd(IntPtr pointer) : base(pointer) { }

        public unsafe Blake2bSimd(int hashBytes) : this(IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr))
        {
            // The argument array holds the address of the parameter itself, which stays valid on
            // this stack frame while the native call runs.
            void** args = stackalloc void*[] { &hashBytes };
            IntPtr exc = IntPtr.Zero;
            IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr__ctor_Public_Void_Int32_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
        }

        public unsafe virtual void Compress(bool isFinal)
        {
            void** args = stackalloc void*[] { &isFinal };
            // The instance pointer is checked for non-null before the call, and an exception
            // pointer still zero afterwards means the call completed normally.
            IntPtr exc = IntPtr.Zero;
            IL2CPP.il2cpp_runtime_invoke(NativeMethodInfoPtr_Compress_Public_Virtual_Void_Boolean_0, IL2CPP.Il2CppObjectBaseToPtrNotNull(this), args, ref exc);
            Il2CppException.RaiseExceptionIfNecessary(exc);
        }
    }
}
