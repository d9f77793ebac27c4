/*
 * Mirrors SellezaConversionContext, except that both constructors pass false, not true, as the
 * base constructor's last boolean argument.
 */
using Microsoft.EntityFrameworkCore;

namespace AccessUtils
{
    public class Teldevia803xConversionContext : AccessSQLiteContext
    {
        public Teldevia803xConversionContext(string path) : base(path, false)
        { }

        public Teldevia803xConversionContext(string path, DbContextOptions<AccessSQLiteContext> options) : base(path, options, false)
        { }
    }
}
