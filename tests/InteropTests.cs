using System;
using System.Runtime.InteropServices;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Injection;
using Konscious.Security.Cryptography;
using Xunit;

namespace Blake2bInterop.Tests;

public class InteropTests
{
	static ulong[] Hash(IntPtr p) => ((NativeHasher)GCHandle.FromIntPtr(p).Target).Hash;

	[Fact]
	public void ClassesBindAndWrappingRunsNoConstructor()
	{
		Assert.DoesNotContain(IntPtr.Zero, new[] { Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr, Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, Il2CppClassPointerStore<HMACBlakeSimd>.NativeClassPtr });
		var p = IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr);
		Assert.Equal(p, new Blake2bNormal(p).Pointer);
		Assert.Equal(new ulong[8], Hash(p));
	}
}
