// Stand-in for Microsoft.AspNet.WebApi.Cors (System.Web.Http.Cors), which is not served here:
// just the policy attribute and EnableCors that WebApiConfig calls.
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace System.Web.Http.Cors
{
    public class EnableCorsAttribute : Attribute
    {
        internal readonly string Origins, Headers, Methods;

        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = origins;
            Headers = headers;
            Methods = methods;
        }
    }

    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration config, EnableCorsAttribute policy)
        {
            config.MessageHandlers.Add(new CorsHandler(policy));
        }
    }

    internal class CorsHandler : DelegatingHandler
    {
        private readonly EnableCorsAttribute policy;

        public CorsHandler(EnableCorsAttribute policy)
        {
            this.policy = policy;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!request.Headers.Contains("Origin"))
            {
                return await base.SendAsync(request, cancellationToken);
            }
            HttpResponseMessage response;
            if (request.Method == HttpMethod.Options && request.Headers.Contains("Access-Control-Request-Method"))
            {
                response = new HttpResponseMessage(HttpStatusCode.OK);
                response.Headers.Add("Access-Control-Allow-Headers", policy.Headers);
                response.Headers.Add("Access-Control-Allow-Methods", policy.Methods);
            }
            else
            {
                response = await base.SendAsync(request, cancellationToken);
            }
            // Unlike the Web API CORS library, which checks the request's Origin against the
            // allowed origins and echoes only a match, this stub copies the policy's origins
            // string unchanged onto every response.
            response.Headers.Add("Access-Control-Allow-Origin", policy.Origins);
            return response;
        }
    }
}
