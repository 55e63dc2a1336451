/*
 * Identity context over the DefaultConnection string; initialization is turned off, so EF6 never
 * creates or checks the tables it uses.
 */
using System.Data.Entity;
using Microsoft.AspNet.Identity.EntityFramework;

namespace WebApiElnevel.Persistance
{
    public class IdentitySystemDbContext : IdentityDbContext
    {
        static IdentitySystemDbContext()
        {
            Database.SetInitializer<IdentitySystemDbContext>(null);
        }

        public IdentitySystemDbContext()
            : base("DefaultConnection")
        {
        }
    }
}
