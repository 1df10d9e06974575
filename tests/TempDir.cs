/*
 * Gives each test its own folder under the system temp path and deletes it, with its contents, on
 * Dispose.
 */
using System;
using System.IO;

namespace DuplicateMusicFinder2.Tests
{
    /// <summary>
    /// A fresh folder for one test, removed afterwards.
    /// </summary>
    class TempDir : IDisposable
    {
        public string Path { get; private set; }

        public TempDir()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dmf2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string File(string name, byte[] data)
        {
            return TagFiles.Write(Path, name, data);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a file still held open does not fail the test.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
