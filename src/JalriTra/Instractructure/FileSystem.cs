/*
 * Reads a whole file as text in the given encoding through System.IO.File.
 */
using System.IO;
using System.Text;

namespace JalriTra.Instractructure
{
    public class FileSystem : IFileSystem
    {
        public string ReadAllText(string path, Encoding encoding)
        {
            return File.ReadAllText(path, encoding);
        }
    }
}
