using System;
using System.IO;
using Xunit;

// LogUtil and the current directory are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RocketLauncher.Tests.Utils
{
    /// <summary>
    /// A fresh folder for one test, deleted afterwards.
    /// </summary>
    public abstract class TempDir : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "rltest-" + Guid.NewGuid().ToString("N"));

        protected TempDir()
        {
            Directory.CreateDirectory(Dir);
        }

        protected string Write(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }
}
