/*
 * Checks text lookup for message keys and the trace log: filling tokens, what missing replacements
 * give, the fallback for a key without text, naming per-language files, and writing a trace file.
 */
using System;
using System.IO;
using STB.Messages;
using Xunit;
using Keys = STB.Messages.Language.STRING_KEYS;

namespace STB.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void FillsTokensFromTheReplacements()
        {
            Assert.Equal("The trace file could not be created: disk full",
                Language.GetNLSText(Keys.TRACE_FILE_CREATE_FAILED, new[] { "disk full" }));
        }

        [Fact]
        public void TokensStayWithoutReplacementsAndAMissingOneNamesTheKey()
        {
            Assert.Equal("The trace file is not open. Message: {0}", Language.GetNLSText(Keys.TRACE_FILE_NOT_OPEN));
            // An empty replacement array differs from none: the {0} token is filled with the key's
            // name and the token index in parentheses.
            Assert.Equal("The trace file is not open. Message: TRACE_FILE_NOT_OPEN (0)",
                Language.GetNLSText(Keys.TRACE_FILE_NOT_OPEN, new string[0]));
        }

        [Fact]
        public void AKeyWithoutTextAnswersTheFallback()
        {
            // The expected fallback has two spaces before the key name.
            Assert.Equal("Missing Translation:  HRESULT13C", Language.GetNLSText(Keys.HRESULT13C));
        }

        [Fact]
        public void NlsFileNameTakesTheLanguageBeforeTheExtension()
        {
            Assert.Equal("Airports.de.txt", Language.getNLSFileName("Airports.txt", "de"));
        }

        [Fact]
        public void TraceLogWritesLinesToItsFileOnceOpen()
        {
            string path = Path.Combine(TestSupport.TempFolder(), "trace.txt");
            TraceLog.OpenTraceFile(path);
            try
            {
                Assert.True(TraceLog.isActive);
                TraceLog.Write("first line");
            }
            finally
            {
                TraceLog.CloseTraceFile();
            }

            // Closing clears isActive, and the file is read only after closing; each written line
            // ends with a newline and follows a prefix ending in a colon.
            Assert.False(TraceLog.isActive);
            Assert.EndsWith(": first line" + Environment.NewLine, File.ReadAllText(path));
        }
    }
}
