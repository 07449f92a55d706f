// Stand-in for the Il2CppInterop runtime package (not served here), the game's corlib and its IL2CPP
// runtime with its native build of the hashers: a GC handle is a native pointer, a method handle its
// token, and the native bodies compute BLAKE2b as RFC 7693 gives it.
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Il2CppInterop.Runtime.Injection;
using Il2CppInterop.Runtime.InteropTypes;
using Il2CppInterop.Runtime.Runtime;
using static System.Numerics.BitOperations;

namespace Il2CppInterop.Runtime
{
	public static class Il2CppClassPointerStore<T>
	{
		public static IntPtr NativeClassPtr;

		// Reading the store binds T first.
		static Il2CppClassPointerStore() => RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
	}

	public class Il2CppException : Exception
	{
		public Il2CppException(IntPtr exception) : base(((Exception)GCHandle.FromIntPtr(exception).Target).Message) { }

		public static void RaiseExceptionIfNecessary(IntPtr returnedException)
		{
			if (returnedException != IntPtr.Zero) throw new Il2CppException(returnedException);
		}
	}

	public static unsafe class IL2CPP
	{
		public static IntPtr GetIl2CppClass(string assemblyName, string namespaze, string className) =>
			Math.Max(Array.FindIndex(NativeImage.Classes, c => c.Name == className), 0);

		public static void il2cpp_runtime_class_init(IntPtr klass) { }

		public static IntPtr GetIl2CppMethodByToken(IntPtr clazz, int token) =>
			(uint)(token - NativeImage.Classes[clazz].FirstToken) < NativeImage.Classes[clazz].Methods ? token : 0;

		public static IntPtr il2cpp_object_new(IntPtr klass) => GCHandle.ToIntPtr(GCHandle.Alloc(new NativeHasher()));

		public static IntPtr il2cpp_runtime_invoke(IntPtr method, IntPtr obj, void** param, ref IntPtr exc)
		{
			try
			{
				return NativeMethods.Invoke((int)method, obj, param);
			}
			catch (Exception e)
			{
				exc = GCHandle.ToIntPtr(GCHandle.Alloc(e));
				return IntPtr.Zero;
			}
		}

		public static IntPtr il2cpp_object_unbox(IntPtr obj) => GCHandle.FromIntPtr(obj).AddrOfPinnedObject();

		public static IntPtr Il2CppObjectBaseToPtr(Il2CppObjectBase obj) => obj?.Pointer ?? IntPtr.Zero;

		public static IntPtr Il2CppObjectBaseToPtrNotNull(Il2CppObjectBase obj) => obj.Pointer;
	}
}

namespace Il2CppInterop.Runtime.InteropTypes
{
	public class Il2CppObjectBase
	{
		public Il2CppObjectBase(IntPtr pointer) => Pointer = pointer;

		public IntPtr Pointer { get; }
	}
}

namespace Il2CppInterop.Runtime.InteropTypes.Arrays
{
	// The native array is a copy of the given one.
	public class Il2CppStructArray<T> : Il2CppObjectBase where T : unmanaged
	{
		public Il2CppStructArray(T[] array) : base(GCHandle.ToIntPtr(GCHandle.Alloc(array.Clone()))) { }

		public T this[int index] => ((T[])GCHandle.FromIntPtr(Pointer).Target)[index];
	}
}

namespace Il2CppSystem
{
	public class Object : Il2CppInterop.Runtime.InteropTypes.Il2CppObjectBase
	{
		public Object(IntPtr pointer) : base(pointer) { }
	}
}

namespace Il2CppInterop.Runtime.Injection
{
	// The native image's classes, by class handle, with their methods' first token and count.
	internal static class NativeImage
	{
		public static readonly (string Name, int FirstToken, int Methods)[] Classes =
		{
			default, ("Blake2bNormal", 100663307, 2), ("Blake2bSimd", 100663309, 2), ("Blake2bSlow", 100663311, 5), ("HMACBlakeSimd", 100663327, 1),
		};
	}

	// A native hasher: its hash words, counter and message block.
	public class NativeHasher
	{
		public readonly ulong[] Hash = new ulong[8], Counter = new ulong[2];
		public readonly byte[] Block = new byte[128];
	}
}

namespace Il2CppInterop.Runtime.Runtime
{
	internal static unsafe class NativeMethods
	{
		static readonly ulong[] IV =
		{
			0x6a09e667f3bcc908, 0xbb67ae8584caa73b, 0x3c6ef372fe94f82b, 0xa54ff53a5f1d36f1,
			0x510e527fade682d1, 0x9b05688c2b3e6c1f, 0x1f83d9abfb41bd6b, 0x5be0cd19137e2179,
		};

		// SIGMA's ten rows, a hex digit a word; row 0 runs 0 to f, so a digit's first place is its value.
		const string Sigma = "0123456789abcdefea489fd61c02b753b8c052fdae3671947931dcbe265a40f8905724afe1bc683d" +
			"2c6a0b834d75fe19c51fed4a0763928bdb7ec13950f4862a6fe9b308c2d714a5a2847615fb9e3cd0";

		public static IntPtr Invoke(int token, IntPtr obj, void** a)
		{
			switch (token)
			{
				case 100663307: case 100663309: case 100663311:
					int n = *(int*)a[0];
					if (n < 1 || n > 64) throw new ArgumentOutOfRangeException("hashBytes");
					var h = Native<NativeHasher>(obj).Hash;
					IV.CopyTo(h, 0);
					h[0] ^= 0x01010000UL ^ (ulong)n;
					break;
				case 100663308: case 100663310: case 100663312:
					var s = Native<NativeHasher>(obj);
					Compress(s.Block, s.Hash, s.Counter, *(bool*)a[0]);
					break;
				case 100663313:
					return GCHandle.ToIntPtr(GCHandle.Alloc(new[] { RotateRight(*(ulong*)a[0], *(int*)a[1]) }, GCHandleType.Pinned));
				case 100663327:
					Compress(Native<byte[]>((IntPtr)a[0]), Native<ulong[]>((IntPtr)a[1]), Native<ulong[]>((IntPtr)a[2]), *(bool*)a[3]);
					break;
			}
			return IntPtr.Zero;
		}

		static T Native<T>(IntPtr p) => (T)GCHandle.FromIntPtr(p).Target;

		static void Compress(byte[] block, ulong[] h, ulong[] t, bool isFinal)
		{
			var v = new ulong[16];
			var m = new ulong[16];
			h.CopyTo(v, 0);
			IV.CopyTo(v, 8);
			v[12] ^= t[0];
			v[13] ^= t[1];
			if (isFinal) v[14] = ~v[14];
			for (int i = 0; i < 16; i++) m[i] = BinaryPrimitives.ReadUInt64LittleEndian(block.AsSpan(i * 8));
			for (int r = 0; r < 12; r++) Round(v, m, r);
			for (int i = 0; i < 8; i++) h[i] ^= v[i] ^ v[i + 8];
		}

		// G on the four columns, then on the four diagonals.
		static void Round(ulong[] v, ulong[] m, int r)
		{
			for (int i = 0, s = r % 10 * 16; i < 8; i++, s += 2)
			{
				int a = i & 3, k = i >> 2;
				G(v, a, 4 + (a + k) % 4, 8 + (a + 2 * k) % 4, 12 + (a + 3 * k) % 4, m[Sigma.IndexOf(Sigma[s])], m[Sigma.IndexOf(Sigma[s + 1])]);
			}
		}

		static void G(ulong[] v, int a, int b, int c, int d, ulong x, ulong y)
		{
			v[a] += v[b] + x;
			v[d] = RotateRight(v[d] ^ v[a], 32);
			v[c] += v[d];
			v[b] = RotateRight(v[b] ^ v[c], 24);
			v[a] += v[b] + y;
			v[d] = RotateRight(v[d] ^ v[a], 16);
			v[c] += v[d];
			v[b] = RotateRight(v[b] ^ v[c], 63);
		}
	}
}
