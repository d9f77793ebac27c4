/*
 * Subclasses AccessSQLiteContext only to fix the base constructor's last boolean argument at true;
 * each constructor passes its other arguments through unchanged.
 */
using Microsoft.EntityFrameworkCore;

namespace AccessUtils
{
    public class SellezaConversionContext : AccessSQLiteContext
    {
        public SellezaConversionContext(string path): base(path, true)
        { }

        public SellezaConversionContext(string path, DbContextOptions<AccessSQLiteContext> options) : base(path, options, true)
        { }
    }
}
