/*
 * Abstract contract for reading a whole Database from a file and writing one back.
 */
namespace FitTest
{
    public abstract class DataManager
    {
        public abstract Database Import(string filename);
        public abstract void Export(string filename, Database contents);
    }
}
