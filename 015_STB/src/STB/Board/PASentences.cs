/*
 * Wraps a single public list of strings, empty at construction, that callers fill directly.
 */
using System.Collections.Generic;

namespace STB.Board
{
    class PASentences
    {
        public List<string> sentences = new List<string>();

        public PASentences()
        {
        }
    }
}
