/*
 * Sets up Web API when Global calls Register at startup. CORS is enabled for any origin, header
 * and method, attribute routes such as api/drivers are mapped, and a conventional
 * api/{controller}/{id} route serves as fallback.
 */
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;

namespace DriverSignInAPI
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            EnableCorsAttribute cors = new EnableCorsAttribute(origins: "*", headers: "*", methods:"*");
            config.EnableCors(cors);

            // Web API configuration and services
            config.MapHttpAttributeRoutes();

            // Web API routes
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
