/*
 * POST api/roles?name=… passes the name to a RolServices that is created and disposed within the
 * action, and returns that service's bool.
 */
using System.Web.Http;
using WebApiElnevel.Service;

namespace WebApiElnevel.Controllers
{
    [RoutePrefix("api/roles")]
    public class RolesController : ApiController
    {
        [HttpPost, Route("")]
        public bool AddNewRol(string name)
        {
            using (var services = new RolServices())
            {
                return services.AddNewRol(name);
            }
        }
    }
}
