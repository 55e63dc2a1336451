// Stand-in for ASP.NET Identity 2, which no registry here serves: only the role members that
// this project calls, stored through EF6 in dbo.AspNetRoles.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using Microsoft.AspNet.Identity.EntityFramework;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    [Table("AspNetRoles")]
    public class IdentityRole
    {
        public IdentityRole()
        {
            Id = Guid.NewGuid().ToString();
        }

        [StringLength(128)]
        public string Id { get; set; }
        [StringLength(256)]
        public string Name { get; set; }
    }

    public class IdentityDbContext : DbContext
    {
        public IdentityDbContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        public virtual DbSet<IdentityRole> Roles { get; set; }
    }

    public class RoleStore<TRole> where TRole : IdentityRole
    {
        private readonly DbContext _context;

        public RoleStore(DbContext context)
        {
            _context = context;
        }

        public TRole FindByName(string name)
        {
            return _context.Set<TRole>().FirstOrDefault(r => r.Name == name);
        }

        public void Create(TRole role)
        {
            _context.Set<TRole>().Add(role);
            _context.SaveChanges();
        }
    }
}

namespace Microsoft.AspNet.Identity
{
    public class IdentityResult
    {
        public IdentityResult(bool succeeded)
        {
            Succeeded = succeeded;
        }

        public bool Succeeded { get; private set; }
    }

    public class RoleManager<TRole> where TRole : IdentityRole
    {
        private readonly RoleStore<TRole> _store;

        public RoleManager(RoleStore<TRole> store)
        {
            _store = store;
        }

        public IdentityResult Create(TRole role)
        {
            // Like the real RoleManager, this rejects an empty or taken name, but the real result
            // also lists error messages, while this one carries only Succeeded.
            if (string.IsNullOrEmpty(role.Name) || _store.FindByName(role.Name) != null)
            {
                return new IdentityResult(false);
            }
            _store.Create(role);
            return new IdentityResult(true);
        }
    }
}
