/*
 * Reads the whole file as text using the given encoding.
 */
using System.Text;

namespace JalriTra
{
    public interface IFileSystem
    {
        string ReadAllText(string path, Encoding encoding);
    }
}
