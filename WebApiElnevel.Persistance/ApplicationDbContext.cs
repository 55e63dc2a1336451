using System.Data.Entity;
using WebApiElnevel.Domain.Entities;

namespace WebApiElnevel.Persistance
{
    /// <summary>
    /// Catalogue context; the tables and procedures come from Database/schema.sql, not from the model.
    /// </summary>
    public class ApplicationDbContext : DbContext
    {
        static ApplicationDbContext()
        {
            Database.SetInitializer<ApplicationDbContext>(null);
        }

        public ApplicationDbContext()
            : base("DefaultConnection")
        {
        }

        public DbSet<Product> Products { get; set; }
    }
}
