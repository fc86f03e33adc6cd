using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Base of the job tests that run against several copies of one library: each copy names its
    /// classes through Find, and every test gets a temp folder of its own.
    /// </summary>
    public abstract class CopyJobs : IDisposable
    {
        protected abstract Type Find(string name);

        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected CopyJobs()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        protected dynamic New(string name)
        {
            return Activator.CreateInstance(Find(name));
        }
    }
}
