/*
 * Tests the MiroLin.Tools helpers: parsing text into enums and nullables, delegates built by
 * reflection, the class-id registry, assembly-name filters, memoized functions, the pooled string
 * builder and decoding of cached values. The types above the test class are fixtures. Registered
 * carries a ClassId and DerivedFromRegistered inherits it. SameId repeats Registered's id, so
 * registering both must fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Tools;

namespace MiroLin.Tools.Tests
{
    [ClassId("0B2C1E55-2E0B-4A3C-9C8F-1D5F0C3A7B01")]
    public class Registered { public int Twice(int x) => 2 * x; public static string Echo(string s) => s; }

    public class DerivedFromRegistered : Registered { }

    /// <summary>
    /// Shares Registered's id, so Init given both types throws InvalidOperationException.
    /// </summary>
    [ClassId("0B2C1E55-2E0B-4A3C-9C8F-1D5F0C3A7B01")]
    public class SameId { }

    /// <summary>
    /// Only Debit has a display name, so parsing is checked both by display name and by member
    /// name.
    /// </summary>
    public enum Side { [Display(Name = "Debit side")] Debit, Credit }

    [TestClass]
    public class ToolsTests
    {
        [TestMethod]
        public void ParseReadsDisplayNamesAndNullables()
        {
            // The input is padded and cased differently, so the match shows Parse trims and
            // compares the display name without regard to case.
            Assert.AreEqual(Side.Debit, " debit SIDE ".Parse(typeof(Side), out var ok));
            Assert.IsTrue(ok);
            Assert.AreEqual(Side.Credit, "Credit".Parse<Side>());
            // Text that is not a number gives null for int? and reports failure through ok rather
            // than throwing.
            Assert.IsNull("x".Parse(typeof(int?), out ok));
            Assert.IsFalse(ok);
            // Outer spaces are trimmed and the inner space is kept.
            Assert.AreEqual("a b", "  a b ".Parse<string>());
        }

        [TestMethod]
        public void DelegateFactoryCallsMethodsByPosition()
        {
            // The int type selects the Twice overload. The delegate takes the instance first, then
            // the arguments by position in an object array.
            var twice = DelegateFactory.Create(typeof(Registered), nameof(Registered.Twice), typeof(int));
            Assert.AreEqual(42, twice(new Registered(), new object[] { 21 }));
            // A static method's delegate takes only the argument array, with no instance.
            var echo = DelegateFactory.CreateStatic(typeof(Registered).GetMethod(nameof(Registered.Echo)));
            Assert.AreEqual("hi", echo(new object[] { "hi" }));
        }

        [TestMethod]
        public void RegistryMapsClassIdsBothWaysAndByModule()
        {
            // Only Registered matches the CASH predicate, so that module lists one entity though
            // both types are registered.
            ClassesByIdRegistry.Init(new[] { typeof(Registered), typeof(DerivedFromRegistered) },
                new[] { new KeyValuePair<string, Func<Type, bool>>("CASH", t => t == typeof(Registered)) });
            var id = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Registered));
            Assert.AreEqual(typeof(Registered), ClassesByIdRegistry.GetTypeById(id));
            Assert.AreEqual(id, typeof(Registered).GetFullPropertyPath());
            // DerivedFromRegistered has no ClassId of its own, so the id is found on its base
            // type.
            Assert.IsTrue(ClassesByIdRegistry.TryFindIdByTypeWithInheritance(typeof(DerivedFromRegistered), out var inherited));
            Assert.AreEqual(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(Registered)), inherited);
            // The module is registered as CASH and read as cash, so the lookup ignores case.
            CollectionAssert.AreEqual(new[] { id }, new List<string>(ClassesByIdRegistry.LicenseModuleInfo["cash"].Entities.Keys));
            Assert.ThrowsExactly<InvalidOperationException>(() => ClassesByIdRegistry.Init(new[] { typeof(Registered), typeof(SameId) }, null));
        }

        [TestMethod]
        public void AssemblyFilterSkipsEmptyNameParts()
        {
            // The double comma yields an empty name part. Other being rejected shows that part is
            // skipped. The predicate accepts everything, so only the listed names decide.
            var filter = Utils.CreateFilterBasedOnPredicate("MiroLin.BL,,MiroLin.Web", _ => true);
            Assert.IsTrue(filter(new System.Reflection.AssemblyName("MiroLin.Web")));
            Assert.IsFalse(filter(new System.Reflection.AssemblyName("Other")));
        }

        [TestMethod]
        public void MemoizedFunctionsComputeOncePerArgumentUntilReset()
        {
            var calls = 0;
            // calls counts real computations. The key names this cache in the global store, apart
            // from other tests' caches.
            var f = CacheHelper.MemoizeGlobal((string s) => { calls++; return s?.Length ?? -1; }, "ToolsTests#f");
            Assert.AreEqual(-1, f(null));
            Assert.AreEqual(2, f("ab"));
            f(null); f("ab");
            // The repeated calls are served from the cache: two distinct arguments, null included,
            // give two computations.
            Assert.AreEqual(2, calls);
            var cached = CacheHelper.CachedFuncGlobal((int i) => { calls++; return i; }, "ToolsTests#cached");
            // Reset drops the cached result, so the second F(1) computes again and calls goes from
            // 2 to 3 to 4.
            cached.F(1); cached.Reset(); cached.F(1);
            Assert.AreEqual(4, calls);
        }

        [TestMethod]
        public void PooledBuilderGivesItsTextAndComesBackEmpty()
        {
            var sb = PooledStringBuilder.Get().Append("abc");
            Assert.AreEqual("abc", PooledStringBuilder.GetStringAndRelease(sb));
            Assert.AreEqual(0, PooledStringBuilder.Get().Length);
            // Null parts add nothing to the result.
            Assert.AreEqual("ab", PooledStringBuilder.ConcatSrings("a", null, "b", null, null));
        }

        /// <summary>A cache value as the Redis cache stores it (binary-serialized), written out byte by byte as redis-cli shows it.</summary>
        private static string CacheValue(object value)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, value);
                // Each byte becomes \x followed by two lowercase hex digits.
                return string.Concat(System.Linq.Enumerable.Select(ms.ToArray(), b => "\\x" + b.ToString("x2")));
            }
        }

        [TestMethod]
        public void CacheValueDecodesWhatTheCacheWritesOnly()
        {
            // Mixed value types: long, string, decimal, DateTime, Guid and enum. Each must come
            // back equal after decoding.
            var state = new object[] { 42L, "code", 1.5m, new DateTime(2024, 1, 2), Guid.Empty, Side.Credit };
            var item = (NHibernate.Cache.CachedItem)RedisUtils.DecodeCacheValue(CacheValue(new NHibernate.Cache.CachedItem(state, 7L, 3)));
            CollectionAssert.AreEqual(state, (object[])item.Value);
            // A plain list of a long and a string decodes as well.
            CollectionAssert.AreEqual(new List<object> { 7L, "row" }, (List<object>)RedisUtils.DecodeCacheValue(CacheValue(new List<object> { 7L, "row" })));

            // A type the cache does not write is refused with SerializationException rather than
            // decoded.
            Assert.ThrowsExactly<System.Runtime.Serialization.SerializationException>(() => RedisUtils.DecodeCacheValue(CacheValue(new System.Security.Claims.ClaimsIdentity("x"))));
        }
    }
}
