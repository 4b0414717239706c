/*
 * xUnit facts that pin down the store's behaviour: formatted lookup with fallback to the name,
 * replacement by the setter, loading bracketed name and value lines with the additive and
 * overwrite flags, and reading a file with failures wrapped.
 */
using System;
using System.IO;
using Xunit;

namespace DarkLocalization.Tests
{
    public class DarkLocalizationTests
    {
        [Fact]
        public void LookUpFormatsStoredStringWithArguments()
        {
            var localization = new DarkLocalization();
            localization["greeting"] = "Hello, {0}! {1} new";

            Assert.Equal("Hello, Ann! 3 new", localization["greeting", "Ann", 3]);
        }

        [Fact]
        public void LookUpGivesBackNameWhenMissingOrFormatFails()
        {
            var localization = new DarkLocalization();
            localization["greeting"] = "Hello, {0}!";

            // An unknown name, or a format whose placeholders get no arguments, yields the name
            // itself instead of throwing.
            Assert.Equal("missing", localization["missing"]);
            Assert.Equal("greeting", localization["greeting"]);
        }

        [Fact]
        public void SetterReplacesValue()
        {
            var localization = new DarkLocalization();
            localization["a"] = "first";
            localization["a"] = "second";

            Assert.Equal("second", localization["a"]);
        }

        [Fact]
        public void LoadDataStripsOneBracketEachEndAndDropsOddTrailingName()
        {
            var localization = new DarkLocalization();
            // Only one bracket is stripped from each end, so "[[a]]" becomes "[a]", and the final
            // "[c]" has no value, so lookup falls back to "c".
            localization.LoadData(new[] { "[[a]]", "1", "[b]", "2", "[c]" });

            Assert.Equal("1", localization["[a]"]);
            Assert.Equal("2", localization["b"]);
            Assert.Equal("c", localization["c"]);
        }

        [Fact]
        public void LoadDataClearsWhenNotAdditiveAndKeepsWhenNotOverwriting()
        {
            var localization = new DarkLocalization();
            localization["a"] = "old";
            // With overwriteData false an existing name keeps its value.
            localization.LoadData(new[] { "[a]", "new" }, overwriteData: false);
            Assert.Equal("old", localization["a"]);

            // With additive false earlier entries are cleared first, so "a" then falls back to its
            // name.
            localization.LoadData(new[] { "[b]", "2" }, additive: false);
            Assert.Equal("a", localization["a"]);
            Assert.Equal("2", localization["b"]);
        }

        [Fact]
        public void LoadDataFromFileReadsValuesOverSeveralLines()
        {
            var filePath = Path.GetTempFileName();
            try
            {
                // Lines before the first name are ignored, blank lines inside a value are kept and
                // joined with newlines, and a repeated name takes its later value.
                File.WriteAllLines(filePath, new[] { "ignored", "[a]", "", "one", "", "two", "[b]", "x", "[b]", "y" });
                var localization = new DarkLocalization();
                localization.LoadDataFromFile(filePath);

                Assert.Equal("one\n\ntwo", localization["a"]);
                Assert.Equal("y", localization["b"]);
                Assert.Equal("ignored", localization["ignored"]);
            }
            finally
            {
                File.Delete(filePath);
            }
        }

        [Fact]
        public void LoadDataFromFileWrapsFailure()
        {
            var filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

            // The failure carries the path in its message and keeps the FileNotFoundException as
            // its inner exception.
            var exception = Assert.Throws<FileDataLoadingException>(() => new DarkLocalization().LoadDataFromFile(filePath));
            Assert.Contains(filePath, exception.Message);
            Assert.IsType<FileNotFoundException>(exception.InnerException);
        }
    }
}
