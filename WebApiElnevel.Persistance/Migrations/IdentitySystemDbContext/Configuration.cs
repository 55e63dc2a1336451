/*
 * Sets up Entity Framework code-first migrations for the identity database context, with explicit
 * migrations only and no seed data.
 */
namespace WebApiElnevel.Persistance.Migrations.IdentitySystemDbContext
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using WebApiElnevel.Persistance;

    internal sealed class Configuration : DbMigrationsConfiguration<WebApiElnevel.Persistance.IdentitySystemDbContext>
    {
        public Configuration()
        {
            // Schema changes need an added migration class; the database is not altered
            // automatically to match the model.
            AutomaticMigrationsEnabled = false;
            // Migration classes for this context are placed in this subfolder instead of the
            // default Migrations folder.
            MigrationsDirectory = @"Migrations\IdentitySystemDbContext";
        }

        protected override void Seed(WebApiElnevel.Persistance.IdentitySystemDbContext context)
        {
        }
    }
}
