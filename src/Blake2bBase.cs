/*
 * Abstract base that only passes an IL2CPP object pointer up to Il2CppSystem.Object.
 */
using System;

namespace Konscious.Security.Cryptography
{
    public abstract class Blake2bBase : Il2CppSystem.Object
    {
        public Blake2bBase(IntPtr pointer) : base(pointer) { }
    }
}
