/*
 * Tests drive the wrappers through the native runtime and read results straight from native
 * memory. The checks cover binding classes to native handles, wrapping a pointer without running a
 * constructor, init and final compress for two digest sizes, rejecting bad sizes, a static
 * compress on copied arrays, and a right rotate.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Injection;
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using Konscious.Security.Cryptography;
using Xunit;

namespace Blake2bInterop.Tests;

public class InteropTests
{
	/// <summary>
	/// Reads the hasher state words behind a wrapper's pointer.
	/// </summary>
	static ulong[] Hash(IntPtr p) => ((NativeHasher)GCHandle.FromIntPtr(p).Target).Hash;

	/// <summary>
	/// Bytes come out in memory order, so on a little-endian host this matches BLAKE2b's word
	/// order.
	/// </summary>
	static string Hex(ulong[] words) => Convert.ToHexStringLower(MemoryMarshal.AsBytes(words.AsSpan()));

	[Fact]
	public void ClassesBindAndWrappingRunsNoConstructor()
	{
		Assert.DoesNotContain(IntPtr.Zero, new[] { Il2CppClassPointerStore<Blake2bSimd>.NativeClassPtr, Il2CppClassPointerStore<Blake2bSlow>.NativeClassPtr, Il2CppClassPointerStore<HMACBlakeSimd>.NativeClassPtr });
		// A fresh native hasher has an all-zero state, so the zeros checked below show that
		// wrapping the pointer ran no init.
		var p = IL2CPP.il2cpp_object_new(Il2CppClassPointerStore<Blake2bNormal>.NativeClassPtr);
		Assert.Equal(p, new Blake2bNormal(p).Pointer);
		Assert.Equal(new ulong[8], Hash(p));
	}

	[Fact]
	public void HashersHashTheEmptyMessageAndRefuseBadSizes()
	{
		// dynamic lets one loop call Compress and Pointer on all three types.
		Func<int, dynamic>[] makers = { n => new Blake2bNormal(n), n => new Blake2bSimd(n), n => new Blake2bSlow(n) };
		foreach (var make in makers)
		{
			dynamic x = make(64), y = make(32);
			// A final compress of the zero block with a zero counter hashes the empty message.
			x.Compress(true);
			y.Compress(true);
			Assert.Equal("786a02f742015903c6c6fd852552d272912f4740e15847618a86e217f71f5419d25e1031afee585313896444934eb04b903a685b1448b755d56f701afe9be2ce", Hex(Hash(x.Pointer)));
			// A 32-byte digest is the first half of the eight state words.
			Assert.StartsWith("0e5751c026e543b2e8ab2eb06099daa1d1e5df47778f7787faab45cdf12fe3a8", Hex(Hash(y.Pointer)));
			// Sizes 0 and 65 lie just outside 1 to 64, so the native init throws, and the caller
			// sees it as Il2CppException.
			Assert.Throws<Il2CppException>(() => make(0));
			Assert.Throws<Il2CppException>(() => make(65));
		}
	}

	[Fact]
	public void HmacCompressesTheAbcBlockAndRaisesOnNull()
	{
		var block = new byte[128];
		"abc"u8.CopyTo(block);
		// The array wrapper clones its input, so compress updates the native copy, and h[i] reads
		// it back.
		var h = new Il2CppStructArray<ulong>(Hash(new Blake2bNormal(64).Pointer));
		// The counter is 3, the byte length of "abc".
		var t = new Il2CppStructArray<ulong>(new ulong[] { 3, 0 });
		HMACBlakeSimd.Compress(new Il2CppStructArray<byte>(block), h, t, true);
		Assert.Equal("ba80a53f981c4d0d6a2797b69f12f6e94c212f14685ac4b74b12bb6fdbffa2d17d87c5392aab792dc252d5de4533cc9518d38aa8dbf1925ab92386edd4009923", Hex(Enumerable.Range(0, 8).Select(i => h[i]).ToArray()));
		Assert.Throws<Il2CppException>(() => HMACBlakeSimd.Compress(null, h, t, true));
	}

	/// <summary>
	/// A right rotate by 8 moves the low byte EF to the top.
	/// </summary>
	[Fact]
	public void RotateSlowRotatesRight() => Assert.Equal(0xEF0123456789ABCDUL, Blake2bSlow.RotateSlow(0x0123456789ABCDEF, 8));
}
