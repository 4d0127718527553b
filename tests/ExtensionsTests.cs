/*
 * xUnit tests for the list and object extensions: null-or-empty checks, order-free list
 * comparison, creating list items by type, sorting by a property name, and debug output to Trace.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CommonClass
{
    /// <summary>
    /// リスト・オブジェクト拡張のテスト
    /// </summary>
    public class ExtensionsTests
    {
        public class Item
        {
            public string Name { get; set; }
            public int Num { get; set; }
        }

        [Fact]
        public void NullOrEmptyChecks()
        {
            // Each overload treats null and empty alike.
            Assert.True(((IEnumerable<int>)null).Null());
            Assert.True(Enumerable.Empty<int>().Null());
            Assert.True(Enumerable.Range(1, 1).NotNull());

            Assert.True(((IList)null).Null());
            Assert.True(new ArrayList().Null());
            Assert.False(new ArrayList { 1 }.Null());

            Assert.True(((List<int>)null).Null());
            Assert.True(new List<int>().Null());
            Assert.True(new List<int> { 1 }.NotNull());

            Assert.True(((object)null).isNull());
            // isNull counts an empty string as null, but not the value 0.
            Assert.True("".isNull());
            Assert.False(0.isNull());
            Assert.True("a".isNotNull());
        }

        [Fact]
        public void ListHelpers()
        {
            // Order is ignored, a different count gives false, and two empty lists are equal.
            Assert.True(new List<string> { "b", "a" }.SequenceEqualWithoutOrder(new List<string> { "a", "b" }));
            Assert.False(new List<string> { "a" }.SequenceEqualWithoutOrder(new List<string> { "a", "b" }));
            Assert.True(new List<string>().SequenceEqualWithoutOrder(new List<string>()));

            List<Item> items = new List<Item>();
            // AddWithNewItem creates an instance of the given type, appends it, and returns that
            // same instance.
            Item added = items.AddWithNewItem(typeof(Item));
            Assert.Same(added, items[0]);
            added.Name = "b";
            items.Add(new Item { Name = "c" });
            items.Add(new Item { Name = "a" });

            items.SortWithProperty("Name");
            Assert.Equal(new[] { "a", "b", "c" }, items.Select(c => c.Name));
            items.SortRevWithProperty("Name");
            Assert.Equal(new[] { "c", "b", "a" }, items.Select(c => c.Name));
            // An unknown property name leaves the order as it was.
            items.SortWithProperty("NoSuchProperty");
            Assert.Equal(new[] { "c", "b", "a" }, items.Select(c => c.Name));

            // 数値は数値として、NULLは先頭に並ぶ
            items[0].Num = 10;
            items[1].Num = 9;
            items[1].Name = null;
            // The items are now a/0, null/9 and c/10; sorting compares numbers, so 9 comes before
            // 10, which a text order would swap.
            items.SortWithProperty("Num");
            Assert.Equal(new[] { 0, 9, 10 }, items.Select(c => c.Num));
            items.SortRevWithProperty("Num");
            Assert.Equal(new[] { 10, 9, 0 }, items.Select(c => c.Num));
            items.SortWithProperty("Name");
            Assert.Equal(new[] { null, "a", "c" }, items.Select(c => c.Name));
        }

        [Fact]
        public void DebugHelpersWriteToTrace()
        {
            StringWriter writer = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(writer);
            // Output reaches writer through this listener, which is removed in finally so it is
            // not left attached even if a call throws.
            Trace.Listeners.Add(listener);
            try
            {
                new List<string> { "x", "y" }.DebugDisplay();
                new List<Item> { new Item { Name = "a", Num = 1 }, new Item { Name = "b", Num = 2 } }.DebugAllData();
                // Flushing pushes buffered output into writer before it is read.
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            string text = writer.ToString();
            Assert.Contains("x, y", text);
            // DebugAllData numbers items from 1 and lists each property as Name=value.
            Assert.Contains("1: Name=a, Num=1", text);
            Assert.Contains("2: Name=b, Num=2", text);
        }
    }
}
