/*
 * Creates Identity roles in an IdentitySystemDbContext that each RolServices instance creates in
 * its constructor and releases in Dispose.
 */
using System;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using WebApiElnevel.Persistance;

namespace WebApiElnevel.Service
{
    public class RolServices : IDisposable
    {
        private IdentitySystemDbContext _db;

        public RolServices()
        {
            _db = new IdentitySystemDbContext();
        }

        public void Dispose()
        {
            _db.Dispose();
        }

        public Boolean AddNewRol(string Name)
        {
            var RoleManager =
                new RoleManager<IdentityRole>(new RoleStore<IdentityRole>(_db));

            IdentityRole role = new IdentityRole();
            role.Name = Name;
            // A failed create, for example one rejected by the role validator, returns false
            // rather than throwing.
            return RoleManager.Create(role).Succeeded;
        }
    }
}
