/*
 * Web API setup: routes come only from controller Route attributes.
 */
using System.Web.Http;

namespace WebApiElnevel
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
        }
    }
}
